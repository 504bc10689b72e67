// Stand-in for the Unity engine: time, input, random numbers, saved preferences, device values,
// downloads and the plain components (physics, rendering, audio, particles) that keep state only.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime, smoothDeltaTime, time, fixedDeltaTime = 0.02f;
	}

	public static class Input {
		internal static bool tapped;
		/// <summary>
		/// Here the result stays true on every call for as long as tapped is set, and only for
		/// button 0. Unity's version is true only in the frame the button went down.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		// Reversed bounds are swapped.
		public static int Range(int min, int max) { return min == max ? min : rng.Next(Math.Min(min, max), Math.Max(min, max)); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Resources {
		/// <summary>
		/// Empty here; Unity starts unloading unreferenced assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		static string dataPath = Path.Combine(Environment.CurrentDirectory, "save");
		public static string persistentDataPath {
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			// Unity's property is read-only. The setter here also drops the cached prefs, so the
			// next PlayerPrefs read loads prefs.json from the new folder.
			set { dataPath = value; PlayerPrefs.store = null; }
		}
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate;
	}

	public static class Screen {
		public static int width = 1080, height = 1920;
	}

	public static class SystemInfo {
		public static int processorCount = Environment.ProcessorCount;
		public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
	}

	public static class QualitySettings {
		public static string[] names = new string[0];
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	/// <summary>Saved values, kept as JSON in prefs.json under Application.persistentDataPath.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, string> store;
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }
		static Dictionary<string, string> Store {
			get {
				if (store == null)
					store = File.Exists(File_) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(File_)) : new Dictionary<string, string>();
				return store;
			}
		}
		static void Put(string key, string value) {
			Store[key] = value;
			// The whole store is written to disk on every set. Unity keeps changes in memory until
			// PlayerPrefs.Save or quit.
			File.WriteAllText(File_, JsonSerializer.Serialize(store));
		}
		public static int GetInt(string key, int defaultValue = 0) {
			string v;
			int i;
			return Store.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Put(key, value.ToString()); }
		public static string GetString(string key, string defaultValue = "") { string v; return Store.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Put(key, value); }
	}

	/// <summary>A download: http(s) through HttpClient, file:// from disk. On failure bytes is empty.</summary>
	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> task;
		public WWW(string url) {
			Uri uri = new Uri(url);
			task = uri.IsFile ? File.ReadAllBytesAsync(uri.LocalPath) : client.GetByteArrayAsync(uri);
		}
		public bool isDone { get { return task.IsCompleted; } }
		public byte[] bytes { get { ((Task)task).ContinueWith(t => { }).Wait(10000); return task.IsCompletedSuccessfully ? task.Result : new byte[0]; } }
	}

	public class Collision {
		public GameObject gameObject;
		public Collider collider;
	}

	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionZ = 8, FreezeRotation = 112
	}

	public class Rigidbody : Component {
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 force;
		public void AddForce(Vector3 f) { force += f; }
	}

	/// <summary>A unit cube through the object's transform.</summary>
	public class Collider : Component {
		public bool enabled = true, isTrigger;
		public Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class Shader : Object {
		public Shader(string name) { this.name = name; }
	}

	public class Material : Object {
		public Color color = Color.white;
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader.name; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}
	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
	}

	public class ParticleSystem : Component {
		public int emitted;
		public void Emit(int count) { emitted += count; }
		/// <summary>
		/// Empty here; Unity starts the system emitting.
		/// </summary>
		public void Play(bool withChildren) { }
	}

	/// <summary>An orthographic camera looking along its own z.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / HalfWidth + 1) * Screen.width / 2, (l.y / orthographicSize + 1) * Screen.height / 2, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 l = new Vector3((p.x * 2 / Screen.width - 1) * HalfWidth, (p.y * 2 / Screen.height - 1) * orthographicSize, p.z);
			return transform.position + transform.rotation * l;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip, lastPlayed;
		public float pitch = 1;
		public bool mute, isPlaying;
		public void Play() { isPlaying = true; lastPlayed = clip; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { lastPlayed = c; }
	}

	public enum TextureFormat { RGB24 }

	public class Texture : Object {
		public int width, height;
	}

	/// <summary>A blank frame of the texture's size (the renderer is a stand-in), encoded as a real PNG.</summary>
	public class Texture2D : Texture {
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		/// <summary>
		/// Empty here, so the texture keeps no pixels; Unity copies the screen area into the
		/// texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG() {
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			MemoryStream head = new MemoryStream();
			BigEndian(head, width); BigEndian(head, height);
			head.Write(new byte[] { 8, 2, 0, 0, 0 });
			Chunk(png, "IHDR", head.ToArray());
			MemoryStream data = new MemoryStream();
			using (ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest, true)) {
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row);
			}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void BigEndian(Stream s, int v) { s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }); }
		static void Chunk(Stream s, string type, byte[] body) {
			byte[] all = new byte[4 + body.Length];
			System.Text.Encoding.ASCII.GetBytes(type).CopyTo(all, 0);
			body.CopyTo(all, 4);
			BigEndian(s, body.Length);
			s.Write(all);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in all) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(s, (int)~crc);
		}
	}

	/// <summary>A device stand-in: no Java here, so every call returns the type's default.</summary>
	public class AndroidJavaObject {
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
	}
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
