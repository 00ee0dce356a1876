// Stand-in for Unity's player loop, the host's own entry (not a Unity API): messages, Invoke, coroutines, Destroy, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Engine
	{
		public const float frame = 1f / 60f;
		public static int frameCount { get; private set; }
		/// <summary>Exceptions thrown inside messages, logged and kept, as Unity's console would.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		internal sealed class Invocation
		{
			internal readonly MonoBehaviour target;
			internal readonly string method;
			internal float due;
			internal readonly float rate;
			internal Invocation(MonoBehaviour t, string m, float d, float r) { target = t; method = m; due = d; rate = r; }
		}

		internal static readonly List<GameObject> g_objects = new List<GameObject>();
		internal static readonly List<Invocation> g_invokes = new List<Invocation>();
		internal static readonly List<Coroutine> g_coroutines = new List<Coroutine>();
		static readonly List<Object> g_destroy = new List<Object>();
		static int g_i_building;

		/// <summary>Runs one frame of the given length.</summary>
		public static void Step(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			// This advances by the simulated frame length, not by the wall clock that Unity's
			// realtimeSinceStartup reads.
			Time.realtimeSinceStartup += seconds;
			SceneManager.step_loads();
			List<MonoBehaviour> all = behaviours();
			foreach (MonoBehaviour mb in all)
				if (runs(mb) && !mb.m_b_started)
				{
					mb.m_b_started = true;
					if (call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
				}
			foreach (MonoBehaviour mb in all)
				if (runs(mb) && mb.m_b_started) call(mb, "Update");
			foreach (Invocation i in g_invokes.ToArray())
			{
				if (i.due > Time.time || !g_invokes.Contains(i)) continue;
				if (i.rate < 0) g_invokes.Remove(i); else i.due += i.rate;
				if (i.target) call(i.target, i.method); else g_invokes.Remove(i);
			}
			foreach (Coroutine c in g_coroutines.ToArray())
			{
				object wait = c.m_routine.Current;
				if (wait is AsyncOperation op && !op.isDone || wait is Coroutine inner && !inner.m_b_done) continue;
				if (wait is WWW www) www.wait();
				// Any other yielded value, a WaitForSeconds included, resumes the routine on the
				// next frame in this stub; Unity holds the routine until that wait is over.
				if (c.m_i_frame < frameCount) advance(c);
			}
			g_coroutines.RemoveAll(c => c.m_b_done);
			while (g_destroy.Count > 0)
			{
				Object[] batch = g_destroy.ToArray();
				g_destroy.Clear();
				foreach (Object o in batch) destroy_now(o);
			}
		}

		/// <summary>Runs frames for the given time (unscaled).</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - frame / 2; t += frame) Step(frame);
		}

		/// <summary>Closes the app: everything is destroyed, OnDisable and OnDestroy run.</summary>
		public static void Quit()
		{
			// No OnApplicationQuit message is sent here, while Unity sends it before the objects
			// are destroyed.
			foreach (GameObject go in g_objects.ToArray())
				if (go.transform.parent is null) destroy_now(go);
			SceneManager.reset();
		}

		/// <summary>For tests: a closed app and a fresh clock.</summary>
		public static void Reset()
		{
			Quit();
			g_objects.Clear();
			g_invokes.Clear();
			g_coroutines.Clear();
			g_destroy.Clear();
			exceptions.Clear();
			frameCount = 0;
			Time.time = 0;
			Time.realtimeSinceStartup = 0;
			Time.timeScale = 1f;
		}

		/// <summary>Registers a scene as the build settings would list it; build makes its objects.</summary>
		public static void AddScene(int index, string name, Action build) { SceneManager.g_scenes[index] = (name, build); }

		/// <summary>Makes objects while messages wait, as a scene or prefab is read; then wakes what is active.</summary>
		internal static void building(Action build)
		{
			g_i_building++;
			try { build(); }
			finally { g_i_building--; }
			foreach (GameObject go in g_objects.ToArray())
				if (go.transform.parent is null) refresh(go);
		}

		/// <summary>Keeps a built object out of the scene, as a prefab asset: no messages, not destroyed by a scene load.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.m_b_asset = true;
			g_objects.Remove(go);
			foreach (Transform child in go.transform.m_children) MakePrefab(child.gameObject);
			return go;
		}

		static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in g_objects.ToArray())
				foreach (Component c in go.m_components)
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static bool runs(MonoBehaviour mb)
		{
			return mb && mb.m_b_on && !mb.gameObject.m_b_dying;
		}

		/// <summary>Sends Awake, OnEnable and OnDisable to the object and its children as their state now asks.</summary>
		internal static void refresh(GameObject go)
		{
			if (g_i_building > 0 || go.m_b_asset || go.m_b_destroyed) return;
			foreach (Component c in go.m_components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.m_b_destroyed) continue;
				if (!mb.m_b_awoken && go.activeInHierarchy)
				{
					mb.m_b_awoken = true;
					call(mb, "Awake");
				}
				bool on = mb.m_b_awoken && mb.m_b_enabled && go.activeInHierarchy && !mb.m_b_destroyed;
				if (on == mb.m_b_on) continue;
				mb.m_b_on = on;
				// Coroutines end whenever the behaviour turns off, also through enabled = false;
				// Unity keeps them running on a disabled behaviour and stops them only when the
				// GameObject is deactivated or the behaviour destroyed.
				if (!on) g_coroutines.ForEach(co => { if (co.m_owner == mb) co.m_b_done = true; });
				call(mb, on ? "OnEnable" : "OnDisable");
			}
			foreach (Transform child in go.transform.m_children.ToArray()) refresh(child.gameObject);
		}

		internal static void advance(Coroutine c)
		{
			c.m_i_frame = frameCount;
			if (c.m_b_done) return;
			try
			{
				if (!c.m_routine.MoveNext()) c.m_b_done = true;
			}
			catch (Exception e)
			{
				report(e);
				c.m_b_done = true;
			}
		}

		internal static void destroy_later(Object o)
		{
			if (o is GameObject go) go.m_b_dying = true;
			g_destroy.Add(o);
		}

		internal static void destroy_now(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.m_children.ToArray()) destroy_now(child.gameObject);
				foreach (Component c in go.m_components.ToArray()) destroy_now(c);
				go.m_b_destroyed = true;
				go.transform.m_parent?.m_children.Remove(go.transform);
				g_objects.Remove(go);
				return;
			}
			Component comp = (Component)o;
			if (comp is MonoBehaviour mb)
			{
				if (mb.m_b_on) { mb.m_b_on = false; call(mb, "OnDisable"); }
				if (mb.m_b_awoken) call(mb, "OnDestroy");
				g_invokes.RemoveAll(i => i.target == mb);
				g_coroutines.ForEach(co => { if (co.m_owner == mb) co.m_b_done = true; });
			}
			comp.m_b_destroyed = true;
			if (!(comp is Transform)) comp.gameObject.m_components.Remove(comp);
		}

		/// <summary>Clones an object with its children and components; references inside the clone point at the clone.</summary>
		internal static T clone<T>(T original, Transform parent) where T : Object
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = null;
			building(() =>
			{
				copy = copy_tree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Behaviour b) copy_fields(b, (Component)pair.Value, map);
				copy.transform.SetParent(parent, false);
			});
			return (T)map[original];
		}

		static GameObject copy_tree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			go.tag = source.tag;
			go.m_b_active = source.m_b_active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (source.transform is RectTransform r) ((RectTransform)go.transform).sizeDelta = r.sizeDelta;
			foreach (Component c in source.m_components)
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform.m_children)
				copy_tree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void copy_fields(Behaviour from, Component to, Dictionary<Object, Object> map)
		{
			((Behaviour)to).m_b_enabled = from.m_b_enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v is Object o)
						v = map.TryGetValue(o, out Object m) ? m : o;
					else if (v is Array a)
					{
						Array n = (Array)a.Clone();
						for (int k = 0; k < n.Length; k++)
							if (n.GetValue(k) is Object e && map.TryGetValue(e, out Object m)) n.SetValue(m, k);
						v = n;
					}
					else if (v != null && !f.FieldType.IsValueType && !(v is string))
						continue;
					f.SetValue(to, v);
				}
		}

		/// <summary>Calls a message by name, private ones too; a missing one is skipped.</summary>
		internal static object call(object target, string methodName, params object[] args)
		{
			MethodInfo m = find(target.GetType(), methodName, args.Length);
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { report(e.InnerException); }
			return null;
		}

		internal static bool send(object target, string methodName, object value)
		{
			MethodInfo m = find(target.GetType(), methodName, 1);
			if (m != null) call(target, methodName, value);
			else if (find(target.GetType(), methodName, 0) != null) call(target, methodName);
			else return false;
			return true;
		}

		static MethodInfo find(Type type, string methodName, int parameters)
		{
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.GetParameters().Length == parameters) return m;
			return null;
		}

		internal static void report(Exception e)
		{
			exceptions.Add(e);
			Console.WriteLine("Exception: " + e);
		}
	}
}
