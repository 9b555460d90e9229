// Stand-in for Unity's engine: the player loop and scene/prefab registry the host program drives (not Unity API).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Every Frame advances time by exactly this step, unlike Unity, whose frame time varies
		/// from frame to frame.
		/// </summary>
		public const float FrameStep = 1f / 30f;

		public static event Action TweenStep;
		public static event Action Resetting;
		public static bool QuitRequested;

		sealed class InvokeEntry
		{
			public MonoBehaviour target;
			public string name;
			public System.Reflection.MethodInfo method;
			public double due;
			public float repeat;
			public long seq;
			public bool done;
		}

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<GameObject> s_Assets = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Collider> s_Colliders = new List<Collider>();
		static readonly List<Component> s_PendingAwake = new List<Component>();
		static readonly List<Object> s_PendingDestroy = new List<Object>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> s_Prefabs = new Dictionary<string, Object>();
		static HashSet<long> s_Overlaps = new HashSet<long>();
		static string s_PendingScene;
		static long s_InvokeSeq;
		static bool s_FocusSent;
		internal static int s_AssetDepth;
		internal static int s_DeferDepth;

		// ---- host API ----

		public static void Reset(string dataPath, int seed)
		{
			foreach (GameObject go in s_Objects) MarkDestroyed(go);
			foreach (GameObject go in s_Assets) MarkDestroyed(go);
			s_Objects.Clear();
			s_Assets.Clear();
			s_Behaviours.Clear();
			s_Colliders.Clear();
			s_PendingAwake.Clear();
			s_PendingDestroy.Clear();
			s_Invokes.Clear();
			s_Scenes.Clear();
			s_Prefabs.Clear();
			s_Overlaps.Clear();
			s_PendingScene = null;
			s_FocusSent = false;
			s_AssetDepth = 0;
			s_DeferDepth = 0;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			Screen.SetResolution(1080, 1920, true);
			Random.InitState(seed);
			GUI.LastLabels.Clear();
			Directory.CreateDirectory(dataPath);
			Application.s_PersistentDataPath = dataPath;
			Application.s_LoadedLevelName = "";
			PlayerPrefs.Load();
			if (Resetting != null) Resetting();
		}

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		public static void RegisterPrefab(string path, Object prefab) { s_Prefabs[path] = prefab; }

		public static T Asset<T>(Func<T> build) where T : Object
		{
			s_AssetDepth++;
			try { return build(); }
			finally { s_AssetDepth--; }
		}

		public static void LoadScene(string name)
		{
			Action build;
			if (!s_Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return;
			}
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy)
					DestroyNow(go);
			Compact();
			Application.s_LoadedLevelName = name;
			s_DeferDepth++;
			try { build(); }
			finally { s_DeferDepth--; }
			FlushPending();
		}

		public static void Frame()
		{
			Time.Advance(FrameStep);
			Input.BeginFrame();

			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Started && mb.m_Awoken && Runs(mb))
				{
					mb.m_Started = true;
					mb.SendMessageInternal("Start");
				}
			if (!s_FocusSent)
			{
				s_FocusSent = true;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
					if (mb.m_Awoken && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) mb.SendMessageInternal("OnApplicationFocus", true, true);
			}
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Runs(mb)) mb.SendMessageInternal("Update");
			// The tween plug-in runs as a behaviour's Update: an exception there is logged and the frame goes on.
			try { if (TweenStep != null) TweenStep(); }
			catch (Exception e) { Debug.LogException(e, "LeanTween.Update"); }
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Runs(mb)) mb.SendMessageInternal("LateUpdate");
			RunInvokes();
			RunTriggers();
			GUI.LastLabels.Clear();
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Started && Runs(mb)) mb.SendMessageInternal("OnGUI");
			while (s_PendingDestroy.Count > 0)
			{
				Object[] batch = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
			Compact();
			if (s_PendingScene != null)
			{
				string scene = s_PendingScene;
				s_PendingScene = null;
				LoadScene(scene);
			}
		}

		public static void Run(float seconds)
		{
			double target = Time.s_Unscaled + seconds;
			while (Time.s_Unscaled < target - 1e-6) Frame();
		}

		// ---- engine side ----

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && !mb.m_Pending && mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
		}

		internal static void RequestScene(string name) { s_PendingScene = name; }

		internal static Object LoadPrefab(string path)
		{
			Object o;
			return s_Prefabs.TryGetValue(path, out o) && o != null ? o : null;
		}

		internal static void Register(GameObject go)
		{
			if (go.m_IsAsset) s_Assets.Add(go);
			else s_Objects.Add(go);
		}

		internal static void RegisterComponent(Component c)
		{
			if (c.m_GameObject.m_IsAsset) return;
			Collider col = c as Collider;
			if ((object)col != null) s_Colliders.Add(col);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null) return;
			s_Behaviours.Add(mb);
			if (s_DeferDepth > 0)
			{
				mb.m_Pending = true;
				s_PendingAwake.Add(mb);
			}
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			for (int i = 0; i < s_Objects.Count; i++)
				if (!s_Objects[i].m_Destroyed) yield return s_Objects[i];
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { r.Add(go); continue; }
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) r.Add(c);
			}
			return r;
		}

		// Awake/OnEnable of components created while a scene builder or a clone was running, in creation order.
		internal static void FlushPending()
		{
			if (s_DeferDepth > 0) return;
			Component[] pending = s_PendingAwake.ToArray();
			s_PendingAwake.Clear();
			foreach (Component c in pending) c.m_Pending = false;
			foreach (Component c in pending)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null) mb.Activate();
			}
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (go.m_IsAsset || go.activeInHierarchy == wasActive) return;
			Visit(go, !wasActive);
		}

		static void Visit(GameObject go, bool activate)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed) continue;
				if (activate) mb.Activate();
				else mb.Deactivate();
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Visit(child.m_GameObject, activate);
		}

		internal static void QueueDestroy(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed || s_PendingDestroy.Contains(obj)) return;
			GameObject go = obj as GameObject ?? ((obj as Component) != null ? ((Component)obj).m_GameObject : null);
			if ((object)go != null && go.m_IsAsset && s_AssetDepth == 0)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			s_PendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				if (go.activeInHierarchy) Visit(go, false);
				SendDestroy(go);
				if (go.m_Destroyed) return;
				Transform p = go.m_Transform.m_Parent;
				if (p != null) p.m_Children.Remove(go.m_Transform);
				go.m_Transform.m_Parent = null;
				MarkDestroyed(go);
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
					return;
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null)
				{
					mb.Deactivate();
					if (mb.m_Awoken && !mb.m_Destroyed) mb.SendMessageInternal("OnDestroy");
					CancelInvokes(mb, null);
				}
				if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
				return;
			}
			obj.m_Destroyed = true;
		}

		static void SendDestroy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && mb.m_Awoken && !mb.m_Destroyed)
				{
					mb.SendMessageInternal("OnDestroy");
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				SendDestroy(child.m_GameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null) CancelInvokes(mb, null);
			}
			foreach (Transform child in go.m_Transform.m_Children)
				MarkDestroyed(child.m_GameObject);
		}

		static void Compact()
		{
			s_Objects.RemoveAll(g => g.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Colliders.RemoveAll(c => c.m_Destroyed);
			s_Invokes.RemoveAll(e => e.done || e.target.m_Destroyed);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat)
		{
			System.Reflection.MethodInfo m = MonoBehaviour.FindMethod(target.GetType(), name, null);
			if (m == null)
			{
				Debug.LogWarning("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			InvokeEntry e = new InvokeEntry();
			e.target = target;
			e.name = name;
			e.method = m;
			e.due = Time.s_Time + time;
			e.repeat = repeat;
			e.seq = ++s_InvokeSeq;
			s_Invokes.Add(e);
		}

		internal static void CancelInvokes(MonoBehaviour target, string name)
		{
			foreach (InvokeEntry e in s_Invokes)
				if (e.target == (object)target && (name == null || e.name == name)) e.done = true;
		}

		static void RunInvokes()
		{
			double now = Time.s_Time;
			List<InvokeEntry> due = new List<InvokeEntry>();
			foreach (InvokeEntry e in s_Invokes)
				if (!e.done && e.due <= now + 1e-9) due.Add(e);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
			foreach (InvokeEntry e in due)
			{
				if (e.repeat < 0f)
				{
					if (e.done || e.target.m_Destroyed) continue;
					e.done = true;
					e.target.CallMethod(e.method, null);
					continue;
				}
				do
				{
					if (e.done || e.target.m_Destroyed) break;
					e.due = e.repeat > 0f ? e.due + e.repeat : now + 1e-6;
					e.target.CallMethod(e.method, null);
				} while (e.repeat > 0f && e.due <= now + 1e-9);
			}
			s_Invokes.RemoveAll(e => e.done || e.target.m_Destroyed);
		}

		// ---- triggers ----

		static void RunTriggers()
		{
			List<Collider> live = new List<Collider>();
			List<Bounds> bounds = new List<Bounds>();
			foreach (Collider c in s_Colliders)
				if (!c.m_Destroyed && c.enabled && c.m_GameObject.activeInHierarchy) { live.Add(c); bounds.Add(c.bounds); }
			int[] order = new int[live.Count];
			float[] keys = new float[live.Count];
			for (int i = 0; i < keys.Length; i++) { order[i] = i; keys[i] = bounds[i].min.x; }
			Array.Sort(keys, order);
			List<Collider> liveSorted = new List<Collider>(order.Length);
			List<Bounds> boundsSorted = new List<Bounds>(order.Length);
			foreach (int i in order) { liveSorted.Add(live[i]); boundsSorted.Add(bounds[i]); }
			live = liveSorted;
			bounds = boundsSorted;
			HashSet<long> now = new HashSet<long>();
			List<Collider> enterA = new List<Collider>(), enterB = new List<Collider>();
			const float eps = 1e-4f;
			for (int i = 0; i < live.Count; i++)
			{
				Bounds a = bounds[i];
				for (int j = i + 1; j < live.Count; j++)
				{
					Bounds b = bounds[j];
					if (b.min.x >= a.max.x - eps) break;
					if (live[i].m_GameObject == live[j].m_GameObject) continue;
					if (a.min.y < b.max.y - eps && b.min.y < a.max.y - eps && a.min.z < b.max.z - eps && b.min.z < a.max.z - eps)
					{
						int x = live[i].m_InstanceId, y = live[j].m_InstanceId;
						long key = x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
						now.Add(key);
						if (!s_Overlaps.Contains(key)) { enterA.Add(live[i]); enterB.Add(live[j]); }
					}
				}
			}
			s_Overlaps = now;
			for (int i = 0; i < enterA.Count; i++)
			{
				SendTrigger(enterA[i], enterB[i]);
				SendTrigger(enterB[i], enterA[i]);
			}
		}

		static void SendTrigger(Collider self, Collider other)
		{
			if (self.m_Destroyed || other.m_Destroyed) return;
			foreach (Component c in self.m_GameObject.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
					mb.SendMessageInternal("OnTriggerEnter", other, true);
			}
		}

		internal static IEnumerable<Collider> LiveColliders()
		{
			foreach (Collider c in s_Colliders.ToArray())
				if (!c.m_Destroyed && c.enabled && c.m_GameObject.activeInHierarchy) yield return c;
		}

		internal static void SendToAll(string message, object arg, bool hasArg)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Awoken && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) mb.SendMessageInternal(message, arg, hasArg);
		}
	}
}
