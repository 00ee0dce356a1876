// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_b_destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }

		/// <summary>A destroyed object counts as null, as in Unity.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_b_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool alive_a = a, alive_b = b;
			return alive_a && alive_b ? ReferenceEquals(a, b) : alive_a == alive_b;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object o) { Engine.destroy_later(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.m_b_keep = true;
		}
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Engine.clone(original, parent); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_b_active = true, m_b_keep, m_b_asset, m_b_dying;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transform.m_go = this;
			m_components.Add(transform);
			Engine.g_objects.Add(this);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public bool activeSelf { get { return m_b_active; } }
		public bool activeInHierarchy { get { return m_b_active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (m_b_active == value) return;
			m_b_active = value;
			Engine.refresh(this);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return m_components.Find(c => type.IsInstanceOfType(c)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_go = this;
			m_components.Add(c);
			Engine.refresh(this);
			return c;
		}

		/// <summary>Calls the named method, private ones too, on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour && !c.m_b_destroyed)
					found |= Engine.send(c, methodName, value);
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;
		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go.transform; } }
		public string tag { get { return m_go.tag; } }
		/// <summary>
		/// Only reading is overridden: setting a component's name stores it on the component in
		/// this stub, while Unity renames the GameObject.
		/// </summary>
		public override string name { get { return m_go.name; } }
		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_b_enabled = true;
		public bool enabled
		{
			get { return m_b_enabled; }
			set { m_b_enabled = value; Engine.refresh(m_go); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_b_awoken, m_b_on, m_b_started;

		public void Invoke(string methodName, float time) { Engine.g_invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, -1f)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.g_invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate)); }
		public void CancelInvoke(string methodName) { Engine.g_invokes.RemoveAll(i => i.target == this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.g_invokes.Exists(i => i.target == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.g_coroutines.Add(c);
			Engine.advance(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)Engine.call(this, methodName)); }
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal bool m_b_done;
		internal int m_i_frame;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_routine = routine; }
	}
}
