// The namespace that ClashModeWindow imports; nothing is declared in it.
namespace LoadingScreen { }
