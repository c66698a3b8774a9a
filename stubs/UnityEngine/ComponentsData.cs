// Stand-in for the Unity engine: TextAsset and WWW (no network here).
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
        public byte[] bytes;

        public TextAsset(string text)
        {
            this.text = text;
            bytes = Encoding.UTF8.GetBytes(text);
        }

        public override string ToString() => text;
    }

    // There is no network here: a request ends at once with an error.
    public class WWW : IDisposable
    {
        public string url { get; }
        public bool isDone => true;
        public string error { get; }
        public string text => "";
        public byte[] bytes => new byte[0];
        public Texture2D texture => new Texture2D(8, 8);

        public WWW(string url)
        {
            this.url = url;
            error = "Cannot connect to destination host";
        }

        public void Dispose() { }
    }
}
