// Stand-in for Unity's runtime services: Debug, Application, PlayerPrefs, Screen, Camera, Input, rendering and audio components, AssetBundle/WWW table bundles, SceneManager.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string dataPath;
		/// <summary>A folder beside the program (tests may point it elsewhere).</summary>
		public static string persistentDataPath
		{
			get
			{
				// Unity's persistentDataPath is read-only. This one can be set, and its getter
				// creates the folder.
				if (dataPath == null) dataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values stay in memory only and only ints are kept, unlike Unity's PlayerPrefs, which
		/// writes them to disk.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main
		{
			get
			{
				// The first live root object with a Camera counts, unlike Unity, which takes an
				// enabled camera tagged MainCamera.
				foreach (GameObject go in Player.roots)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && go.live) return c;
				}
				return null;
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize * 2f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	/// <summary>Mouse button 0 and the pointer, fed by the console (or a test) between frames.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held;
		static int downFrame = -1;
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && downFrame == Time.frameCount; }
		public static void press(float x, float y) { mousePosition = new Vector3(x, y, 0); held = true; downFrame = Time.frameCount + 1; }
		public static void move(float x, float y) { mousePosition = new Vector3(x, y, 0); }
		public static void release() { held = false; }
		internal static void reset() { held = false; downFrame = -1; mousePosition = Vector3.zero; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source) { shader = source.shader; mainTextureOffset = source.mainTextureOffset; name = source.name; }
	}

	public class Sprite : Object { }

	public class Renderer : Component
	{
		public Material material;
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component { public string text = ""; }

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		double startedAt = double.MinValue;
		public void Play() { startedAt = Time.now; }
		public void Stop() { startedAt = double.MinValue; }
		public bool IsAlive(bool withChildren = true) { return gameObject.live && Time.now - startedAt < duration; }
	}

	public class AudioSource : Component
	{
		float _pitch = 1f;
		public float pitch { get { return _pitch; } set { _pitch = value; Debug.Log("AudioSource '" + name + "' pitch " + value.ToString("0.00")); } }
		public float length = 1f;
		public bool loop;
		double startedAt = double.MinValue;
		public void Play() { startedAt = Time.now; Debug.Log("AudioSource '" + name + "' plays"); }
		public void Stop() { startedAt = double.MinValue; Debug.Log("AudioSource '" + name + "' stopped"); }
		public bool isPlaying { get { return gameObject.live && (loop ? startedAt != double.MinValue : Time.now - startedAt < length / pitch); } }
	}

	/// <summary>A table bundle: the source table's first line names the ScriptableObject type, then one tab-split row a line.</summary>
	public class AssetBundle : Object
	{
		internal string[] lines;
		public Object mainAsset
		{
			get
			{
				Type type = typeof(Player).Assembly.GetType(lines[0].Trim());
				ScriptableObject asset = ScriptableObject.CreateInstance(type);
				DataTable table = new DataTable();
				for (int i = 1; i < lines.Length; i++)
				{
					if (lines[i].Trim().Length == 0) continue;
					string[] cells = lines[i].TrimEnd('\r').Split('\t');
					while (table.Columns.Count < cells.Length) table.Columns.Add();
					table.Rows.Add(cells);
				}
				type.GetMethod("ReadData").Invoke(asset, new object[] { table });
				return asset;
			}
		}
	}

	public class WWW : YieldInstruction
	{
		public string error;
		public AssetBundle assetBundle;
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path)) assetBundle = new AssetBundle { name = Path.GetFileName(path), lines = File.ReadAllLines(path) };
			else error = "not found: " + url;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }

	public static class SceneManager
	{
		public static void LoadScene(string name) { Player.pendingScene = name; }
		public static Scene GetActiveScene() { return new Scene { name = Player.activeScene }; }
	}
}

namespace UnityEngine
{
	/// <summary>Registered prefabs by path (built once, inactive); a blank Sprite for art; null for anything else.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, System.Type type)
		{
			// Any path asked for as a Sprite gives a new blank Sprite, unlike Unity, which gives
			// null when nothing is at that path.
			if (type == typeof(Sprite)) return new Sprite { name = path };
			GameObject go = Player.prefab(path);
			if (go == null) return null;
			return type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : go.GetComponent(type);
		}
	}
}
