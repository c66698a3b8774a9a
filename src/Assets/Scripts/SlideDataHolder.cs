using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using UnityEngine;

public class SlideDataHolder : MonoBehaviour
{
    private const int ASSET_PATH_START_INDEX = 17;
    private const int ASSET_PREFAB_EXTENSION = 7;
    private const int ASSET_IMAGE_EXTENSION = 4;
    private const string FILENAME = "/tutorial.info";
    public bool saveStateInPlayMode = true;
    public bool showNotifications;
    public List<SlideWrap> storedData;
    

    public Slide getSlide(int level, int step)
    {
        Slide result = null;
        foreach (SlideWrap s in storedData)
        {
            if (s.id.level == level && s.id.step == step)
                result = s.slide;
        }
        return result;
    }

    private static string getResourcePath(UnityEngine.Object asset, int extensionLength)
    {
#if UNITY_EDITOR
        string path = asset != null ? UnityEditor.AssetDatabase.GetAssetPath(asset) : string.Empty;
        if (path.Length > ASSET_PATH_START_INDEX + extensionLength)
            return path.Substring(ASSET_PATH_START_INDEX, path.Length - ASSET_PATH_START_INDEX - extensionLength);
#endif
        return null;
    }

    #region XML Parse
    public static void WriteToXmlFile<T>(string filePath, T objectToWrite, bool append = false) where T : new()
    {
        TextWriter writer = null;
        try
        {
            var serializer = new XmlSerializer(typeof(T));
            writer = new StreamWriter(filePath, append);
            serializer.Serialize(writer, objectToWrite);
        }
        finally
        {
            if (writer != null)
                writer.Close();
        }
    }

    public static T ReadFromXmlFile<T>(string filePath) where T : new()
    {
        TextReader reader = null;
        try
        {
            var serializer = new XmlSerializer(typeof(T));
            reader = new StreamReader(filePath);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.XmlResolver = null;
            return (T)serializer.Deserialize(XmlReader.Create(reader, settings));
        }
        finally
        {
            if (reader != null)
                reader.Close();
        }
    }

    private void writeToXML()
    {
        if (saveStateInPlayMode)
        {
            SlidesPacked wrapper = new SlidesPacked();
            wrapper.addXmlFriendlyData(storedData);
            WriteToXmlFile(Application.persistentDataPath + FILENAME, wrapper);
            Debug.LogError("Changes on tutorial are successfully saved!");
        }
    }
    #endregion

    [Serializable]
    public class CharacterDataHolderWrap : A_LandscapePortraitDataHolder<CharacterDataHolder>
    {
        [NonSerialized]
        public const string _sortingLayerNameLandscape = "WindowsUI";
        [NonSerialized]
        public const string _sortingLayerNamePortrait = "Background";

        public bool useOtherLayers;
        public string sortingLayerNameLandscape;
        public string sortingLayerNamePortrait;
    }

    [Serializable]
    public class TextBoxDataHolderWrap : A_LandscapePortraitDataHolder<RectTransformPropertiesHolder>, IConverableToXmlFriendlyData<TextBoxDataHolderXml>
    {
        public bool showButton;        
        public Sprite image;        

        public TextBoxDataHolderXml toXmlFriendly()
        {
            TextBoxDataHolderXml xmlData = new TextBoxDataHolderXml();
            xmlData.landscape = this.landscape;
            xmlData.portrait = this.portrait;
            xmlData.showButton = this.showButton;
            xmlData.imagePath = getResourcePath(this.image, ASSET_IMAGE_EXTENSION);
            return xmlData;
        }
    }

    [Serializable]
    public class TextBoxDataHolderXml : A_LandscapePortraitDataHolder<RectTransformPropertiesHolder>, IConverableToUsableData<TextBoxDataHolderWrap>
    {
        public bool showButton;
        public string imagePath;   

        public TextBoxDataHolderWrap toUsableData()
        {
            return new TextBoxDataHolderWrap()
            {
                landscape = this.landscape,
                portrait = this.portrait,
                showButton = this.showButton,
                image = Resources.Load<Sprite>(imagePath)
            };
        }
    }


    [Serializable]
    public class ArrowDataHolderWrap : A_LandscapePortraitDataHolder<RectTransformHolder>
    {
        public bool lockedToUI;        
    }

    [Serializable]
    public class ShadowDataHolderWrap : IConverableToXmlFriendlyData<ShadowDataHolderToXml>
    {
        public Vector2 position;
        public GameObject shadowPrefab;

        public void TryStore(Vector2 localPosition)
        {
            this.position = localPosition;
        }

        public void TryStore(Transform t)
        {
            if (t.hasChanged)
            {
                position = t.localPosition;
            }
        }

        public ShadowDataHolderToXml toXmlFriendly()
        {
            return new ShadowDataHolderToXml() { position = this.position, shadowPrefabPath = getResourcePath(this.shadowPrefab, ASSET_PREFAB_EXTENSION) };
        }
    }

    [Serializable]
    public class ShadowDataHolderToXml : IConverableToUsableData<ShadowDataHolderWrap>
    {
        public Vector2 position;
        public string shadowPrefabPath;

        public ShadowDataHolderWrap toUsableData()
        {
            return new ShadowDataHolderWrap()
            {
                position = this.position,
                shadowPrefab = Resources.Load<GameObject>(shadowPrefabPath)
            };
        }
    }

    [Serializable]
    public class SlideID
    {
        public int level;
        public int step;
    }

    [Serializable]
    public class Slide
    {
        public bool enableSkipOnTap;
        public bool isSelfeDestructive;
        public CharacterDataHolderWrap characterDataHolder;
        public TextBoxDataHolderWrap textBoxDataHolder;
        public ArrowDataHolderWrap arrowDataHolder;
        public ShadowDataHolderWrap shadowDataHolder;
    }    

    public class SlideToXml
    {
        public bool enableSkipOnTap;
        public bool isSelfeDestructive;
        public CharacterDataHolderWrap characterDataHolder;
        public TextBoxDataHolderXml textBoxDataHolder_XMLFriendly;
        public ArrowDataHolderWrap arrowDataHolder;
        public ShadowDataHolderToXml shadowDataHolder_XMLFriendly;
    }

    [Serializable]
    public class SlideWrap
    {
        public SlideID id;
        public Slide slide;

        public SlideWrap()
        {
            this.id = new SlideID();
            this.slide = new Slide();
            this.slide.arrowDataHolder = new ArrowDataHolderWrap();
            this.slide.arrowDataHolder.landscape = new RectTransformHolder();
            this.slide.arrowDataHolder.portrait = new RectTransformHolder();
            this.slide.characterDataHolder = new CharacterDataHolderWrap();
            this.slide.characterDataHolder.landscape = new CharacterDataHolder();
            this.slide.characterDataHolder.portrait = new CharacterDataHolder();
            this.slide.shadowDataHolder = new ShadowDataHolderWrap();
            this.slide.textBoxDataHolder = new TextBoxDataHolderWrap();
            this.slide.textBoxDataHolder.landscape = new RectTransformPropertiesHolder();
            this.slide.textBoxDataHolder.portrait = new RectTransformPropertiesHolder();
        }
    }

    [Serializable]
    public class SlideWrapToXml
    {
        public SlideID id;
        public SlideToXml slide;

        public SlideWrapToXml()
        {
            this.id = new SlideID();
            this.slide = new SlideToXml();
            this.slide.arrowDataHolder = new ArrowDataHolderWrap();
            this.slide.characterDataHolder = new CharacterDataHolderWrap();
            this.slide.shadowDataHolder_XMLFriendly = new ShadowDataHolderToXml();
            this.slide.textBoxDataHolder_XMLFriendly = new TextBoxDataHolderXml();
        }
    }

    [Serializable]
    public class SlidesPacked
    {
        public SlideWrapToXml[] data;

        public void addXmlFriendlyData(List<SlideWrap> dataIn)
        {
            this.data = new SlideWrapToXml[dataIn.Count];
            for (int i = 0; i < dataIn.Count; i++)
            {
                this.data[i] = new SlideWrapToXml();
                this.data[i].id = dataIn[i].id;
                this.data[i].slide.enableSkipOnTap = dataIn[i].slide.enableSkipOnTap;
                this.data[i].slide.isSelfeDestructive = dataIn[i].slide.isSelfeDestructive;
                this.data[i].slide.arrowDataHolder = dataIn[i].slide.arrowDataHolder;
                this.data[i].slide.characterDataHolder = dataIn[i].slide.characterDataHolder;
                this.data[i].slide.shadowDataHolder_XMLFriendly = dataIn[i].slide.shadowDataHolder.toXmlFriendly();
                this.data[i].slide.textBoxDataHolder_XMLFriendly = dataIn[i].slide.textBoxDataHolder.toXmlFriendly();
            }
        }

        public List<SlideWrap> getUsableData()
        {
            List<SlideWrap> result = new List<SlideWrap>();
            for (int i = 0; i < this.data.Length; i++)
            {
                SlideWrap helper = new SlideWrap();
                helper.id = data[i].id;
                helper.slide.enableSkipOnTap = data[i].slide.enableSkipOnTap;
                helper.slide.isSelfeDestructive = data[i].slide.isSelfeDestructive;
                helper.slide.arrowDataHolder = data[i].slide.arrowDataHolder;
                helper.slide.characterDataHolder = data[i].slide.characterDataHolder;
                helper.slide.shadowDataHolder = data[i].slide.shadowDataHolder_XMLFriendly.toUsableData();
                helper.slide.textBoxDataHolder = data[i].slide.textBoxDataHolder_XMLFriendly.toUsableData();
                result.Add(helper);                
            }
            return result;
        }
    }    

    public interface IConverableToUsableData<T>
    {
        T toUsableData();
    }

    public interface IConverableToXmlFriendlyData<T>
    {
        T toXmlFriendly();
    }
}
