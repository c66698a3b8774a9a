/*
 * Keeps the player's game state in a local binary file and pushes changed values to a remote
 * database through ParseBridge. Save asks GameStateSaver for a sync check, and
 * OnCheckForSyncListener, a handler of its OnCheckForSyncEvent, either writes the file or starts a
 * comparison. The comparison snapshots savedProperties and walks the public fields and properties
 * of the saved and backed-up objects by reflection, sending one request per detected change and
 * counting them in fieldsAndPropertiesChanged. Each reply is queued onto the main thread, copies
 * the sent value from the snapshot into the backup and decrements the counter. When the counter
 * returns to zero the state is written to disk and a save requested meanwhile is run.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using GameAnalyticsSDK;

public static class SaveLoad 
{
	private static Action onSuccess;

	/// <summary>
	/// Number of database requests sent by compareProperties that are still unanswered; a new
	/// comparison starts only while it is zero. Held in a byte, so it ranges from 0 to 255.
	/// </summary>
	private static byte fieldsAndPropertiesChanged = 0;
	/// <summary>
	/// Set when a sync check succeeds while earlier requests are pending; the reply that brings the
	/// counter to zero then runs another comparison, so that save is not dropped.
	/// </summary>
	private static bool saveInQueue = false;

	/// <summary>
	/// Snapshot of savedProperties taken when a comparison starts; reply callbacks copy values from
	/// it into the backup, and it is set back to null once all replies are in.
	/// </summary>
	private static SavedGamesProperties previousSavedState = null;


	private static Dictionary<string, int> dictionaryScores;
	private static Dictionary<string, int> dictionaryAchievments;

	/// <summary>
	/// Guards the enqueue calls in the reply listeners, so replies arriving at the same time add
	/// their callbacks one at a time.
	/// </summary>
	private static object lockObj = new object ();
	public static void Save()
	{
		// Does no writing itself; it only asks GameStateSaver to check sync.
		GameStateSaver.current.checkForsync ();
	}

	public static void SimpleSave ()
	{
		// The write is queued to the main thread, so callers on other threads can request it;
		// File.Create overwrites any earlier save.
		DoOnMainThread.ExecuteOnMainThread.Enqueue (() => {
			BinaryFormatter bf = new BinaryFormatter ();
			//Application.persistentDataPath is a string, so if you wanted you can put that into debug.log if you want to know where save games are located
			FileStream file = File.Create (Application.persistentDataPath + "/ccProperties2.cc"); //you can call it anything you want
			// The whole GameStateSaver object is written, and Load reads it back as the same type.
			bf.Serialize (file, GameStateSaver.current);
			file.Close ();
		});
	}

	public static void OnCheckForSyncListener (bool succes)
	{
		// Unsubscribes first, so each subscription handles exactly one sync result.
		GameStateSaver.current.OnCheckForSyncEvent -= OnCheckForSyncListener;
		if (succes) {

			// A comparison starts only when no earlier requests are pending; otherwise the save is
			// marked as queued and the last reply runs it.
			if (fieldsAndPropertiesChanged == 0) {
				returnToCompare ();
			} else {
				if (!saveInQueue) {
					saveInQueue = true;
				}

			}
		} else {
			// On a failed check nothing is sent; the state is only written to the local file.
			SimpleSave ();
		}

	}

	private static void returnToCompare ()
	{
		saveInQueue = false;
		// Built from savedProperties before comparing; the reply callbacks read the sent values
		// from this object rather than from savedProperties.
		previousSavedState = new SavedGamesProperties (GameStateSaver.current.savedProperties, false);
		compareProperties (GameStateSaver.current.savedProperties, GameStateSaver.current.backUpProperties, string.Empty);

	}

	public static  void Load()
	{
		if(File.Exists(Application.persistentDataPath + "/ccProperties2.cc"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(Application.persistentDataPath + "/ccProperties2.cc", FileMode.Open);

			// Replaces the live GameStateSaver with the deserialized one.
			GameStateSaver.current = (GameStateSaver)bf.Deserialize(file);
			file.Close();

			// A state read from disk is marked out of sync before analyzeLogIn runs.
			GameStateSaver.current.outOfSync = true;
			GameStateSaver.current.analyzeLogIn (5);

		}
		else
		{
			// Without a save file, the in-memory state is treated as a first launch: the flag is
			// cleared, a save is requested, and the level-1 first-launch flag and an analytics
			// event are set.
			GameStateSaver.current.savedProperties.firstTimeLaunched = false;
			Save ();
			GlobalVar.firstTimeLaunchedLevel1 = true;
			GameAnalytics.NewDesignEvent ("FirstTimeLaunched");
		}
	}

	/// <summary>
	/// Compares public fields, then public properties, grouped by type name; each difference
	/// increments fieldsAndPropertiesChanged and sends a request whose reply goes to
	/// onFieldUpdatedEventListener or onPropertyUpdatedEventListener. Objects of different runtime
	/// types are skipped entirely, and member types not listed in the switches are never compared.
	/// </summary>
	private static void compareProperties (object savedObject, object backedUpObject, string path) {
		if (savedObject.GetType () != backedUpObject.GetType ()) {
			return;
		}

		Type type = savedObject.GetType();

		foreach (FieldInfo fi in type.GetFields()) {
			bool ignore = false;
			foreach (Attribute attr in fi.GetCustomAttributes (false)) {
				// Matches by the attribute's ToString, which gives its type's full name, so only
				// an attribute type named exactly DBignoreAttribute in the global namespace
				// excludes a member.
				if(attr.ToString() == "DBignoreAttribute"){
					ignore = true;
				}
			}
			if (ignore) {
				continue;
			}
			// Switches on the full type name; generic types appear in reflection form, such as
			// List`1[System.Int32].
			switch (fi.FieldType.ToString ()) {
			case "System.Boolean":

				bool valueSaved = (bool)type.GetField(fi.Name).GetValue(savedObject);
				bool valueBackedUp = (bool)type.GetField(fi.Name).GetValue(backedUpObject);
				if (valueSaved != valueBackedUp) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdateFieldValuesInDatabase(fi.Name, GameStateSaver.current.savedProperties.parseId, onFieldUpdatedEventListener);
				}
				break;
			case "System.Int32":
				int valueSavedInt = (int)type.GetField(fi.Name).GetValue(savedObject);
				int valueBackedUpInt = (int)type.GetField(fi.Name).GetValue(backedUpObject);
				if (valueSavedInt != valueBackedUpInt) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdateFieldValuesInDatabase(fi.Name, GameStateSaver.current.savedProperties.parseId, onFieldUpdatedEventListener);
				}
				break;
			case "System.Byte":

				byte valueSavedByte = (byte)type.GetField(fi.Name).GetValue(savedObject);
				byte valueBackedUpByte = (byte)type.GetField(fi.Name).GetValue(backedUpObject);
				if (valueSavedByte != valueBackedUpByte) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdateFieldValuesInDatabase(fi.Name, GameStateSaver.current.savedProperties.parseId, onFieldUpdatedEventListener);
				}
				break;
			case "System.DateTime":

				DateTime valueSavedDateTime = (DateTime)type.GetField(fi.Name).GetValue(savedObject);
				DateTime valueBackedUpDateTime = (DateTime)type.GetField(fi.Name).GetValue(backedUpObject);
				if (!valueSavedDateTime.Equals(valueBackedUpDateTime)) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdateFieldValuesInDatabase(fi.Name, GameStateSaver.current.savedProperties.parseId, onFieldUpdatedEventListener);
				}
				break;
			case "System.String":

				string valueSavedString = (string)type.GetField(fi.Name).GetValue(savedObject);
				string valueBackedUpString = (string)type.GetField(fi.Name).GetValue(backedUpObject);
				// A null saved string is never sent; a non-null one is sent when the backup is
				// null or holds different text.
				if (valueSavedString != null) {
						if(valueBackedUpString == null || (valueBackedUpString != null && !valueSavedString.Equals(valueBackedUpString))) {
						fieldsAndPropertiesChanged++;
						ParseBridge.Instance.UpdateFieldValuesInDatabase(fi.Name, GameStateSaver.current.savedProperties.parseId, onFieldUpdatedEventListener);
					}
				}
				break;
			case "System.Collections.Generic.List`1[System.Int32]":

				List<int> valueSavedListInt = (List<int>)type.GetField(fi.Name).GetValue(savedObject);
				List<int> valueBackedUpListInt = (List<int>)type.GetField(fi.Name).GetValue(backedUpObject);
				// Growth sends each appended element as its own request: saved [5,7,9] against
				// backup [5] sends 7 and 9 and adds 2 to the counter.
				if (valueSavedListInt.Count>valueBackedUpListInt.Count) {
					for (int i = valueBackedUpListInt.Count; i < valueSavedListInt.Count; i++) {
						fieldsAndPropertiesChanged++;
						ParseBridge.Instance.AddScoreToListInDatabase (GameStateSaver.current.savedProperties.parseId, fi.Name, valueSavedListInt [i], onFieldUpdatedEventListener);
					}

				}
				else if (valueSavedListInt.Count<valueBackedUpListInt.Count) {
					// Shrinking sends a single remove-last request, whatever the number of removed
					// elements.
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.RemoveLastScoreFromListInDatabase (GameStateSaver.current.savedProperties.parseId, fi.Name, onFieldUpdatedEventListener);

				}
				else if (fi.Name.Equals("scoresByLevel")) {
					// Equal lengths are compared element by element only for scoresByLevel, and
					// the level sent is the index plus one: saved [3,5,2] against backup [3,4,2]
					// updates level 2 with 5.
					for (int i = 0; i < valueSavedListInt.Count; i++) {
						if (valueSavedListInt [i] != valueBackedUpListInt [i]) {
							fieldsAndPropertiesChanged++;
							ParseBridge.Instance.UpdateLevelScoreInDatabase (GameStateSaver.current.savedProperties.parseId, fi.Name, valueSavedListInt [i], i + 1, onFieldUpdatedEventListener);
						}
						
					}
				}
				break;
			case "System.Collections.Generic.Dictionary`2[System.String,System.Int32]":

				Dictionary<string, int> valueSavedDictionaryStringInt = (Dictionary<string,int>)type.GetField(fi.Name).GetValue(savedObject);
				Dictionary<string, int> valueBackedUpDictionaryStringInt = (Dictionary<string, int>)type.GetField(fi.Name).GetValue(backedUpObject);
				Dictionary<string, int> differences = new Dictionary<string, int> ();
				// Only a change in entry count is detected. differences holds the keys present in
				// saved and absent from backup, and one request sends them all; changed values
				// under existing keys are not sent.
				if (valueSavedDictionaryStringInt.Count != valueBackedUpDictionaryStringInt.Count) {
					foreach (KeyValuePair<string, int> entry in valueSavedDictionaryStringInt) {

						if(valueBackedUpDictionaryStringInt.ContainsKey(entry.Key) == false){
							differences [entry.Key] = entry.Value;
						}
					}
					fieldsAndPropertiesChanged++;
					
					ParseBridge.Instance.UpdateAchievmentsInDatabase (GameStateSaver.current.savedProperties.parseId, fi.Name, differences, onFieldUpdatedEventListener);
				}

				break;
			case "System.Collections.Generic.List`1[System.String]":

				List<string> valueSavedListString = (List<string>)type.GetField(fi.Name).GetValue(savedObject);
				List<string> valueBackedUpListString = (List<string>)type.GetField(fi.Name).GetValue(backedUpObject);
				// For string lists, growth pushes the whole saved list and shrinking puts the
				// whole saved list, one request each; equal lengths send nothing.
				if (valueSavedListString.Count>valueBackedUpListString.Count) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.PushStringListToListInDatabase (GameStateSaver.current.savedProperties.parseId, fi.Name, valueSavedListString, onFieldUpdatedEventListener);

				}
				else if (valueSavedListString.Count<valueBackedUpListString.Count) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.PutStringListToListInDatabase (GameStateSaver.current.savedProperties.parseId, fi.Name, valueSavedListString, onFieldUpdatedEventListener);

				}

				break;
			case "System.Collections.Generic.Dictionary`2[System.String,FacebookRequest]":
				Dictionary<string, FacebookRequest> dictionaryFBrequestsSaved = (Dictionary<string, FacebookRequest>)type.GetField(fi.Name).GetValue(savedObject);
				Dictionary<string, FacebookRequest> dictionaryFBrequestsBackedUp = (Dictionary<string, FacebookRequest>)type.GetField(fi.Name).GetValue(backedUpObject);
				// Local requests are read through a cast, so this case needs savedObject to be a
				// SavedGamesProperties.
				List<FacebookRequest> localRequests = ((SavedGamesProperties)savedObject).localFacebookRequests;
				bool localFBrequests = localRequests != null && localRequests.Count > 0;
				// Sent when entries were removed or when local requests are waiting.
				if (dictionaryFBrequestsSaved.Count < dictionaryFBrequestsBackedUp.Count || localFBrequests) {
					fieldsAndPropertiesChanged++;
					if (localFBrequests) {
						// Local requests are merged into the saved dictionary by RequestID before
						// the whole dictionary is sent.
						localRequests.ForEach (x => dictionaryFBrequestsSaved[x.RequestID] = x);
					}
					// A reply with a field name means success and clears the local request lists
					// in both objects; a null reply removes the merged IDs from the saved
					// dictionary again. Either way the counter is then handled by
					// onFieldUpdatedEventListener.
					ParseBridge.Instance.UpdateFBRequestsDictionaryInDatabase (GameStateSaver.current.savedProperties.parseId, dictionaryFBrequestsSaved, fieldName=> onFBRequestUpdatedEventListener (fieldName, () => {
						localRequests.Clear();
						((SavedGamesProperties)backedUpObject).localFacebookRequests.Clear();

					}, () => localRequests.ForEach (x =>  dictionaryFBrequestsSaved.Remove(x.RequestID))));
				}
				break;
			case "RampBlockData":
				// The whole ramp data is sent when compareRampData reports any checked member as
				// different.
				if (compareRampData(GameStateSaver.current.savedProperties.rampInfo, GameStateSaver.current.backUpProperties.rampInfo))
				{
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdateRampDataInDatabase(GameStateSaver.current.savedProperties.parseId, GameStateSaver.current.savedProperties.rampInfo, onFieldUpdatedEventListener);
				}
				break;
			case "System.Collections.Generic.Dictionary`2[System.String,System.DateTime]":
				// Only the livesSent and giftsSent fields of this type are compared; other names
				// fall through without a request.
				if (fi.Name == "livesSent")
				{
					if (compareDateTimeDictionaries(GameStateSaver.current.savedProperties.livesSent, GameStateSaver.current.backUpProperties.livesSent))
					{
						fieldsAndPropertiesChanged++;
						ParseBridge.Instance.UpdateLivesSentDictionaryInDatabase(GameStateSaver.current.savedProperties.parseId, GameStateSaver.current.savedProperties.livesSent, onFieldUpdatedEventListener);
					}
				}else if (fi.Name == "giftsSent" )
				{
					if (compareDateTimeDictionaries(GameStateSaver.current.savedProperties.giftsSent, GameStateSaver.current.backUpProperties.giftsSent))
					{
						fieldsAndPropertiesChanged++;
						ParseBridge.Instance.UpdateGiftsSentDictionaryInDatabase(GameStateSaver.current.savedProperties.parseId, GameStateSaver.current.savedProperties.giftsSent, onFieldUpdatedEventListener);
					}
				}

				break;
			}

		}

		foreach (PropertyInfo pi in type.GetProperties()) {
			bool ignore = false;
			foreach (Attribute attr in pi.GetCustomAttributes (false)) {
				if(attr.ToString() == "DBignoreAttribute"){
					ignore = true;
				}
			}
			if (ignore) {
				continue;
			}

			switch (pi.PropertyType.ToString ()) {
			case "System.Boolean":

				bool valueSaved = (bool)type.GetProperty(pi.Name).GetValue(savedObject, null);
				bool valueBackedUp = (bool)type.GetProperty(pi.Name).GetValue(backedUpObject, null);
				if (valueSaved != valueBackedUp) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdatePropertyValuesInDatabase(pi.Name, GameStateSaver.current.savedProperties.parseId, onPropertyUpdatedEventListener);
				}
				break;
			case "System.Int32":

				int valueSavedInt = (int)type.GetProperty(pi.Name).GetValue(savedObject, null);
				int valueBackedUpInt = (int)type.GetProperty(pi.Name).GetValue(backedUpObject, null);
				if (valueSavedInt != valueBackedUpInt) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdatePropertyValuesInDatabase(pi.Name, GameStateSaver.current.savedProperties.parseId, onPropertyUpdatedEventListener);
				}
				// levelReached is always sent and counted, even when unchanged; if it did change,
				// it is sent and counted twice.
				if (pi.Name == "levelReached")
				{
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdatePropertyValuesInDatabase(pi.Name, GameStateSaver.current.savedProperties.parseId, onPropertyUpdatedEventListener);
				}
				break;
			case "System.Byte":

				byte valueSavedByte = (byte)type.GetProperty(pi.Name).GetValue(savedObject, null);
				byte valueBackedUpByte = (byte)type.GetProperty(pi.Name).GetValue(backedUpObject, null);
				if (valueSavedByte != valueBackedUpByte) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdatePropertyValuesInDatabase(pi.Name, GameStateSaver.current.savedProperties.parseId, onPropertyUpdatedEventListener);
				}
				break;
			case "System.DateTime":

				DateTime valueSavedDateTime = (DateTime)type.GetProperty(pi.Name).GetValue(savedObject, null);
				DateTime valueBackedUpDateTime = (DateTime)type.GetProperty(pi.Name).GetValue(backedUpObject, null);
				if (!valueSavedDateTime.Equals(valueBackedUpDateTime)) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdatePropertyValuesInDatabase(pi.Name, GameStateSaver.current.savedProperties.parseId, onPropertyUpdatedEventListener);
				}
				break;
			case "System.String":

				string valueSavedString = (string)type.GetProperty(pi.Name).GetValue(savedObject, null);
				string valueBackedUpString = (string)type.GetProperty(pi.Name).GetValue(backedUpObject, null);
				if (!valueSavedString.Equals(valueBackedUpString)) {
					fieldsAndPropertiesChanged++;
					ParseBridge.Instance.UpdatePropertyValuesInDatabase(pi.Name, GameStateSaver.current.savedProperties.parseId, onPropertyUpdatedEventListener);
				}
				break;
			}


		}
		return;
	}

	/// <summary>
	/// Reports a difference when any listed scalar member or dateReached differs. unlockKeys is
	/// compared by count only, so replacing one key with another goes unnoticed.
	/// </summary>
	private static bool compareRampData(RampBlockData saved, RampBlockData backUp)
	{
		if (saved.identifier != backUp.identifier ||
			saved.isActive != backUp.isActive ||
			saved.originalRemainingTimeInDays != backUp.originalRemainingTimeInDays ||
			saved.secretQuestsFinished != backUp.secretQuestsFinished ||
			saved.unlockKeys.Count != backUp.unlockKeys.Count ||
			saved.dateReached.CompareTo(backUp.dateReached)!=0)
		{
			return true;
		}
		else
			return false;
	}
	private static bool compareDateTimeDictionaries(Dictionary<string, DateTime> saved, Dictionary<string, DateTime> backUp)
	{

		// A null on either side counts as changed.
		if (backUp == null || saved==null)
		{
			return true;
		}

		// Only saved entries are walked: a key missing from backup, or a saved date later than the
		// backed-up one, counts as changed. Saved a at 10:00 against backup a at 09:00 returns
		// true; the reverse returns false, and keys found only in backup are ignored.
		foreach (var entry in saved)
		{
			if (!backUp.ContainsKey(entry.Key))
			{
				return true;
			}
			if (((DateTime)entry.Value).CompareTo(backUp[entry.Key]) > 0)
			{
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Reply handler for the Facebook request dictionary, where a null fieldName means failure. The
	/// matching success or failure action runs on the main thread before the counter is handled.
	/// </summary>
	public static void onFBRequestUpdatedEventListener (string fieldName, Action onSuccess, Action onFailure){
		DoOnMainThread.ExecuteOnMainThread.Enqueue (() => {
			if (fieldName==null && onFailure != null) {
				onFailure.Invoke();
			}
			else if (fieldName != null && onSuccess != null) {
				onSuccess.Invoke();
			}
			// Goes through onFieldUpdatedEventListener, which queues the counter handling as a
			// further main-thread item.
			onFieldUpdatedEventListener (fieldName); 
		}
		);
	}

	/// <summary>
	/// Reply handler for field updates; it does all of its work on the main thread, where the
	/// shared counter and backup are changed.
	/// </summary>
	public static void onFieldUpdatedEventListener (string fieldName) {
		lock (lockObj) {
			DoOnMainThread.ExecuteOnMainThread.Enqueue (() => {
				onFieldUpdatedEventListenerCallback (fieldName); 
			}
				);
		}
	}

	/// <summary>
	/// On success, copies the named field's value from the snapshot into the backup, so the next
	/// comparison treats it as synced. Every reply decrements the counter, and the reply that
	/// brings it to zero drops the snapshot, writes the file and runs a queued comparison. On
	/// failure, marked by a null name, the backup keeps its old value, so the next comparison sends
	/// it again.
	/// </summary>
	private static void onFieldUpdatedEventListenerCallback (string fieldName) {
		if (fieldName != null) {
				Type previousStateType = typeof(SavedGamesProperties);
				// The name must be a public field of SavedGamesProperties, since both lookups use
				// that type.
				FieldInfo fi = previousStateType.GetField (fieldName);
				FieldInfo backUpInfo = previousStateType.GetField (fieldName);
				backUpInfo.SetValue (GameStateSaver.current.backUpProperties, fi.GetValue (previousSavedState));
				if (--fieldsAndPropertiesChanged == 0) {
				previousSavedState = null;
					SimpleSave ();
				// returnToCompare runs after the file write is queued and takes a fresh snapshot
				// for the next round.
				if (saveInQueue) {
					returnToCompare();
				}
				}
		} else {
			if (--fieldsAndPropertiesChanged == 0) {
				previousSavedState = null;
				SimpleSave ();
					if (saveInQueue) {
					returnToCompare ();
					}

			}
				// Failure also sets outOfSync and MapUI.OpenDisconnectedFromInternetOnMapLoad,
				// even while other replies are still pending.
				GameStateSaver.current.outOfSync = true;
			MapUI.OpenDisconnectedFromInternetOnMapLoad = true;
		}
	}


	/// <summary>
	/// Same flow as the field listener, for property replies.
	/// </summary>
	public static void onPropertyUpdatedEventListener(string propertyName){
		lock (lockObj) {
			DoOnMainThread.ExecuteOnMainThread.Enqueue (() => {
				onPropertyUpdatedEventListenerCallback (propertyName); 
			}
				);
		}
	}

	/// <summary>
	/// Mirrors the field callback for properties: on success the backup takes the snapshot's
	/// property value, and on failure the backup is left unchanged and the state is marked out of
	/// sync.
	/// </summary>
	private static void onPropertyUpdatedEventListenerCallback(string propertyName){
		if (propertyName != null) {

			Type previousStateType = typeof(SavedGamesProperties);
			PropertyInfo pi = previousStateType.GetProperty (propertyName);
			PropertyInfo backUpInfo = previousStateType.GetProperty (propertyName);
			backUpInfo.SetValue (GameStateSaver.current.backUpProperties, pi.GetValue (previousSavedState, null), null);
			if (--fieldsAndPropertiesChanged == 0) {
				previousSavedState = null;
				SimpleSave ();
				if (saveInQueue) {
					returnToCompare ();
				}

			}
		} else {
			if (--fieldsAndPropertiesChanged == 0) {
				previousSavedState = null;
				SimpleSave ();
				if (saveInQueue) {
					returnToCompare ();
				}

			}
			GameStateSaver.current.outOfSync = true;
			MapUI.OpenDisconnectedFromInternetOnMapLoad = true;
		}
	}

}
