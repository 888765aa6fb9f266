// Stand-in for the Unity player loop: lifecycle messages, the fixed 1/30 s frame, coroutines, Instantiate, Destroy, scene loading and prefab registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>
		/// Every frame moves the clock by this fixed step, unlike Unity, where the time of a frame
		/// varies.
		/// </summary>
		public const float step = 1f / 30f;
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<MonoBehaviour> live = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> starts = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Component> bodies = new List<Component>();
		internal static string activeScene = "", pendingScene;
		/// <summary>Scene builders by name (filled by the stand-in scenes in stubs/Scenes).</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>Prefab builders by Resources path.</summary>
		public static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		public static Action onFrame;
		public static int errors;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Wipes the world: every object, prefab, coroutine, PlayerPrefs key and the clock.</summary>
		public static void Reset()
		{
			roots.Clear(); live.Clear(); starts.Clear(); coroutines.Clear(); destroyQueue.Clear(); bodies.Clear();
			prefabs.Clear(); activeScene = ""; pendingScene = null; errors = 0;
			// Random is reseeded to a fixed value here, so runs repeat, unlike Unity, which seeds
			// it differently on each launch.
			Time.now = 0; Time.timeScale = 1; Time.frameCount = 0; Random.rng = new System.Random(1);
			PlayerPrefs.DeleteAll(); Input.reset(); Physics2D.contacts.Clear(); Animator.all.Clear(); unsent.Clear();
			foreach (Action a in resetHooks) a();
		}
		public static List<Action> resetHooks = new List<Action>();

		public static void LoadScene(string name)
		{
			foreach (GameObject go in roots.ToArray()) if (!go.dontDestroy) destroyNow(go);
			activeScene = name;
			scenes[name]();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / step);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			Time.frameCount++;
			Time.now += step * Time.timeScale;
			foreach (MonoBehaviour mb in starts.ToArray())
			{
				if (mb.destroyed || !mb.isActiveAndEnabled || mb.started) continue;
				mb.started = true;
				starts.Remove(mb);
				call(mb, "Start");
			}
			Physics2D.step();
			// Only Update and LateUpdate go out each frame, and FixedUpdate is never called,
			// unlike Unity, which calls it on its fixed physics step.
			message("Update");
			if (onFrame != null) onFrame();
			runCoroutines(false);
			Animator.stepAll();
			message("LateUpdate");
			runCoroutines(true);
			foreach (Object o in destroyQueue.ToArray()) destroyNow(o);
			destroyQueue.Clear();
			live.RemoveAll(m => m.destroyed);
			bodies.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.done);
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
		}

		static void message(string name)
		{
			foreach (MonoBehaviour mb in live.ToArray())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled && findMethod(mb.GetType(), name) != null) call(mb, name);
		}

		public static void SendToAll(string name, object arg)
		{
			foreach (MonoBehaviour mb in live.ToArray()) if (!mb.destroyed && mb.gameObject.live) call(mb, name, arg);
		}

		internal static void register(Component c)
		{
			if (c is Rigidbody2D || c is BoxCollider2D) bodies.Add(c);
			if (c is Animator a) Animator.all.Add(a);
		}

		internal static MethodInfo findMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo found)) return found;
			for (Type cur = t; cur != null && cur != typeof(MonoBehaviour); cur = cur.BaseType)
			{
				found = cur.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				if (found != null) break;
			}
			methods[(t, name)] = found;
			return found;
		}

		internal static void call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = findMethod(mb.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (r is IEnumerator e) startCoroutine(mb, e, name);
			}
			catch (TargetInvocationException ex) { logException(ex.InnerException); }
		}

		internal static void logException(Exception e)
		{
			errors++;
			Console.WriteLine("Exception: " + e);
		}

		internal static void send(GameObject go, string name, object arg)
		{
			if (!go.live) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) call(mb, name, arg);
		}

		/// <summary>Objects made live (or not) whose messages are not sent yet.</summary>
		static HashSet<GameObject> unsent = new HashSet<GameObject>();

		/// <summary>As in Unity, the whole hierarchy becomes live (or not) first, then the messages go out in hierarchy order.</summary>
		internal static void refresh(GameObject go)
		{
			List<GameObject> changed = new List<GameObject>();
			collect(go, changed);
			foreach (GameObject g in changed)
			{
				if (!unsent.Remove(g)) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || c.destroyed) continue;
					if (g.live) activate(mb);
					else
					{
						if (mb.awoken && mb.enabled) call(mb, "OnDisable");
						stopCoroutines(mb, null);
					}
				}
			}
		}

		static void collect(GameObject go, List<GameObject> changed)
		{
			bool now = go.activeInHierarchy && !go.prefab;
			if (now == go.live) return;
			go.live = now;
			// An object switched back before its messages went out needs none.
			if (!unsent.Remove(go)) { unsent.Add(go); changed.Add(go); }
			foreach (Transform child in go.transform.children.ToArray()) collect(child.gameObject, changed);
		}

		internal static void activate(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				live.Add(mb);
				call(mb, "Awake");
			}
			if (mb.enabled && mb.gameObject.live && !mb.destroyed)
			{
				call(mb, "OnEnable");
				pendingStart(mb);
			}
		}

		internal static void pendingStart(MonoBehaviour mb) { if (!mb.started && !starts.Contains(mb)) starts.Add(mb); }

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.live)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, name = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			advance(co, false);
			return co;
		}

		internal static void stopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines) if (co.owner == (object)owner && (name == null || co.name == name)) co.done = true;
		}

		static void advance(Coroutine co, bool eof)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { logException(e); co.done = true; return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = y;
				co.setFrame = Time.frameCount;
				co.setInEof = eof;
				if (y is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
				return;
			}
		}

		static void runCoroutines(bool eof)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.live) { co.done = true; continue; }
				bool ready;
				if (co.wait is WaitForEndOfFrame) ready = eof && (co.setFrame < Time.frameCount || !co.setInEof);
				else if (eof || co.setFrame >= Time.frameCount) ready = false;
				else if (co.wait is WaitForSeconds) ready = Time.now >= co.resumeAt - 1e-6;
				else if (co.wait is Coroutine other) ready = other.done;
				else ready = true;
				if (ready) advance(co, eof);
			}
		}

		internal static void destroyNow(Object o)
		{
			if (o.destroyed) return;
			// A Transform passed here destroys its whole GameObject, unlike Unity's Destroy, which
			// will not remove a Transform and logs an error instead.
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) destroyNow(c);
				go.transform.destroyed = true;
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
				roots.Remove(go);
				go.live = false;
				go.destroyed = true;
			}
			else if (o is Transform t) destroyNow(t.gameObject);
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
				{
					if (mb.enabled && mb.gameObject.live) call(mb, "OnDisable");
					stopCoroutines(mb, null);
					call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// ---- Instantiate: clone the hierarchy, remap references inside it, then run the lifecycle.
		internal static Object instantiate(Object original, Transform parent)
		{
			GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = cloneTree(src, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) copyFields(from, (Component)pair.Value, map);
			copy.name = src.name + "(Clone)";
			// A copy of a prefab is made active even if its builder left it inactive, unlike
			// Unity, where a clone keeps the prefab's active flag.
			if (src.prefab) copy.active = true;
			roots.Add(copy);
			if (parent != null) copy.transform.SetParent(parent, false);
			else refresh(copy);
			return map[original];
		}

		static GameObject cloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			roots.Remove(go);
			go.live = false;
			go.active = src.active;
			go.layer = src.layer;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localScale = st.localScale; t.localRotation = st.localRotation;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.attach(n);
				map[c] = n;
			}
			foreach (Transform child in st.children)
			{
				GameObject cc = cloneTree(child.gameObject, map);
				cc.transform._parent = t;
				t.children.Add(cc.transform);
			}
			return go;
		}

		static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool builtIn = from.GetType().Namespace != null && from.GetType().Namespace.StartsWith("UnityEngine");
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!builtIn && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!builtIn && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>)) continue;
					f.SetValue(to, remap(f.GetValue(from), map));
				}
			}
		}

		static object remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			// A cloned UnityEvent starts with no listeners, unlike Unity, which copies the
			// listeners set in the inspector. Listeners added in code are not copied in either.
			if (v is UnityEngine.Events.UnityEventBase) return Activator.CreateInstance(v.GetType());
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(remap(item, map));
				return copy;
			}
			if (v is Array arr)
			{
				Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(remap(arr.GetValue(i), map), i);
				return copy;
			}
			return v;
		}

		// ---- Prefabs: built once, inactive, outside every scene.
		internal static GameObject prefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject go)) return go;
			Func<GameObject> builder;
			if (!prefabBuilders.TryGetValue(path, out builder))
			{
				foreach (KeyValuePair<string, Func<GameObject>> pair in prefabBuilders)
					if (pair.Key.EndsWith("*") && path.StartsWith(pair.Key.TrimEnd('*'))) { pendingPath = path; builder = pair.Value; break; }
				if (builder == null) return null;
			}
			go = builder();
			go.name = path.Substring(path.LastIndexOf('/') + 1);
			markPrefab(go);
			prefabs[path] = go;
			return go;
		}
		/// <summary>The path being built, for a builder registered under a "prefix*" pattern.</summary>
		public static string pendingPath;

		static void markPrefab(GameObject go)
		{
			go.prefab = true;
			go.live = false;
			roots.Remove(go);
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int setFrame;
		internal bool setInEof, done;
		internal double resumeAt;
	}
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }
}
