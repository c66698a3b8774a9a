// Stand-in for the Parse SDK and the game's Parse server: an object store kept in a folder named by a setting.
using System;
namespace Parse
{
    public class ParseObject { }
}
