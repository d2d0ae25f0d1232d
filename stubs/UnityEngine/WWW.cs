// Stand-in for the Unity engine (UnityEngine): WWW, a load of a local file URL, done one frame later. Not Unity's code; written from the game's calls.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly int readyFrame;
        readonly byte[] data;
        readonly string m_error;

        public WWW(string url)
        {
            readyFrame = EngineHost.frame + 1;
            string path = url;
            foreach (string prefix in new[] { "jar:", "file://" })
            {
                if (path.StartsWith(prefix))
                {
                    path = path.Substring(prefix.Length);
                }
            }
            int bang = path.IndexOf("!/");
            if (bang >= 0)
            {
                path = path.Substring(bang + 2);
            }
            // The file is read at once in the constructor, with isDone held back one frame, unlike
            // Unity's WWW, which fetches in the background and is done when that finishes.
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
        }

        public bool isDone => EngineHost.frame >= readyFrame;

        public override bool keepWaiting => !isDone;

        public string error => m_error;

        public byte[] bytes => data ?? new byte[0];

        public string text => data == null ? "" : Encoding.UTF8.GetString(data);

        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8);
                t.LoadImage(data);
                return t;
            }
        }

        public Texture2D textureNonReadable => texture;

        public void Dispose()
        {
        }
    }
}
