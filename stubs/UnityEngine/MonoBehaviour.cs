// Stand-in for Unity's engine: MonoBehaviour (messages by reflection, Invoke by method name).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Host.CancelInvokes(this, methodName); }

		// ---- engine side ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// Most derived declaration with that name (any visibility), as Unity finds messages.
		internal static MethodInfo FindMethod(Type type, string name, Type[] args)
		{
			Dictionary<string, MethodInfo> map;
			lock (s_Methods)
			{
				if (!s_Methods.TryGetValue(type, out map)) { map = new Dictionary<string, MethodInfo>(); s_Methods[type] = map; }
				string key = args == null ? name : name + "/" + string.Join(",", Array.ConvertAll(args, a => a.Name));
				MethodInfo found;
				if (map.TryGetValue(key, out found)) return found;
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != name || m.IsGenericMethodDefinition) continue;
						ParameterInfo[] ps = m.GetParameters();
						if (args == null) { if (ps.Length != 0) continue; }
						else
						{
							if (ps.Length != args.Length) continue;
							bool ok = true;
							for (int i = 0; i < ps.Length; i++) if (!ps[i].ParameterType.IsAssignableFrom(args[i])) ok = false;
							if (!ok) continue;
						}
						found = m;
						break;
					}
					if (found != null) break;
				}
				map[key] = found;
				return found;
			}
		}

		static readonly Type[] s_Collider = { typeof(Collider) };
		static readonly Type[] s_Bool = { typeof(bool) };

		internal bool SendMessageInternal(string name, object arg = null, bool hasArg = false)
		{
			Type[] sig = null;
			if (hasArg) sig = arg is bool ? s_Bool : s_Collider;
			MethodInfo m = FindMethod(GetType(), name, sig);
			if (m == null) return false;
			CallMethod(m, hasArg ? new object[] { arg } : null);
			return true;
		}

		internal void CallMethod(MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, GetType().Name + "." + m.Name);
			}
		}

		// Awake (once), then OnEnable when enabled; for an object now active in the hierarchy.
		internal void Activate()
		{
			if (m_Destroyed || m_Pending || m_GameObject == null || m_GameObject.m_IsAsset || !m_GameObject.activeInHierarchy) return;
			if (!m_Awoken)
			{
				m_Awoken = true;
				SendMessageInternal("Awake");
				if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
			}
			if (m_Enabled && !m_OnEnableCalled)
			{
				m_OnEnableCalled = true;
				SendMessageInternal("OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (!m_OnEnableCalled) return;
			m_OnEnableCalled = false;
			SendMessageInternal("OnDisable");
		}

		internal void RefreshEnabled()
		{
			if (m_Destroyed || m_Pending || m_GameObject == null || m_GameObject.m_IsAsset || !m_Awoken || !m_GameObject.activeInHierarchy) return;
			if (m_Enabled) Activate();
			else Deactivate();
		}
	}
}
