// Stand-in for the Unity engine (UnityEngine): textures (real PNG encode and decode), WWW (real
// file:// and http:// reads, done from the next frame on), sprites, UI images, and the Android Java
// bridge as a device stand-in that records the Java calls made.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		internal byte[] pixels;
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// The stand-in screen is blank: reading it gives black pixels.
		public void ReadPixels(Rect source, int destX, int destY) => Array.Clear(pixels);
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}

	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		public byte[] bytes;
		public string error;
		readonly long started = Host.frame;
		// As in the engine, a load is done on a later frame at the earliest.
		public bool isDone => Host.frame > started;

		public WWW(string url)
		{
			try
			{
				bytes = url.StartsWith("file://") ? File.ReadAllBytes(url.Substring(7)) : http.GetByteArrayAsync(url).Result;
			}
			catch (Exception e) { error = e.GetBaseException().Message; }
		}

		public Texture2D texture
		{
			get
			{
				// A load not done yet gives the engine's small dummy image.
				if (!isDone) return new Texture2D(8, 8, TextureFormat.RGB24, false);
				var image = ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlue);
				return new Texture2D(image.Width, image.Height, TextureFormat.RGB24, false) { pixels = image.Data };
			}
		}

		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	public enum SpriteMeshType { FullRect }

	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border) =>
			new Sprite { texture = texture };
	}

	public class AndroidJavaObject
	{
		public static readonly List<string> calls = new List<string>();
		readonly string className;
		readonly List<string> made = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return (T)(object)this; }

		public void Call(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args) + ")";
			made.Add(call);
			calls.Add(className + "." + call);
			if (methodName == "startActivity") Debug.Log("startActivity: " + string.Join("; ", ((AndroidJavaObject)args[0]).made));
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
			return (T)(object)new AndroidJavaObject(className, args) { made = { string.Join(", ", args) } };
		}

		public T GetStatic<T>(string fieldName) => typeof(T) == typeof(string) ? (T)(object)fieldName : (T)(object)new AndroidJavaObject(fieldName);

		public override string ToString() => className + "(" + string.Join(", ", made) + ")";
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
	}
}
