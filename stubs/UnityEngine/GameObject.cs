// Stand-in for Unity's engine: GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		internal bool m_DontDestroy;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			SetName(name);
			m_IsAsset = Host.s_AssetDepth > 0;
			Host.Register(this);
			AddComponentInternal(typeof(Transform));
		}

		internal GameObject(string name, bool withTransform)
		{
			SetName(name);
			m_IsAsset = Host.s_AssetDepth > 0;
			Host.Register(this);
			if (withTransform) AddComponentInternal(typeof(Transform));
		}

		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		public bool isStatic { get; set; }
		/// <summary>
		/// Any string is accepted and null becomes Untagged; Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Host.ActivationChanged(this, was);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// DisallowMultipleComponent is not checked, so a second instance is added; Unity refuses
		/// to add it.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent r = (RequireComponent)a;
				foreach (Type req in new Type[] { r.m_Type0, r.m_Type1 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			}
			Component c = AddComponentInternal(componentType);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && !mb.m_Pending) mb.Activate();
			return c;
		}

		internal Component AddComponentInternal(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			Transform t = c as Transform;
			if ((object)t != null)
			{
				Transform old = m_Transform;
				m_Transform = t;
				if ((object)old != null)
				{
					// a RectTransform replaces the Transform, keeping its place and values
					t.CopyFrom(old);
					int i = m_Components.IndexOf(old);
					m_Components[i] = t;
					old.m_Destroyed = true;
					return t;
				}
			}
			m_Components.Add(c);
			Host.RegisterComponent(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T && !c.m_Destroyed) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			GetComponents<T>(r);
			return r.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in m_Components)
				if (c is T && !c.m_Destroyed) results.Add((T)(object)c);
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			Collect<T>(this, includeInactive, r, true);
			return r.Count > 0 ? r[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			Collect<T>(this, includeInactive, r, false);
			return r.ToArray();
		}

		static bool Collect<T>(GameObject go, bool includeInactive, List<T> r, bool firstOnly)
		{
			if (includeInactive || go.activeInHierarchy)
			{
				foreach (Component c in go.m_Components)
					if (c is T && !c.m_Destroyed)
					{
						r.Add((T)(object)c);
						if (firstOnly) return true;
					}
			}
			foreach (Transform child in go.m_Transform.m_Children)
				if (Collect<T>(child.m_GameObject, includeInactive, r, firstOnly) && firstOnly) return true;
			return false;
		}

		// ---- finding ----

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string root = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in Host.SceneObjects())
				{
					if (go.m_Transform.m_Parent != null || go.name != root) continue;
					Transform t = slash < 0 ? go.m_Transform : go.m_Transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Host.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
