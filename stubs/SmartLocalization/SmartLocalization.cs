// Stand-in for SmartLocalization: LanguageManager reading the game's shipped language file(s).
using System;
namespace SmartLocalization
{
    public class LanguageManager { }
    public class SmartCultureInfo { }
}
