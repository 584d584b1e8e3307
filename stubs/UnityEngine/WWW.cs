// Stand-in for Unity's WWW, Texture2D and AssetBundle: file:// urls are read at once, textures
// only know their size, and nothing is rendered.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        public WWW(string url)
        {
            this.url = url;
            try
            {
                bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring("file://".Length) : url);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }

        public bool isDone
        {
            // Fixed at true, unlike Unity's WWW, where isDone stays false until the transfer ends.
            get { return true; }
        }

        public Texture2D texture
        {
            get { return bytes == null ? null : Texture2D.FromPng(bytes); }
        }

        public AssetBundle assetBundle
        {
            get { return bytes == null ? null : new AssetBundle(bytes); }
        }
    }

    public class Texture2D
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>
        /// The size is read from the PNG header's big-endian width and height.
        /// </summary>
        internal static Texture2D FromPng(byte[] png)
        {
            if (png.Length < 24) return new Texture2D(0, 0);
            return new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
        }

        private static int BigEndian(byte[] data, int offset)
        {
            return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
        }
    }

    public class AssetBundle
    {
        internal readonly byte[] Bytes;

        internal AssetBundle(byte[] bytes)
        {
            Bytes = bytes;
        }
    }
}
