// Stand-in for Unity's engine: what Object.Instantiate copies (Unity's serialization rule), and the deep clone itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly s_Engine = typeof(Object).Assembly;

		// public or [SerializeField] instance fields, not [NonSerialized], of a type Unity serializes
		internal static bool IsSerializedField(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return IsSerializableType(f.FieldType, 0);
		}

		static bool IsSerializableType(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (depth > 0 && IsList(t)) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
			if (IsList(t)) return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
			if (t.Assembly == s_Engine) return true;
			if (t.Assembly == typeof(object).Assembly) return false;
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.ContainsGenericParameters;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool IsCoreField(FieldInfo f)
		{
			Type d = f.DeclaringType;
			return d == typeof(Object) || d == typeof(Component) || d == typeof(Behaviour) || d == typeof(MonoBehaviour)
				|| d == typeof(Transform) || d == typeof(GameObject);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null || original.m_Destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Object result;
			Host.s_DeferDepth++;
			try
			{
				Component comp = original as Component;
				GameObject src = original as GameObject ?? ((object)comp != null ? comp.m_GameObject : null);
				if ((object)src != null)
				{
					GameObject root = CreateTree(src, null, map);
					foreach (KeyValuePair<object, object> kv in map)
						if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map, 0);
					root.name = src.name + "(Clone)";
					Transform t = root.m_Transform;
					t.m_LocalPosition = position.HasValue ? position.Value : src.m_Transform.position;
					t.m_LocalRotation = rotation.HasValue ? rotation.Value : src.m_Transform.rotation;
					result = (Object)map[original];
				}
				else
				{
					Object copy = (Object)New(original.GetType());
					map[original] = copy;
					CopyFields(original, copy, map, 0);
					copy.name = original.name + "(Clone)";
					result = copy;
				}
			}
			finally { Host.s_DeferDepth--; }
			Host.FlushPending();
			return result;
		}

		static GameObject CreateTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.isStatic = src.isStatic;
			map[src] = go;
			foreach (Component c in src.m_Components)
			{
				if (c.m_Destroyed) continue;
				Component nc = go.AddComponentInternal(c.GetType());
				Behaviour b = c as Behaviour;
				if ((object)b != null) ((Behaviour)nc).m_Enabled = b.m_Enabled;
				map[c] = nc;
			}
			Transform st = src.m_Transform, t = go.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if ((object)parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			foreach (Transform child in st.m_Children)
				CreateTree(child.m_GameObject, t, map);
			return go;
		}

		static object New(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		// Engine types keep all their state; game types copy their serialized fields.
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsStatic || f.IsLiteral || IsCoreField(f)) continue;
					bool engine = t.Assembly == s_Engine;
					if (!engine && !IsSerializedField(f)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, engine, depth));
				}
			}
		}

		static object CopyValue(object v, Type declared, Dictionary<object, object> map, bool engine, int depth)
		{
			if (v == null)
			{
				if (engine || depth > 7) return null;
				// Unity's serializer never leaves these null
				if (declared == typeof(string)) return "";
				if (declared.IsArray) return Array.CreateInstance(declared.GetElementType(), 0);
				if (IsList(declared) || (!typeof(Object).IsAssignableFrom(declared) && declared.IsClass)) return CopyNull(declared, map, depth);
				return null;
			}
			Type t = v.GetType();
			// Delegates are kept as they are, so an engine object's listener lists, such as
			// listeners added with AddListener to a Button's onClick, reach the copy still bound
			// to the original targets; Unity's Instantiate copies only persistent listeners.
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
			Object o = v as Object;
			if ((object)o != null)
			{
				object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : v;
			}
			if (t.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1) return v;
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, engine, depth + 1), i);
				return r;
			}
			if (IsList(t))
			{
				IList l = (IList)v;
				IList r = (IList)Activator.CreateInstance(t);
				Type e = t.GetGenericArguments()[0];
				foreach (object x in l) r.Add(CopyValue(x, e, map, engine, depth + 1));
				return r;
			}
			if (t.Assembly == s_Engine && t.IsValueType && IsPlain(t)) return v;
			if (t.Assembly == typeof(object).Assembly) return v;
			if (depth > 7) return engine ? v : null;
			if (!engine && !IsSerializableType(t, 0)) return v;
			object copy = t.IsValueType ? v : New(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}

		static object CopyNull(Type declared, Dictionary<object, object> map, int depth)
		{
			if (IsList(declared)) return Activator.CreateInstance(declared);
			if (!IsSerializableType(declared, 0) || declared.Assembly == typeof(object).Assembly) return null;
			object fresh = New(declared);
			CopyFields(fresh, fresh, map, depth + 1);
			return fresh;
		}

		static bool IsPlain(Type t)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && !(f.FieldType.IsValueType && f.FieldType.Assembly == s_Engine && f.FieldType != t)) return false;
			return true;
		}
	}
}
