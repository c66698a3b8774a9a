/*
 * Saves a GameStateManager to a file in Unity's persistent data folder with BinaryFormatter, and
 * loads it back by replacing the held instance. Awake starts with a fresh, empty state, so saving
 * before any load writes empty state. Loading routes every type name in the stream through
 * SaveGameBinder, and any failure is caught and logged.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;

public class SavingAndLoading : MonoBehaviour
{

    public GameStateManager _gameStateManager;
    public SocialActivities _socialActivities;

    /// <summary>
    /// Marking the class serializable lets BinaryFormatter write all of its fields, the private
    /// flags included.
    /// </summary>
    [System.Serializable]
    public class GameStateManager
    {
        private bool likedTwitchy;
        private bool likedUs;
        public Dictionary<string, int> achievementDictionary;
        public Dictionary<string, int> experiencePerAchievementdDictionary;    
    }

    // Only lets the types that make up a saved game state be read back
    private sealed class SaveGameBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // GetType returns null for a name it cannot resolve, so an unknown type also ends in
            // the exception below.
            System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
            if (type != null && IsAllowed(type))
            {
                return type;
            }
            throw new SerializationException("Unexpected type in saved game: " + typeName);
        }

        /// <summary>
        /// Recursive check: arrays are judged by their element type, and generic types must come
        /// from System.Collections.Generic in the core library with every type argument allowed.
        /// For example, Dictionary&lt;string, int&gt; passes because string and int both pass.
        /// </summary>
        private static bool IsAllowed(System.Type type)
        {
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            if (type == typeof(GameStateManager) || type == typeof(string) || type == typeof(int) || type == typeof(bool))
            {
                return true;
            }
            if (type.IsGenericType && type.Namespace == "System.Collections.Generic" && type.Assembly == typeof(object).Assembly)
            {
                foreach (System.Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }

    // Use this for initialization
    void Awake()
    {   
        _gameStateManager = new GameStateManager();

        // Needs a scene object named SocialActivities that carries this component.
        _socialActivities = GameObject.Find("SocialActivities").GetComponent<SocialActivities>();
        

    }


    // The structure of which needs to be saved
    public void MakeASaveGameStructure()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites any earlier save at the same path.
        FileStream file = File.Create(Application.persistentDataPath + "/savedGameState.cc");
        bf.Serialize(file, _gameStateManager);
        file.Close();
    }

    // The structure of which needs to be loaded
    public void LoadASaveGameStructure()
    {
        try
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveGameBinder();
            using (FileStream file = File.Open(Application.persistentDataPath + "/savedGameState.cc", FileMode.Open))
            {
                // The assignment only happens after Deserialize returns, so on any failure the
                // previous state stays in place.
                _gameStateManager = (GameStateManager)bf.Deserialize(file);
            }
        }
        catch (System.Exception e)
        {
            System.Console.WriteLine("Exception caught in process: {0}",
                              e.ToString());
        }
    }
}
