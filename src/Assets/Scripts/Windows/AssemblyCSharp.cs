// The namespace that RampLockWindow and RampSmallWindowController import; nothing is declared in it.
namespace AssemblyCSharp { }
