// Stand-in for Unity's engine: UnityEngine.Object (null rule, Destroy, Find, Instantiate).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal int m_InstanceId = ++s_NextId;
		internal bool m_Destroyed;
		string m_Name = "";

		/// <summary>
		/// A destroyed object still gives and takes its name here, unlike Unity, which throws on
		/// using the name of a destroyed object.
		/// </summary>
		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (other != null && (object)o == null) return false;
			return this == o;
		}
		public override int GetHashCode() { return m_InstanceId; }
		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Host.QueueDestroy(obj); }
		/// <summary>
		/// Assets are destroyed here like any other object, unlike Unity, which refuses to destroy
		/// an asset unless allowDestroyingAssets is passed.
		/// </summary>
		public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if ((object)c != null) go = c.gameObject;
			if ((object)go == null) return;
			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.m_DontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Host.FindAll(type))
				return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type) { return Host.FindAll(type).ToArray(); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> all = Host.FindAll(typeof(T));
			T[] r = new T[all.Count];
			for (int i = 0; i < r.Length; i++) r[i] = (T)all[i];
			return r;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }
	}
}
