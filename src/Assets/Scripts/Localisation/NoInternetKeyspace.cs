/// <summary>
/// Closes LocalisationKeyspace over NoInternetKeys, adding no members of its own.
/// </summary>
public class NoInternetKeyspace : LocalisationKeyspace<NoInternetKeys> { }
