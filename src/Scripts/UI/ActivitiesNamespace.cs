// The namespace that PostFailed and NoMoreLivesUI import; nothing is declared in it.
namespace Activities { }
