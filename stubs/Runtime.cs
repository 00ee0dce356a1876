// Stand-in for Unity's runtime services: scenes, Resources, PlayerPrefs, Application, Screen, Debug, WWW, textures, JSON, device calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static readonly Dictionary<int, (string name, Action build)> g_scenes = new Dictionary<int, (string, Action)>();
		static readonly List<AsyncOperation> g_loads = new List<AsyncOperation>();
		static Scene g_active;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return g_active; }

		/// <summary>Destroys what DontDestroyOnLoad did not keep, builds the scene, then raises sceneLoaded.</summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			// Here the old objects go and the new scene is built within this call; Unity's
			// LoadScene completes the load in the next frame.
			foreach (GameObject go in Engine.g_objects.ToArray())
				if (go.transform.parent is null && !go.m_b_keep) Engine.destroy_now(go);
			(string name, Action build) = g_scenes[sceneBuildIndex];
			g_active = new Scene { name = name };
			Debug.Log("Scene loaded: " + name);
			Engine.building(build);
			sceneLoaded?.Invoke(g_active, LoadSceneMode.Single);
		}

		/// <summary>The load's progress rises over some frames to 0.9; the frame after, the scene switches.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			foreach (KeyValuePair<int, (string name, Action build)> s in g_scenes)
				if (s.Value.name == sceneName)
				{
					AsyncOperation op = new AsyncOperation { m_i_scene = s.Key };
					g_loads.Add(op);
					return op;
				}
			Debug.LogError("Scene '" + sceneName + "' is not in the build settings");
			return null;
		}

		internal static void step_loads()
		{
			foreach (AsyncOperation op in g_loads.ToArray())
			{
				if (op.progress < 0.9f)
				{
					op.progress = Math.Min(0.9f, op.progress + 0.3f);
					continue;
				}
				g_loads.Remove(op);
				LoadScene(op.m_i_scene);
				op.progress = 1f;
				op.isDone = true;
			}
		}

		internal static void reset()
		{
			g_loads.Clear();
			sceneLoaded = null;
		}
	}
}

namespace UnityEngine
{
	public class AsyncOperation
	{
		internal int m_i_scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static int targetFrameRate;

		/// <summary>The setting PERSISTENT_DATA_PATH points it elsewhere (tests use a temporary folder).</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>The device's store is not here: the address is printed.</summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static AsyncOperation LoadLevelAsync(string name) { return SceneManager.LoadSceneAsync(name); }
	}

	public static class Screen
	{
		/// <summary>A phone held upright.</summary>
		public static int width { get { return 720; } }
		/// <summary>
		/// Fixed at 720 by 1280 in this stub; Unity gives the real screen's size in pixels.
		/// </summary>
		public static int height { get { return 1280; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> read()
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) d[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			return d;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return read().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
		}

		/// <summary>
		/// Each SetInt rewrites the file at once here; Unity keeps changes in memory until
		/// PlayerPrefs.Save or the application quits.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> d = read();
			d[key] = value.ToString();
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in d) lines.Add(p.Key + "=" + p.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Reads the Resources folder beside the program: name.txt is a TextAsset, name.prefab a prefab (a component class name a line).</summary>
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> g_prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt")) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			if (!File.Exists(file + ".prefab")) return null;
			if (!g_prefabs.TryGetValue(path, out GameObject go))
			{
				go = Engine.MakePrefab(new GameObject(Path.GetFileName(path)));
				foreach (string line in File.ReadAllLines(file + ".prefab"))
					if (line.Trim().Length > 0) go.AddComponent(type(line.Trim()));
				g_prefabs[path] = go;
			}
			return go;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return o is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : o;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		static Type type(string name)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (a.GetType(name) is Type t) return t;
			throw new TypeLoadException(name);
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		byte[] m_png;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Takes PNG bytes; the size comes from the PNG header.</summary>
		public bool LoadImage(byte[] data)
		{
			// Only PNG is accepted here and no pixels are decoded; Unity's LoadImage also takes
			// JPG data.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			m_png = data;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}

		/// <summary>
		/// Gives back the bytes last loaded, or null if none were; Unity encodes the texture's
		/// current pixels.
		/// </summary>
		public byte[] EncodeToPNG() { return m_png; }
	}

	/// <summary>A real HTTP GET; it honours the standard proxy setting (http_proxy, no_proxy).</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient g_client = new HttpClient();
		readonly Task m_task;
		byte[] m_bytes;
		string m_error;

		public WWW(string url)
		{
			m_task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = await g_client.GetAsync(url);
					m_bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { m_error = e.Message; }
			});
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		internal void wait() { m_task.Wait(TimeSpan.FromSeconds(30)); }
		/// <summary>
		/// Reading error, text or texture here blocks until the request ends or 30 seconds pass;
		/// Unity's WWW does not block, and results are read once isDone is true.
		/// </summary>
		public string error { get { wait(); return m_error; } }
		public string text { get { wait(); return m_bytes == null ? "" : Encoding.UTF8.GetString(m_bytes); } }
		public void Dispose() { m_bytes = null; }

		public Texture2D texture
		{
			get
			{
				wait();
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(m_bytes);
				return t;
			}
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions g_options = new JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// With IncludeFields, public properties are filled as well as public fields, and private
		/// [SerializeField] fields are not; Unity's JsonUtility fills serializable fields only.
		/// </summary>
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, g_options); }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Canvas : Behaviour { }
	public class Collider : Component { }

	/// <summary>Device stand-in: prints what would sound.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip c)
		{
			Console.WriteLine("Sound: " + c.name);
		}
	}

	/// <summary>Device stand-in: prints what would vibrate.</summary>
	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("Vibrate"); }
	}

	/// <summary>There is no Java VM here: every call throws.</summary>
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args) { throw new NotSupportedException(methodName); }
		public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException(methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException(methodName); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
}
