/*
 * Stores a player's saved game state in the Parse class "CloverClashEntry", reads it back, and
 * runs friend leaderboard queries against the same rows. Whole-state saves and loads walk the
 * public fields and properties of SavedGamesProperties by reflection. Most values go to Parse as
 * they are, but a few are re-encoded on the way: some become BinaryFormatter byte arrays, and the
 * achievement dictionary becomes a list of its keys. Every network call is a Parse task whose
 * continuation reports through an Action callback, usually with null on failure. The two
 * leaderboard flows keep their arguments in fields between the friend-list request and the query,
 * and deliver their results through the DoOnMainThread queue.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using Parse;
using SmartLocalization;
using Facebook.Unity;

public class ParseBridge : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it holds whichever component woke most recently; callers reach the bridge
    /// through this field.
    /// </summary>
    public static ParseBridge Instance;
	/// <summary>
	/// Shared by the whole-object methods. AddInDatabase fills and saves it, and both DownloadAll
	/// methods replace it with the fetched row. After a download, this object carries that row's
	/// ObjectId, so a later AddInDatabase saves onto that row instead of creating a new one.
	/// </summary>
	private ParseObject CloverClashEntry = new ParseObject("CloverClashEntry");

	// Use this for initialization

	void Awake()
	{
		ParseBridge.Instance = this;
	}

	/// <summary>
	/// These four fields carry arguments from getBestFriendsOnLevel and getFriendsScores to their
	/// FBControl callbacks. A second call made before the first one finishes overwrites them, so
	/// the first request's results go to the newer callback and use the newer level.
	/// </summary>
	private int levelToSortBy;
	private int friendsCount;
	private Action<List<string>, List<int>, FriendIdAndScore> callbackForLevelBest;
	private Action<Dictionary<string,int>> callbackForFriendsScores;

	/// <summary>
	/// Saves a full SavedGamesProperties as the shared entry and returns the ObjectId through
	/// callback, or null. With no customSGP it uses the current saved properties and also copies
	/// the new id into the backup properties. The fields are written onto the shared entry before
	/// the Facebook id check, so the entry changes even when nothing is saved.
	/// </summary>
	public void AddInDatabase(Action<string> callback, SavedGamesProperties customSGP = null)
	{
		bool addObjectIdToBackUp = false;

		if (customSGP == null) 
		{
			customSGP = GameStateSaver.current.savedProperties;
			addObjectIdToBackUp = true;
		}
		string output = null;

		setParseObjectFieldsAndProperties (CloverClashEntry, customSGP);

		// Without a Facebook id nothing is sent, and the callback gets null straight away on the
		// calling thread.
		if (customSGP.facebookId == null || customSGP.facebookId == string.Empty) {
			if(callback != null)
				callback (output);
			return;
		}

		CloverClashEntry.SaveAsync ().ContinueWith (t => {
			
			if (t.Exception == null)
			{
				// The id is written back into the properties so that later per-field update
				// methods can address this row by parseId.
				customSGP.parseId = CloverClashEntry.ObjectId;
				if(addObjectIdToBackUp)
					GameStateSaver.current.backUpProperties.parseId = customSGP.parseId;
				
				output = CloverClashEntry.ObjectId;
			}
			
			if(callback != null)
				callback(output);
		});
	}

	/// <summary>
	/// Writes a full SavedGamesProperties onto the row named by customSGP.parseId. On success the
	/// callback gets that same parseId back; it gets null on a failed save or when the Facebook id
	/// is empty.
	/// </summary>
	public void updateOrInsertCustomDocument(SavedGamesProperties customSGP, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", customSGP.parseId);
		setParseObjectFieldsAndProperties(pO, customSGP);

		if (customSGP.facebookId == null || customSGP.facebookId == string.Empty)
		{
			if(callback != null)
				callback(null);
			return;
		}

		pO.SaveAsync().ContinueWith(t => {
			if(callback != null)
				callback(t.IsFaulted ? null : customSGP.parseId);
		});
	}

	/// <summary>
	/// Copies every public field and property of SavedGamesProperties onto pO. A member is skipped
	/// when one of its attributes has ToString() equal to "DBignoreAttribute"; for an attribute
	/// class that does not override ToString, that is its full type name. Five fields, chosen by
	/// name, get a custom encoding, and getParseObjectFieldsAndProperties reverses each one by
	/// field type. Every other field and every property is stored as the raw value, so Parse must
	/// be able to encode its type.
	/// </summary>
	private void setParseObjectFieldsAndProperties (ParseObject pO, SavedGamesProperties customSGP)
	{
		Type customSGPtype = typeof(SavedGamesProperties);
		
		foreach(FieldInfo field in customSGPtype.GetFields())
		{
			bool nonDBFlag = false;
			foreach (Attribute attr in field.GetCustomAttributes(false))
			{
				if (attr.ToString() == "DBignoreAttribute") nonDBFlag = true;
			}
			if (! nonDBFlag)
			{
				// Each request becomes its own byte array. The dictionary keys are dropped and
				// rebuilt from RequestID on read.
				if(field.Name.Equals("facebookRequests"))
				{
					pO[field.Name] = binarizeLocalFBRequests(customSGP.facebookRequests);
				}
				else if(field.Name.Equals("achievementDictionary"))
				{
					// Only the achievement names are stored. On read, deSTRINGify gives every name
					// the value 100.
					pO[field.Name] = STRINGify(customSGP.achievementDictionary);
				}
				else if(field.Name.Equals("rampInfo"))
				{
					pO[field.Name] = binarizeRampBlockData(customSGP.rampInfo);
				}
				else if(field.Name.Equals("livesSent"))
				{
					// livesSent and giftsSent share the SentLifeInfo encoding, and on read both
					// are decoded through the Dictionary<string,DateTime> case.
					pO[field.Name] = binarizeLocalSentLives(customSGP.livesSent);
				}
				else if(field.Name.Equals("giftsSent"))
				{
					pO[field.Name] = binarizeLocalSentLives(customSGP.giftsSent);
				}
				else
				{
					pO[field.Name] = typeof(SavedGamesProperties).GetField(field.Name).GetValue(customSGP);
				}
			}
		}

		foreach(PropertyInfo property in customSGPtype.GetProperties())
		{
			bool nonDBFlag = false;
			foreach (Attribute attr in property.GetCustomAttributes(false))
			{
				if (attr.ToString() == "DBignoreAttribute") nonDBFlag = true;
			}
			if (! nonDBFlag) pO[property.Name] = typeof(SavedGamesProperties).GetProperty(property.Name).GetValue(customSGP, null);
		}
	}

	/// <summary>
	/// Fills customSGP from a fetched row, the reverse of setParseObjectFieldsAndProperties. It
	/// also skips members whose attribute ToString() is exactly "GetFromLocal", so those keep their
	/// local values. The value is chosen by the member's type, not its name, and a type not in the
	/// switch leaves the member unchanged. A key that is missing from the row resets the member to
	/// a default: false, 0, an empty string or collection, a new RampBlockData, or a fixed fallback
	/// date.
	/// </summary>
	private void getParseObjectFieldsAndProperties(ParseObject pO, SavedGamesProperties customSGP)
	{
		Type savedGamesPropertiesType = typeof(SavedGamesProperties);
		
		// The row's ObjectId is copied first, so customSGP points at the row it was read from even
		// if a later cast throws.
		customSGP.parseId = pO.ObjectId;

		foreach(FieldInfo field in savedGamesPropertiesType.GetFields())
		{
			bool nonDBFlag = false;

			foreach (Attribute attr in field.GetCustomAttributes(false))
			{
				if (attr.ToString() == "DBignoreAttribute") nonDBFlag = true;
				if (attr.ToString() == "GetFromLocal") nonDBFlag = true;
			}

			if (! nonDBFlag)
			{
				// Type.ToString() gives names such as
				// "System.Collections.Generic.List`1[System.Int32]"; a type in the global
				// namespace, such as RampBlockData, shows only its bare name.
				switch(field.FieldType.ToString())
				{
					case "System.Boolean":
                    if (pO.ContainsKey(field.Name))
                    {
						field.SetValue(customSGP,pO.Get<bool>(field.Name));
                    }
                    else
                    {
						field.SetValue(customSGP,false);
                    }
					  break;

					
					case "System.Int32":
                    if (pO.ContainsKey(field.Name))
                    {
						field.SetValue(customSGP,pO.Get<int>(field.Name));
                    }
                    else
                    {
						field.SetValue(customSGP,0);
                    }
					  break;

					
					case "System.Byte":
                    if (pO.ContainsKey(field.Name))
                    {
						field.SetValue(customSGP, pO.Get<byte>(field.Name));
                    }
                    else
                    {
						field.SetValue(customSGP, 0);
                    }
					  break;

					
					case "System.DateTime":
                    if (pO.ContainsKey(field.Name))
                    {
						field.SetValue(customSGP,pO.Get<DateTime>(field.Name));
                    }
                    else
                    {
						field.SetValue(customSGP, new DateTime(2008, 1, 1, 6, 32, 0));
                    }
					  break;

					
					case "System.String":
                    if (pO.ContainsKey(field.Name))
                    {
						field.SetValue(customSGP,pO.Get<string>(field.Name));
                    }
                    else
                    {
						field.SetValue(customSGP,string.Empty);
                    }
	                break;
					
					case "System.Collections.Generic.List`1[System.Int32]":
                    if (pO.ContainsKey(field.Name))
                    {
                        // Parse returns an IList, so it is copied into a new List to match the
                        // field's declared type.
                        field.SetValue(customSGP,new List<int>(pO.Get<IList<int>>(field.Name)));
                    }
                    else
                    {
                        field.SetValue(customSGP,new List<int>());
                    }
                    break;
					
					case "System.Collections.Generic.Dictionary`2[System.String,System.Int32]":
                    if (pO.ContainsKey(field.Name))
                    {
                        // Any Dictionary<string,int> field is read as a list of keys, which
                        // matches how achievementDictionary is written. For example, ["a","b"]
                        // becomes {"a":100,"b":100}.
                        field.SetValue(customSGP,deSTRINGify(new List<string>(pO.Get<IList<string>>(field.Name))));
                    }
                    else
                    {
                        field.SetValue(customSGP,new Dictionary<string,int>());
                    }
					  break;

					
					case "System.Collections.Generic.List`1[System.String]":
                    if (pO.ContainsKey(field.Name))
                    {
                        field.SetValue(customSGP, new List<string>(pO.Get<IList<string>>(field.Name)));
                    }
                    else
                    {
                        field.SetValue(customSGP, new List<string>());
                    }
                    break;

					case "System.Collections.Generic.Dictionary`2[System.String,FacebookRequest]":
                    if (pO.ContainsKey(field.Name))
                    {
                        field.SetValue(customSGP,deBinarizeFBRequestsToLocal(new List<byte[]>(pO.Get<IList<byte[]>>(field.Name))));
                    }
                    else
                    {
                        field.SetValue(customSGP,new Dictionary<string, FacebookRequest>());
                    }
					  break;

					
					case "RampBlockData":
                    if (pO.ContainsKey(field.Name))
                    {
						field.SetValue (customSGP, deBinarizeRampBlockData(pO.Get<byte[]>(field.Name)));
                    }
                    else
                    {
						field.SetValue (customSGP, new RampBlockData());
                    }
					  break;

					
					// Any Dictionary<string,DateTime> field is decoded from SentLifeInfo byte
					// arrays. If the stored value cannot be read as a byte-array list, the field
					// becomes an empty dictionary and the message is logged.
					case "System.Collections.Generic.Dictionary`2[System.String,System.DateTime]":
                    if (pO.ContainsKey(field.Name))
                    {
                        List<byte[]> binarizedLivesInfo;
                        try
                    	{
                        	binarizedLivesInfo = new List<byte[]>(pO.Get<IList<byte[]>>(field.Name));
                    	}
                    	catch(Exception e)
                    	{
							binarizedLivesInfo = new List<byte[]>();
							// The message is copied into a local first, so the queued lambda
							// captures only a string and the log runs later from the main-thread
							// queue.
							string dbg = e.Message;
							DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
							{
								Debug.Log("Exeption - " + dbg);	
							});
                    	}

						field.SetValue(customSGP, deBinarizeSentLivesToLocal(binarizedLivesInfo));
                    }
                    else
                    {
						field.SetValue(customSGP,new Dictionary<string,DateTime>());
                    }
					  break;
				}
			}
		}
		
		// Properties are written raw by setParseObjectFieldsAndProperties, so here a
		// Dictionary<string,int> is read back as a dictionary, not as a key list. There are no
		// RampBlockData or DateTime-dictionary cases for properties.
		foreach(PropertyInfo property in savedGamesPropertiesType.GetProperties())
		{
			bool nonDBFlag = false;
			foreach (Attribute attr in property.GetCustomAttributes(false))
			{
				if (attr.ToString() == "DBignoreAttribute") nonDBFlag = true;
				if (attr.ToString() == "GetFromLocal") nonDBFlag = true;
			}
			
			if (! nonDBFlag)
			{
				switch(property.PropertyType.ToString())
				{
					case "System.Boolean":
                    if (pO.ContainsKey(property.Name))
                    {
						property.SetValue(customSGP,pO.Get<bool>(property.Name),null);
                    }
                    else
                    {
						property.SetValue(customSGP,false,null);
                    }
					  break;

					
					case "System.Int32":
                    if (pO.ContainsKey(property.Name))
                    {
						property.SetValue(customSGP,pO.Get<int>(property.Name),null);
                    }
                    else
                    {
						property.SetValue(customSGP,0,null);
                    }
					  break;
					
					case "System.Byte":
                    if (pO.ContainsKey(property.Name))
                    {	
						property.SetValue(customSGP, pO.Get<byte>(property.Name),null);
                    }
                    else
                    {
						property.SetValue(customSGP, 0,null);
                    }
					  break;
					
					case "System.DateTime":
                    if (pO.ContainsKey(property.Name))
                    {
						property.SetValue(customSGP,pO.Get<DateTime>(property.Name),null);
                    }
                    else
                    {
						property.SetValue(customSGP, new DateTime(2008,1,1,6,32,0),null);
                    }
					  break;
					
					case "System.String":
                    if (pO.ContainsKey(property.Name))
                    {
						property.SetValue(customSGP,pO.Get<string>(property.Name),null);
                    }
                    else
                    {
						property.SetValue(customSGP,string.Empty,null);
                    }
					  break;

					case "System.Collections.Generic.List`1[System.Int32]":
                    if (pO.ContainsKey(property.Name))
                    {
                        property.SetValue(customSGP,new List<int>(pO.Get<IList<int>>(property.Name)),null);
                    }
                    else
                    {
                        property.SetValue(customSGP,new List<int>(),null);
                    }
					  break;
					
					case "System.Collections.Generic.Dictionary`2[System.String,System.Int32]":
                    if (pO.ContainsKey(property.Name))
                    {
                        property.SetValue(customSGP,new Dictionary<string,int>(pO.Get<IDictionary<string,int>>(property.Name)),null);
                    }
                    else
                    {
                        property.SetValue(customSGP,new Dictionary<string,int>(),null);
                    }
					  break;

					
					case "System.Collections.Generic.List`1[System.String]":
                    if (pO.ContainsKey(property.Name))
                    {
                        property.SetValue(customSGP,new List<string>(pO.Get<IList<string>>(property.Name)),null);
                    }
                    else
                    {
                        property.SetValue(customSGP,new List<string>(),null);
                    }
					  break;

					case "System.Collections.Generic.Dictionary`2[System.String,FacebookRequest]":
                    if (pO.ContainsKey(property.Name))
                    {
						property.SetValue(customSGP,deBinarizeFBRequestsToLocal(new List<byte[]>(pO.Get<IList<byte[]>>(property.Name))),null);
                    }
                    else
                    {
						property.SetValue(customSGP,new Dictionary<string, FacebookRequest>(),null);
                    }
					  break;
				}
			}
		}
	}

	/// <summary>
	/// Looks up the row whose facebookId equals FBid, falling back to the current player's id. The
	/// callback's bool reports whether the lookup gave a definite answer. A found row gives
	/// (ObjectId, true), and an ObjectNotFound error, meaning no such row, gives (null, true). Any
	/// other failure gives (null, false). The try only catches exceptions thrown while the query
	/// starts, not those raised later inside the continuation.
	/// </summary>
	public void isUserAlreadyInDatabase(Action<string, bool> callback, string FBid = null)
	{
		if (FBid == null) {
			FBid = GameStateSaver.current.savedProperties.facebookId;		//facebook id
		}

		// Only objectId is selected, because the caller needs nothing else from the row.
		ParseQuery<ParseObject> query = ParseObject.GetQuery ("CloverClashEntry").WhereEqualTo("facebookId", FBid).Select("objectId");
		try
		{
			query.FirstAsync ().ContinueWith (t => {
				if (callback != null) {
					if (t.Exception != null) {
						AggregateException ag = t.Exception;
						ParseException pe = null;
						// Only the first inner exception is checked for a Parse error code.
						if(ag != null && ag.InnerExceptions.Count > 0 && (pe = ag.InnerExceptions[0] as ParseException) != null)
						{
							if(pe.Code == ParseException.ErrorCode.ObjectNotFound)
								callback (null, true);
							else
								callback (null, false);
						}
						else
						{
							callback (null, false);
						}

					} else {
                        
						callback (t.Result.ObjectId, true);

					}
				}
			});
		}
		catch(Exception e)
		{
			Debug.LogException(e);
		}
    }




	/// <summary>
	/// Serializes each FacebookRequest value into its own byte array, in dictionary order. The keys
	/// are not stored.
	/// </summary>
	private List<byte[]> binarizeLocalFBRequests(Dictionary<string, FacebookRequest> requests)
	{
		List<byte[]> binarized = new List<byte[]> ();

		foreach (KeyValuePair<string, FacebookRequest> kvp in requests) 
		{
			binarized.Add(ObjectToByteArray(kvp.Value));
		}

		return binarized;
	}

	/// <summary>
	/// Rebuilds the request dictionary keyed by each request's RequestID. A round trip therefore
	/// keeps only entries whose key equals their RequestID, and when two requests share a RequestID
	/// the later one wins.
	/// </summary>
	private Dictionary<string, FacebookRequest> deBinarizeFBRequestsToLocal(List<byte[]> binarizedRequests)
	{
		Dictionary<string, FacebookRequest> localResult = new Dictionary<string, FacebookRequest> ();

		foreach (byte[] binarizedData in binarizedRequests) 
		{
			FacebookRequest data = ByteArrayToObject (binarizedData);

            localResult [data.RequestID] = data;
		}

		return localResult;

	}

	/// <summary>
	/// Wraps each friend id and date pair in a SentLifeInfo and serializes it separately, so one
	/// entry is one byte array in the stored list.
	/// </summary>
	private List<byte[]> binarizeLocalSentLives(Dictionary<string, DateTime> sentLivesInfo)
	{
		List<byte[]> binarized = new List<byte[]> ();
		
		foreach (KeyValuePair<string, DateTime> kvp in sentLivesInfo) 
		{
			BinaryFormatter bf = new BinaryFormatter();
        	using (MemoryStream ms = new MemoryStream())
        	{
            	bf.Serialize(ms, new SentLifeInfo(kvp.Key, kvp.Value));
				binarized.Add(ms.ToArray());
        	}
		}
		
		return binarized;
	}

	/// <summary>
	/// Reverses binarizeLocalSentLives. A null list yields an empty dictionary, and a repeated
	/// friendId keeps the last date read. A byte array whose types the binder rejects throws out of
	/// Deserialize.
	/// </summary>
	private Dictionary<string, DateTime> deBinarizeSentLivesToLocal(List<byte[]> binarizedLivesInfo)
	{
		Dictionary<string, DateTime> localResult = new Dictionary<string, DateTime> ();

		if (binarizedLivesInfo == null)
			return localResult;
		
		foreach (byte[] binarizedData in binarizedLivesInfo) 
		{
			using(MemoryStream memoryStream = new MemoryStream())
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				binaryFormatter.Binder = new LocalTypesBinder();
				// The stream is rewound after writing because Deserialize reads from the current
				// position.
				memoryStream.Write(binarizedData,0,binarizedData.Length);
				memoryStream.Seek(0,SeekOrigin.Begin);
				
				object obj = binaryFormatter.Deserialize(memoryStream);

				localResult[((SentLifeInfo)obj).friendId] = ((SentLifeInfo)obj).lastLifeSentDate;
			}
		}

		return localResult;
		
	}

	/// <summary>
	/// Keeps only the keys; the values are discarded. For example, {"a":3,"b":100} becomes
	/// ["a","b"].
	/// </summary>
	private List<string> STRINGify(Dictionary<string, int> achievements)
	{
		List<string> achievementsKeys = new List<string>();

		foreach (KeyValuePair<string, int> kvp in achievements) 
		{
			achievementsKeys.Add(kvp.Key);
		}

		return achievementsKeys;
	}

	/// <summary>
	/// Every restored key gets the value 100, whatever value it had before it was stored.
	/// </summary>
	private Dictionary<string, int> deSTRINGify(List<string> achievmentsKeys)
	{
        Dictionary<string, int> result = new Dictionary<string, int>();

        foreach (string key in achievmentsKeys)
        {
            result[key] = 100;
        }

		return result;
	}

	/// <summary>
	/// Serializes the whole RampBlockData into one byte array, which is stored under rampInfo.
	/// </summary>
	private byte[] binarizeRampBlockData(RampBlockData inputData)
	{
		BinaryFormatter bf = new BinaryFormatter();
		using (MemoryStream ms = new MemoryStream())
		{
			bf.Serialize(ms, inputData);
			return ms.ToArray();
		}
	}

	/// <summary>
	/// Rebuilds RampBlockData from the bytes through LocalTypesBinder; a rejected type or malformed
	/// data throws.
	/// </summary>
	private RampBlockData deBinarizeRampBlockData(byte[] binarizedData)
	{

		using(MemoryStream memoryStream = new MemoryStream())
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Binder = new LocalTypesBinder();
			memoryStream.Write(binarizedData,0,binarizedData.Length);
			memoryStream.Seek(0,SeekOrigin.Begin);
			
			object obj = binaryFormatter.Deserialize(memoryStream);
			
			return (RampBlockData)obj;
		}

	}

	/// <summary>
	/// Public so that sendFBRequests and other callers encode requests the same way the stored list
	/// is decoded.
	/// </summary>
	public static byte[] ObjectToByteArray(FacebookRequest obj)
	{
		BinaryFormatter bf = new BinaryFormatter();
		using (MemoryStream ms = new MemoryStream())
		{
			bf.Serialize(ms, obj);
			return ms.ToArray();
		}
	}
	
	// Convert a byte array to an Object
	public static FacebookRequest ByteArrayToObject(byte[] arrBytes)
	{
		// Decodes one stored request, with type resolution limited by LocalTypesBinder.
		using (MemoryStream memStream = new MemoryStream())
		{
			BinaryFormatter binForm = new BinaryFormatter();
			binForm.Binder = new LocalTypesBinder();
			memStream.Write(arrBytes, 0, arrBytes.Length);
			memStream.Seek(0, SeekOrigin.Begin);
			object obj = (object) binForm.Deserialize(memStream);
			return (FacebookRequest) obj;
		}
	}

	/// <summary>
	/// Limits which types BinaryFormatter may create while decoding. A type resolves only if
	/// Type.GetType finds it and it passes IsAllowed; otherwise a SerializationException ends the
	/// decode. Allowed types are primitives, enums, string, DateTime, TimeSpan, arrays of allowed
	/// types, System.Collections.Generic types with only allowed type arguments, and any type from
	/// ParseBridge's own assembly. For example, List&lt;SentLifeInfo&gt; passes if SentLifeInfo is
	/// in this assembly, while Dictionary&lt;string,Uri&gt; fails on Uri.
	/// </summary>
	private sealed class LocalTypesBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !IsAllowed(type))
				throw new SerializationException("Unexpected type: " + typeName);
			return type;
		}

		private static bool IsAllowed(Type type)
		{
			if (type.IsArray)
				return IsAllowed(type.GetElementType());
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(TimeSpan))
				return true;
			if (type.IsGenericType && type.Namespace == "System.Collections.Generic")
				return type.GetGenericArguments().All(IsAllowed);
			return type.Assembly == typeof(ParseBridge).Assembly;
		}
	}

	/// <summary>
	/// Writes one public field of the current saved properties, given by name, as its raw value.
	/// The custom encodings are not applied, so rampInfo, livesSent, giftsSent and facebookRequests
	/// go through their own methods below. inputField must name a public field, or GetField returns
	/// null.
	/// </summary>
	public void UpdateFieldValuesInDatabase(string inputField, string ParseId, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", ParseId);

		pO[inputField] = typeof(SavedGamesProperties).GetField(inputField).GetValue(GameStateSaver.current.savedProperties);

		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : inputField);
		});
	}

	public void UpdatePropertyValuesInDatabase(string inputProperty, string ParseId, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", ParseId);
		
		pO[inputProperty] = typeof(SavedGamesProperties).GetProperty(inputProperty).GetValue(GameStateSaver.current.savedProperties,null);
		
		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : inputProperty);
		});
	}
	
	/// <summary>
	/// Fetches only the named list from the row, overwrites the entry for a 1-based level (level 3
	/// sets index 2) with valueToAdd, and saves. If level is outside 1 to Count, the continuation
	/// throws and the callback is not called.
	/// </summary>
	public void UpdateLevelScoreInDatabase(string ParseId, string inputList, int valueToAdd, int level, Action<string> callback)
	{
		
		ParseQuery<ParseObject> query = ParseObject.GetQuery("CloverClashEntry").WhereEqualTo("objectId",ParseId).Select(inputList);
		
		query.FirstAsync ().ContinueWith (t => {
			if(!t.IsFaulted)
			{
				ParseObject pO = t.Result;
				IList<object> resultList = pO.Get<List<object>>(inputList);
				resultList[level-1] = valueToAdd;
				pO.SaveAsync().ContinueWith(p => {
					if(callback != null)
						callback(p.IsFaulted ? null : inputList);
				});
			}
			else{
				if(callback!=null)
					callback(null);
			}
		});
	}

	/// <summary>
	/// Appends one value through Parse's add operation without first reading the list.
	/// </summary>
	public void AddScoreToListInDatabase(string ParseId, string inputList, int valueToAdd, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", ParseId);
		
		pO.AddToList(inputList, valueToAdd);
		
		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : inputList);
		});
	}

	/// <summary>
	/// Fetches the named list, drops its last element, and saves. If the list is empty,
	/// RemoveAt(-1) throws inside the continuation and the callback is not called.
	/// </summary>
	public void RemoveLastScoreFromListInDatabase(string ParseId, string inputList, Action<string> callback)
	{
		
		ParseQuery<ParseObject> query = ParseObject.GetQuery("CloverClashEntry").WhereEqualTo("objectId",ParseId).Select(inputList);
		
		query.FirstAsync ().ContinueWith (t => {
			if(!t.IsFaulted)
			{
				ParseObject pO = t.Result;
				IList<object> resultList = pO.Get<List<object>>(inputList);
				resultList.RemoveAt(resultList.Count-1);
				pO.SaveAsync().ContinueWith(p => {
					if(callback != null)
						callback(p.IsFaulted ? null : inputList);
				});
			}
			else{
				if(callback!=null)
					callback(null);
			}
		});
	}
	
	/// <summary>
	/// Appends the strings to the stored list and keeps duplicates. PutStringListToListInDatabase
	/// below replaces the whole list instead.
	/// </summary>
	public void PushStringListToListInDatabase(string ParseId, string inputList, List<string> inputStringList, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", ParseId);
		
		pO.AddRangeToList(inputList, inputStringList);
		
		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : inputList);
		});
	}
	
	public void PutStringListToListInDatabase(string ParseId, string inputList, List<string> inputStringList, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", ParseId);

		pO[inputList] = inputStringList;
		
		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : inputList);
		});
	}

	/// <summary>
	/// Adds only the dictionary's keys, and Parse's unique add skips keys already in the list. The
	/// values are lost, as in STRINGify.
	/// </summary>
	public void UpdateAchievmentsInDatabase(string ParseId, string inputDictionary, Dictionary<string, int> kvpToAdd, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", ParseId);

		pO.AddRangeUniqueToList(inputDictionary, STRINGify(kvpToAdd));

		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : inputDictionary);
		});
	}

	public void UpdateRampDataInDatabase(string parseID, RampBlockData inputData, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", parseID);

		pO["rampInfo"] = binarizeRampBlockData(inputData); 

		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : "rampInfo");
		});
	}

	/// <summary>
	/// Overwrites rampInfo with a freshly constructed RampBlockData.
	/// </summary>
	public void InitializeRampDataInDatabase(string parseID, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", parseID);
		
		RampBlockData data = new RampBlockData();

		pO["rampInfo"] = binarizeRampBlockData(data);
		
		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : "rampInfo");
		});
	}

	public void InitializeUnlockedRampsInDatabase(string parseID, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", parseID);
		
        pO["UnlockedRamps"] = new List<int>();
		
		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : "UnlockedRamps");
		});
	}
	
	/// <summary>
	/// Each key of requests is a friend's Facebook id. For every friend id that has a row, the
	/// matching request is appended to that row's facebookRequests. Ids without a row count as
	/// delivered. A counter fires the callback once it reaches the number of ids handled. For
	/// example, with three ids and two rows found, the missing one counts at once and the callback
	/// fires after both saves finish, listing the ids of successful saves plus the missing one. A
	/// failed query gives an empty array. An empty dictionary never reaches the counter, so the
	/// callback is not called.
	/// </summary>
	public void sendFBRequests(Dictionary<string, FacebookRequest> requests, Action<string[], GameObject> callback,
	                           GameObject gameObjectToProcessOnSuccess = null)
	{
        List<string> allRequestsFriendsIDs = new List<string>();

        foreach (KeyValuePair<string, FacebookRequest> kvp in requests)
        {
            allRequestsFriendsIDs.Add(kvp.Key);
        }

        //Cutting off so we don't exceed maximum number of Keys
        if(allRequestsFriendsIDs.Count > 50)
            allRequestsFriendsIDs.RemoveRange(50,allRequestsFriendsIDs.Count - 50);


		// Only facebookId is selected, because each row only needs its id for matching before the
		// request is appended.
		ParseQuery<ParseObject> query = ParseObject.GetQuery("CloverClashEntry").WhereContainedIn("facebookId",allRequestsFriendsIDs).Select("facebookId").Limit(1000);
		
		try
		{
			query.FindAsync().ContinueWith(t =>
			                               {
			

                List<string> listOfSuccessfulRequests = new List<string>();


				if (!t.IsFaulted) 
				{
					// The query was successful.
					IEnumerable<ParseObject> results = t.Result;
					
					int countReq = allRequestsFriendsIDs.Count;

					int countRes = results.Count();
					
					int savedChangesCounter = 0;
					
					foreach (string requestsFriendId in allRequestsFriendsIDs)
					{
						int index = -1;

						for (int i = 0; i < countRes; i ++)
						{
							// A linear scan over the results for each friend id; ElementAt on an
							// IEnumerable can also walk the sequence from the start each time.
							if (requestsFriendId.Equals(results.ElementAt(i).Get<string>("facebookId")))
							{
								index = i;
								break;
							}
						}
						
						if(index != -1)
						{

							ParseObject pO = results.ElementAt(index);

							string fbId = pO.Get<string>("facebookId");

							// The key used here is the row's facebookId, which equals the requests
							// key just matched.
							pO.AddToList("facebookRequests",ObjectToByteArray(requests[fbId]));

							pO.SaveAsync().ContinueWith(p =>
                                                        {
                if(p.IsFaulted){
							//saving error
							savedChangesCounter++;
							if(savedChangesCounter == countReq)
								if(callback != null)
									callback (listOfSuccessfulRequests.ToArray(), gameObjectToProcessOnSuccess);
							
						} else{
							//saving was succesfull 
							savedChangesCounter++;
                            listOfSuccessfulRequests.Add(fbId);
							if(savedChangesCounter == countReq)
								if(callback != null)
									callback (listOfSuccessfulRequests.ToArray(), gameObjectToProcessOnSuccess);
						}
						//END OF TASK
					});
						}
						else{
						    //user had no such friend
							savedChangesCounter++;
                            listOfSuccessfulRequests.Add(requestsFriendId);
							if(savedChangesCounter == countReq)
								if(callback != null)
									callback (listOfSuccessfulRequests.ToArray(), gameObjectToProcessOnSuccess);
						}
						
					}
				}
                else
                {
                    if (callback != null)
                        callback(listOfSuccessfulRequests.ToArray(), gameObjectToProcessOnSuccess);
                }

		});
		} //top try
		catch(Exception e)
		{
			Debug.LogException(e);
		}
	}

	/// <summary>
	/// Replaces the whole stored request list with the encoded dictionary. It does not merge with
	/// what is already there.
	/// </summary>
	public void UpdateFBRequestsDictionaryInDatabase(string parseID, Dictionary<string, FacebookRequest> dictionaryToAdd, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", parseID);
		
		pO["facebookRequests"] = binarizeLocalFBRequests(dictionaryToAdd);
		
		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : "facebookRequests");
		});
	}

	/// <summary>
	/// Replaces the whole stored livesSent list; UpdateGiftsSentDictionaryInDatabase does the same
	/// for giftsSent.
	/// </summary>
	public void UpdateLivesSentDictionaryInDatabase(string parseID, Dictionary<string, DateTime> dictionaryToAdd, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", parseID);
		
		pO["livesSent"] = binarizeLocalSentLives(dictionaryToAdd);
		
		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : "livesSent");
		});
	}
	
	public void UpdateGiftsSentDictionaryInDatabase(string parseID, Dictionary<string, DateTime> dictionaryToAdd, Action<string> callback)
	{
		ParseObject pO = ParseObject.CreateWithoutData("CloverClashEntry", parseID);
		
		pO["giftsSent"] = binarizeLocalSentLives(dictionaryToAdd);
		
		pO.SaveAsync ().ContinueWith (t => {
			if(callback != null)
				callback(t.IsFaulted ? null : "giftsSent");
		});
	}

	/// <summary>
	/// Fetches only facebookRequests for the row with this Facebook id and decodes it into the
	/// current saved properties. The backup gets its own dictionary holding the same request
	/// objects. Pending deleted request IDs are handed to GlobalVar.DeleteFacebookRequests only
	/// after both copies are set. On failure the callback gets null and outOfSync is set.
	/// </summary>
	public void DownloadFacebookRequests(string facebookId, Action<string> callback)
    {
		ParseQuery<ParseObject> query = ParseObject.GetQuery("CloverClashEntry").WhereEqualTo("facebookId", facebookId).Select("facebookRequests");

        query.FirstAsync().ContinueWith(t =>
        {

            if (!t.IsFaulted)
            {
                ParseObject pO = t.Result;

                GameStateSaver.current.savedProperties.facebookRequests = deBinarizeFBRequestsToLocal(new List<byte[]>(pO.Get<IList<byte[]>>("facebookRequests")));
                
                GameStateSaver.current.backUpProperties.facebookRequests = new Dictionary<string, FacebookRequest>(GameStateSaver.current.savedProperties.facebookRequests);

                if (GameStateSaver.current.savedProperties.deletedFacebookRequestIDs != null && GameStateSaver.current.savedProperties.deletedFacebookRequestIDs.Count > 0)
                {
                    GlobalVar.DeleteFacebookRequests(GameStateSaver.current.savedProperties.deletedFacebookRequestIDs);
                }

                if (callback != null)
                {
                    callback(facebookId);
                }
            }
            else
            {
                if (callback != null)
                {
                    callback(null);
                }

                GameStateSaver.current.outOfSync = true;
            }
        });
    }



	/// <summary>
	/// Reads GiftID from one fixed DailyGiftId object; the callback gets -1 if the fetch fails.
	/// </summary>
	public void GetDailyGiftID(Action<int> callback)
	{
		ParseQuery<ParseObject> query = ParseObject.GetQuery("DailyGiftId");
        query.GetAsync("Rl797FJLrm").ContinueWith(t => {
            if (callback != null)
                callback(t.IsFaulted ? -1 : t.Result.Get<int>("GiftID"));
        });
	}



    /// <summary>
    /// Checks the connection first. Offline, or on a failed fetch, the callback gets -1.
    /// </summary>
    public void GetSpecialPackID(Action<int> callback)
    {
        ConnectionChecker.instance.InvokeCheckInternetConnection(() =>
        {

            ParseQuery<ParseObject> query = ParseObject.GetQuery("SpecialPackID");
            query.GetAsync("CGARZxHg9k").ContinueWith(t =>
            {
                if (callback != null)
                    callback(t.IsFaulted ? -1 : t.Result.Get<int>("PackID"));
            });

        }, () => 
        {
            if (callback != null)
                callback(-1);
        });
    }


	/// <summary>
	/// The callback gets false if the fetch fails or if setPrices cannot read all three values.
	/// </summary>
	public void GetPrices(Action<bool> callback)
	{
		ParseQuery<ParseObject> query = ParseObject.GetQuery("GoldPrices");
		query.GetAsync("aWmqyOdy8L").ContinueWith(t => {
			if (callback != null)
				callback(t.IsFaulted ? false : setPrices(t.Result));
		});
	}

	/// <summary>
	/// Reads three float prices and stores each as its ToString() text followed by "$", so 4.99
	/// becomes "4.99$" under a culture that uses a decimal point. A missing key throws and returns
	/// false, but the prices read before it have already been set.
	/// </summary>
	private bool setPrices(ParseObject pO)
	{
		try{
		float smallPackage = pO.Get<float>("smallPackage");
		GlobalPrices.smallPackagePrice = smallPackage.ToString() + "$";
		
		float mediumPackage = pO.Get<float>("mediumPackage");
		GlobalPrices.mediumPackagePrice = mediumPackage.ToString() + "$";

		float largePackage = pO.Get<float>("largePackage");
		GlobalPrices.largePackagePrice = largePackage.ToString() + "$";

			return true;
		}
		catch(Exception)
		{
			return false;
		}
	}
	
	/// <summary>
	/// Fetches the full row by id, makes it the shared entry, and copies it into the current saved
	/// properties. The callback gets the ObjectId, or null on failure.
	/// </summary>
	public void DownloadAllFromDatabaseToCurrent(string ParseId, Action<string> callback)
	{
		
		string output = null;
		
		ParseQuery<ParseObject> query = ParseObject.GetQuery("CloverClashEntry");
		query.GetAsync(ParseId).ContinueWith(t => {

			if (t.Exception == null)
			{
				CloverClashEntry = t.Result;

				getParseObjectFieldsAndProperties(CloverClashEntry, GameStateSaver.current.savedProperties); //result from query is stored in local SGP


				// Runs after the copy, so the stored facebookId is replaced with the logged-in
				// user's id.
				GameStateSaver.current.savedProperties.facebookId = AccessToken.CurrentAccessToken.UserId; //local fbId is always the same as the logged in user
				
				output = CloverClashEntry.ObjectId;
			}
			
			if(callback != null)
				callback(output);
		});
	}


	/// <summary>
	/// Same as DownloadAllFromDatabaseToCurrent, but fills the supplied object and leaves its
	/// facebookId as read. It still replaces the shared entry.
	/// </summary>
	public void DownloadAllFromDatabaseToCustom(string ParseId, SavedGamesProperties customSGP, Action<string> callback)
	{
		
		string output = null;
		
		ParseQuery<ParseObject> query = ParseObject.GetQuery("CloverClashEntry");
		query.GetAsync(ParseId).ContinueWith(t => {
			
			if (t.Exception == null)
			{
				CloverClashEntry = t.Result;

				getParseObjectFieldsAndProperties(CloverClashEntry, customSGP); //result from query is stored in custom SGP
				
				output = CloverClashEntry.ObjectId;
			}
			
			if(callback != null)
				callback(output);
		});
	}



	/// <summary>
	/// Blocks the calling thread on Wait() until the query finishes, then returns the value through
	/// output, or default(T) on failure. A lambda cannot capture a ref parameter, so the
	/// continuation writes temp, which is copied out afterwards.
	/// </summary>
	public void DownloadParticularFromDatabase<T>(string ParseId, string field, ref T output)
	{
		ParseQuery<ParseObject> query = ParseObject.GetQuery("CloverClashEntry").WhereEqualTo("objectId",ParseId).Select(field);
		T temp = output;
		query.FirstAsync().ContinueWith(t => {
			if (t.Exception != null)
			{
				temp = default(T);
			}
			else
			{
				ParseObject pO = t.Result;
				temp = pO.Get<T>(field);
			}
		}).Wait();
		output = temp;
	}
	
	/// <summary>
	/// Removes the field from the row and saves, without a callback and without waiting for the
	/// save.
	/// </summary>
	public void DeleteFromDatabase(string ParseId, string field)
	{
		ParseQuery<ParseObject> query = ParseObject.GetQuery("CloverClashEntry").WhereEqualTo("objectId",ParseId).Select(field);
		query.FirstAsync().ContinueWith(t => {
				ParseObject pO = t.Result;
				pO.Remove(field);
				pO.SaveAsync();
		});
	}

	/// <summary>
	/// Stores the level, the list size and the callback in fields, then asks FBControl for the
	/// friend list; onFriendListObtained continues from there.
	/// </summary>
	public void getBestFriendsOnLevel(int lLevel, int numberOfFriends, Action<List<string>, List<int>, FriendIdAndScore> callback)
	{
		levelToSortBy = lLevel;
		friendsCount = numberOfFriends;
		callbackForLevelBest = callback;
		FBControl.Instance.GetFriends(onFriendListObtained);
	}

	/// <summary>
	/// Queries the rows of friends and the player with levelReached above the stored level. The
	/// player's own score on that level is taken from local saved properties, or 0 when the local
	/// list is shorter than the level. The rows are sorted by that level's score, highest first,
	/// and each entry's 1-based position becomes its rank. The lists are then cut to friendsCount,
	/// but myScore keeps its rank even when the player falls outside the cut. On query failure both
	/// lists are empty and myScore has rank 0.
	/// </summary>
	private void onFriendListObtained(string requestID, List<FBControl.Friend> friends, JobTerminationCode code)
	{
		List<string> bestFriendsListIDs = new List<string>();
		List<int> bestFriendsListScores = new List<int>();
		
		List<string> friendsIDs = friends.Select(x => x.id).ToList<string>();

		FriendIdAndScore myScore = new FriendIdAndScore (string.Empty, 0, 0);
		string userId = AccessToken.CurrentAccessToken.UserId;
		friendsIDs.Add(userId); //add me to the lsit

		ParseQuery<ParseObject> query = ParseObject.GetQuery("CloverClashEntry").WhereContainedIn("facebookId", friendsIDs)
			.WhereGreaterThan("levelReached", levelToSortBy)
				.Select("facebookId").Select("scoresByLevel");
		
		query.FindAsync().ContinueWith(t => {
			if(!t.IsFaulted)
			{
				IEnumerable<ParseObject> found = t.Result;

                int myScoreOnLevel = GameStateSaver.current.savedProperties.scoresByLevel.Count < levelToSortBy ? 0 : GameStateSaver.current.savedProperties.scoresByLevel[levelToSortBy - 1];

                List<ParseObject> parsedFound = found.ToList(); //translate to List so that we can modify


                // If a row was found for the player, its score for the level is replaced with the
                // local one, without being saved.
                ParseObject myEntry = parsedFound.Find(x => x.Get<string> ("facebookId") == userId);
                
                //handle my score (dirty)
                
                if(myEntry != null) //If I was in there
                {
                    List<int> myListOfScoresFromJSON = myEntry.Get<IList<int>>("scoresByLevel").ToList();
                    
                    myListOfScoresFromJSON[levelToSortBy - 1] = myScoreOnLevel;
                    myEntry["scoresByLevel"] = myListOfScoresFromJSON;
                }
                else   // if I wasn't
                {
                    myEntry = new ParseObject("CloverClashEntry");
                    myEntry.Add("facebookId", userId);
                    myEntry.AddRangeToList("scoresByLevel", new List<int>(GameStateSaver.current.savedProperties.scoresByLevel));
                    myEntry.AddToList("scoresByLevel", myScoreOnLevel);
                    parsedFound.Add(myEntry);
                }
				
				

				// The comparison is reversed so higher scores sort first. List.Sort is not stable,
				// so the order of tied entries, and therefore their ranks, is not fixed.
				parsedFound.Sort(delegate(ParseObject first, ParseObject second) {
					if (first.Get<IList<int>>("scoresByLevel").ToList()[levelToSortBy - 1] < second.Get<IList<int>>("scoresByLevel").ToList()[levelToSortBy - 1]) return 1;
					else if (first.Get<IList<int>>("scoresByLevel").ToList()[levelToSortBy - 1] == second.Get<IList<int>>("scoresByLevel").ToList()[levelToSortBy - 1]) return 0;
					else return -1;
				});
				
				int rankHelper = 1;

				foreach(ParseObject pObject in parsedFound)
				{
					string facebookId = pObject.Get<string>("facebookId");
					int scoreToPut = pObject.Get<IList<int>>("scoresByLevel").ToList()[levelToSortBy - 1];

					bestFriendsListIDs.Add(facebookId);
					bestFriendsListScores.Add(scoreToPut);

					if (string.Equals(facebookId, userId))
						myScore = new FriendIdAndScore(facebookId, scoreToPut, rankHelper);

					rankHelper ++;
				}
				
				if(bestFriendsListIDs.Count > friendsCount)
				{
					bestFriendsListIDs.RemoveRange(friendsCount, bestFriendsListIDs.Count - friendsCount);
					bestFriendsListScores.RemoveRange(friendsCount, bestFriendsListScores.Count - friendsCount);
				}
				
			}
			
			onLevelRankReceivedCallback(bestFriendsListIDs, bestFriendsListScores, myScore);
		});

		
	}
	
	/// <summary>
	/// Queues the stored callback on the DoOnMainThread queue instead of calling it from the task
	/// continuation.
	/// </summary>
	private void onLevelRankReceivedCallback(List<string> rankListIDs, List<int> rankListScores, FriendIdAndScore myScore)
	{
		DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {
			callbackForLevelBest (rankListIDs, rankListScores, myScore);
		});
	}

	public void getFriendsScores(Action<Dictionary<string,int>> callback)
	{
		callbackForFriendsScores = callback;
		FBControl.Instance.GetFriends (friendsForLeaderboard);
	}

	/// <summary>
	/// Maps each Facebook id of the friends and the player to levelReached. A failed query gives an
	/// empty dictionary, which still goes to the callback.
	/// </summary>
	private void friendsForLeaderboard(string requestID, List<FBControl.Friend> friends, JobTerminationCode code)
	{
		Dictionary<string,int> userScores = new Dictionary<string, int> ();

        List<string> friendsIDs = friends.Select(x => x.id).ToList<string>();

        friendsIDs.Add(AccessToken.CurrentAccessToken.UserId); //add me to the lsit


        ParseQuery<ParseObject> query = ParseObject.GetQuery("CloverClashEntry").WhereContainedIn("facebookId", friendsIDs)
						.Select("levelReached").Select("facebookId").OrderByDescending("levelReached");
		
		query.FindAsync().ContinueWith(t => 
		                               {
			if(!t.IsFaulted)
			{
				IEnumerable<ParseObject> found = t.Result;
				
				foreach(ParseObject pObject in found)
				{
					userScores[pObject.Get<string>("facebookId")] = pObject.Get<int>("levelReached");
				}
				
			}
			
			onLeaderBoardReceivedCallback(userScores);
			
		});
	}
	
	private void onLeaderBoardReceivedCallback(Dictionary<string,int> leaderboard)
	{
		DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {
			callbackForFriendsScores (leaderboard);
		});
	}

	/// <summary>
	/// Holds the player's result from getBestFriendsOnLevel. The rank is 1-based, and 0 means the
	/// player did not appear in the sorted results.
	/// </summary>
	public class FriendIdAndScore
	{
		public string id;
		public int score;
		public int rank;
		
		public FriendIdAndScore(string id, int score, int rank)
		{
			this.id = id;
			this.score = score;
			this.rank = rank;
		}
	}

}
