using System;

// Tags on SavedGamesProperties members; SaveLoad, ParseBridge and GameStateSaver match them by attr.ToString(), so the class names are the tags.
public class DBignoreAttribute : Attribute { }
public class GetFromLocal : Attribute { }
public class GetFromLocalAttribute : Attribute { }
public class GetBetterScores : Attribute { }
public class GetBetterAwards : Attribute { }
public class ManageDifferences : Attribute { }
public class ManageBoolsFavorTrue : Attribute { }
public class ManageBoolsFavorFalse : Attribute { }
public class ManageDictionaries : Attribute { }
public class SumResults : Attribute { }
public class GetFromDB : Attribute { }
public class FBRequests : Attribute { }
public class GetBetterRampInfo : Attribute { }
public class LivesSent : Attribute { }
public class NewerDate : Attribute { }
public class BiggerInt : Attribute { }
