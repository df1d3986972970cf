// Stand-in for the Unity engine (UnityEngine). The engine is not rebuilt here: this plain stand-in
// runs the game's scripts in a console. Scenes are not written, so GameObject.Find builds the scene
// as the scripts ask for it; Host runs the frames and the level table that the start registers.
// No renderer, sound or device: what they would show is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		private string mName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		public static void Destroy(Object obj) { Host.Destroy(obj, 0f); }

		public static void Destroy(Object obj, float seconds) { Host.Destroy(obj, seconds); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = Host.Clone(source, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			return original is Component ? (Object)copy.components[source.components.IndexOf((Component)original)] : copy;
		}

		internal Object Copy() { return (Object)MemberwiseClone(); }

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>
		/// Only the flag changes here. Unlike Unity, no OnEnable or OnDisable is sent to the
		/// object's behaviours.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component AddComponent(Type type) { return Host.Added(Attach((Component)Activator.CreateInstance(type))); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public bool TryGetComponent<T>(out T component) where T : Component
		{
			component = (T)components.FirstOrDefault(c => c is T);
			return component != null;
		}

		/// <summary>The component that is there; one is added when there is none, as the scene would hold it.</summary>
		public Component GetComponent(Type type)
		{
			// Unity's GetComponent gives null when the object has no such component. This stub
			// instead adds one, with Awake and a queued Start for behaviours, so the result is
			// never null.
			return components.FirstOrDefault(c => type.IsInstanceOfType(c)) ?? AddComponent(type);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c)).ToArray(); }

		public Component GetComponent(string type) { return GetComponent(Host.TypeNamed(type)); }

		/// <summary>Finds the object that a name or an a/b/c path names, anywhere in the scene, and
		/// creates what is missing. A missing child takes in a root object of its name, which a bare
		/// name placed at the root before its parent was known.</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			// Unity's GameObject.Find gives null when nothing matches and skips inactive objects.
			// This stub also searches inactive objects and creates whatever is missing.
			GameObject found = Host.All().FirstOrDefault(go => Named(go.transform, parts));
			if (found != null) {
				return found;
			}
			string leaf = parts[parts.Length - 1];
			if (parts.Length == 1) {
				return new GameObject(leaf);
			}
			GameObject parent = Find(string.Join("/", parts, 0, parts.Length - 1));
			GameObject child = Host.roots.FirstOrDefault(go => go.name == leaf && !go.destroyed && !Host.Tree(go).Contains(parent)) ?? new GameObject(leaf);
			child.transform.parent = parent.transform;
			return child;
		}

		private static bool Named(Transform t, string[] parts)
		{
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent) {
				if (t == null || t.gameObject.name != parts[i]) {
					return false;
				}
			}
			return true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null); }

		/// <summary>Calls the method on every MonoBehaviour of this object and its children.</summary>
		public void BroadcastMessage(string methodName, object parameter)
		{
			bool received = false;
			foreach (GameObject go in Host.Tree(gameObject).ToList()) {
				foreach (Component c in go.components.OfType<MonoBehaviour>().ToList()) {
					MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					if (method != null) {
						received = true;
						object routine = Host.Call(c, method, method.GetParameters().Length == 0 ? null : new object[] { parameter });
						if (routine is IEnumerator) {
							Host.StartCoroutine((MonoBehaviour)c, (IEnumerator)routine);
						}
					}
				}
			}
			if (!received) {
				Debug.Log("BroadcastMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Behaviour : Component
	{
		private bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			// Unlike Unity, disabling sends no OnDisable. Enabling calls the virtual OnEnabled
			// rather than sending an OnEnable message.
			set {
				bool enabling = value && !mEnabled;
				mEnabled = value;
				if (enabling) {
					OnEnabled();
				}
			}
		}

		protected virtual void OnEnabled() { }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	}

	public class Transform : Component
	{
		private Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return mParent; }
			set {
				if (mParent != null) {
					mParent.children.Remove(this);
				}
				else {
					Host.roots.Remove(gameObject);
				}
				mParent = value;
				if (value != null) {
					value.children.Add(this);
				}
				else {
					Host.roots.Add(gameObject);
				}
			}
		}

		public Vector3 position
		{
			// Parent positions are only added together. Unlike Unity, a parent's rotation and
			// scale do not change the world position.
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		/// <summary>The child at a path below this one; what is missing is created.</summary>
		public Transform FindChild(string path)
		{
			Transform t = this;
			// Unity's FindChild gives null for a missing child, whereas this stub creates one.
			foreach (string part in path.Split('/')) {
				Transform next = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (next == null) {
					next = new GameObject(part).transform;
					next.parent = t;
				}
				t = next;
			}
			return t;
		}

		public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
	}

	public class Collider : Component { }

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		/// <summary>
		/// withChildren is ignored and no child system plays. Unity plays the children as well when
		/// it is true.
		/// </summary>
		public void Play(bool withChildren) { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waiting;
		internal double resumeAt;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's part: the level table, the objects of the level and the frames that run them.</summary>
	public static class Host
	{
		private static readonly Dictionary<string, Type[]> levels = new Dictionary<string, Type[]>();
		internal static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		private static readonly List<KeyValuePair<double, Object>> destroying = new List<KeyValuePair<double, Object>>();
		private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		internal static string nextLevel;
		private static bool levelStarted;
		internal static double time;
		internal static float deltaTime;

		public static void Register(string level, params Type[] scripts) { levels[level] = scripts; }

		/// <summary>True once the loaded level's scripts have had their Start and no other level is asked for.</summary>
		public static bool Started { get { return levelStarted && nextLevel == null; } }

		/// <summary>One frame: Start for new components, Update for enabled ones on active objects,
		/// then the coroutines that ran before this frame and are ready, then what the frame destroyed and the level it loads.</summary>
		public static void Frame()
		{
			double now = clock.Elapsed.TotalSeconds;
			deltaTime = (float)(now - time);
			time = now;
			List<Coroutine> running = coroutines.ToList();
			List<Action> answers = nextFrame.ToList();
			nextFrame.Clear();
			answers.ForEach(answer => answer());
			List<MonoBehaviour> asleep = new List<MonoBehaviour>();
			while (starting.Count > 0) {
				List<MonoBehaviour> batch = starting.ToList();
				starting.Clear();
				foreach (MonoBehaviour behaviour in batch.Where(b => !b.gameObject.destroyed)) {
					if (!behaviour.gameObject.activeInHierarchy) {
						asleep.Add(behaviour);
						continue;
					}
					object routine = Call(behaviour, "Start");
					if (routine is IEnumerator) {
						StartCoroutine(behaviour, (IEnumerator)routine);
					}
				}
			}
			starting.AddRange(asleep);
			levelStarted = true;
			foreach (Behaviour behaviour in All().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<MonoBehaviour>().ToList()) {
				if (behaviour.enabled && !behaviour.destroyed) {
					Call(behaviour, "Update");
				}
			}
			foreach (Coroutine co in running) {
				if (co.owner.destroyed || co.owner.gameObject.destroyed) {
					co.done = true;
				}
				else if (Ready(co)) {
					Step(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
			foreach (KeyValuePair<double, Object> due in destroying.Where(d => d.Key <= time).ToList()) {
				destroying.Remove(due);
				Remove(due.Value);
			}
			if (nextLevel != null) {
				Build();
			}
		}

		private static void Build()
		{
			string level = nextLevel;
			nextLevel = null;
			if (!levels.ContainsKey(level)) {
				Debug.Log("Level '" + level + "' couldn't be loaded because it is not in the level table");
				return;
			}
			foreach (GameObject go in roots.ToList()) {
				Remove(go);
			}
			coroutines.Clear();
			starting.Clear();
			destroying.Clear();
			Application.loadedLevelName = level;
			levelStarted = false;
			Debug.Log("Loading level " + level);
			GameObject scene = new GameObject(level);
			foreach (Type script in levels[level]) {
				scene.AddComponent(script);
			}
		}

		internal static IEnumerable<GameObject> All() { return roots.ToList().SelectMany(Tree); }

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
		}

		internal static Type TypeNamed(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
		}

		internal static Component Added(Component component)
		{
			if (component is MonoBehaviour) {
				Call(component, "Awake");
				starting.Add((MonoBehaviour)component);
			}
			return component;
		}

		internal static object Call(Component target, string method)
		{
			MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
			return info == null ? null : Call(target, info, null);
		}

		internal static object Call(Component target, MethodInfo method, object[] args)
		{
			try {
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e) {
				Debug.Log("Exception in " + target.GetType().Name + "." + method.Name + ": " + e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (owner.destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy) {
				Debug.Log("Coroutine couldn't be started because the game object is inactive or gone!");
				co.done = true;
				return co;
			}
			Step(co);
			if (!co.done) {
				coroutines.Add(co);
			}
			return co;
		}

		private static void Step(Coroutine co)
		{
			try {
				co.done = !co.routine.MoveNext();
				co.waiting = co.done ? null : co.routine.Current;
				if (co.waiting is WaitForSeconds) {
					co.resumeAt = time + ((WaitForSeconds)co.waiting).seconds;
				}
			}
			catch (Exception e) {
				Debug.Log("Exception in a coroutine of " + co.owner.GetType().Name + ": " + e);
				co.done = true;
			}
		}

		private static bool Ready(Coroutine co)
		{
			if (co.waiting is WaitForSeconds) {
				return time >= co.resumeAt;
			}
			if (co.waiting is WWW) {
				return ((WWW)co.waiting).isDone;
			}
			return !(co.waiting is Coroutine) || ((Coroutine)co.waiting).done;
		}

		internal static void Destroy(Object obj, float seconds) { destroying.Add(new KeyValuePair<double, Object>(time + seconds, obj)); }

		private static void Remove(Object obj)
		{
			Component component = obj as Component;
			if (component != null) {
				component.destroyed = true;
				Call(component, "OnDestroy");
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				obj.destroyed = true;
				return;
			}
			foreach (GameObject part in Tree(go).ToList()) {
				part.destroyed = true;
				part.components.ForEach(c => { c.destroyed = true; Call(c, "OnDestroy"); });
			}
			if (go.transform.parent != null) {
				go.transform.parent.children.Remove(go.transform);
			}
			roots.Remove(go);
		}

		/// <summary>A copy of an object with its components and children; copied behaviours wake as new ones.</summary>
		internal static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name);
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localRotation = source.transform.localRotation;
			copy.SetActive(source.activeSelf);
			foreach (Component component in source.components.Skip(1)) {
				Added(copy.Attach((Component)component.Copy()));
			}
			foreach (Transform child in source.transform.children.ToList()) {
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;
		public static bool isWebPlayer { get { return false; } }
		/// <summary>
		/// These are fixed values: never a web player, and always reachable over a local network
		/// whatever the machine's connection. Unity reports the real platform and network.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>At the end of the frame every object goes and the level is built again.</summary>
		public static void LoadLevel(string name) { Host.nextLevel = name; }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Console stand-in"; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.deltaTime; } }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
	}

	/// <summary>Kept in a JSON file between runs, as on a device.</summary>
	public static class PlayerPrefs
	{
		public static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		private static Dictionary<string, JsonElement> values;

		private static Dictionary<string, JsonElement> Values
		{
			get {
				if (values == null) {
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		private static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			// Every set rewrites the whole file at once, while Unity writes prefs to disk on Save
			// or on quitting.
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		private static bool Has(string key, JsonValueKind kind) { return Values.ContainsKey(key) && values[key].ValueKind == kind; }

		public static void DeleteAll()
		{
			values = new Dictionary<string, JsonElement>();
			File.Delete(file);
		}

		public static string GetString(string key) { return Has(key, JsonValueKind.String) ? values[key].GetString() : string.Empty; }

		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key) { return Has(key, JsonValueKind.Number) && values[key].TryGetInt32(out int i) ? i : 0; }

		public static void SetInt(string key, int value) { Set(key, value); }

		public static float GetFloat(string key) { return Has(key, JsonValueKind.Number) ? values[key].GetSingle() : 0f; }

		public static void SetFloat(string key, float value) { Set(key, value); }
	}

	/// <summary>A real HTTP GET. WWW_HOST_MAP ("host=address,...") sends a mapped host's requests to
	/// an address on this machine over plain HTTP, with the same path and query.</summary>
	public class WWW
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		private readonly System.Threading.Tasks.Task fetch;
		private readonly string url;
		private byte[] bytes = new byte[0];
		private string mError;

		public WWW(string url)
		{
			this.url = url;
			fetch = Fetch(url);
		}

		public bool isDone { get { return fetch.IsCompleted; } }
		public string error { get { return mError; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return mError == null ? new Texture2D { name = url, bytes = bytes } : null; } }

		/// <summary>
		/// threeD is ignored and the clip only carries the name and raw bytes. In Unity, the flag
		/// makes the clip 3D.
		/// </summary>
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip { name = url, bytes = bytes }; }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

		private static string Mapped(string url)
		{
			Uri uri = new Uri(url);
			foreach (string pair in (Environment.GetEnvironmentVariable("WWW_HOST_MAP") ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries)) {
				string[] hostAddress = pair.Split('=');
				if (hostAddress[0].Trim() == uri.Host) {
					return "http://" + hostAddress[1].Trim() + uri.PathAndQuery;
				}
			}
			return url;
		}

		private async System.Threading.Tasks.Task Fetch(string address)
		{
			try {
				HttpResponseMessage response = await client.GetAsync(Mapped(address));
				bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) {
					mError = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) {
				mError = e.Message;
			}
		}
	}

	/// <summary>Loads from the Resources folder shipped beside the game; null when absent.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) {
				return null;
			}
			byte[] bytes = File.ReadAllBytes(file);
			return typeof(AudioClip).IsAssignableFrom(type) ? (Object)new AudioClip { name = path, bytes = bytes } : new Texture2D { name = path, bytes = bytes };
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	}

	public class Texture : Object
	{
		public byte[] bytes;
	}

	public class Texture2D : Texture { }

	public class AudioClip : Object
	{
		public byte[] bytes;
	}

	public class Shader : Object
	{
		/// <summary>No renderer here: every name finds a stand-in shader that draws nothing.</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		/// <summary>
		/// The shader is ignored and the material only stores textures by property name. In Unity,
		/// the material draws with its shader.
		/// </summary>
		public Material(Shader shader) { }

		public Texture mainTexture { get { return textures.GetValueOrDefault("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetTexture(string property, Texture texture) { textures[property] = texture; }

		public override string ToString() { return "Material(" + string.Join(", ", textures.Select(t => t.Key + "=" + t.Value)) + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		/// <summary>Normalized linear blend of two rotations.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static Color Lerp(Color x, Color y, float t) { return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
	}
}
