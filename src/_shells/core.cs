// TEMPORARY shells (owner: core helpers). Each type moves to its real file and leaves this one.
using System;
namespace GameBase { class _ns { } }
namespace AssemblyCSharp { class _ns { } }
public class TableInitialiser { }
public class ColoredField { }
[Serializable] public class SavedGamesProperties { }
[Serializable] public class SerializableVector2 { }
public static class Dbg { }
public class DoOnMainThread { }
public class ConnectionChecker { }
public class MessageStrings { }
public enum NotificationKeys { }
public static partial class GlobalVar { public delegate void WindowClosedHandler(); }
