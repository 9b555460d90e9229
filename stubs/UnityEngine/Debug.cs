// Stand-in for Unity's engine: Debug (one line each on standard output) and JsonUtility (System.Text.Json with fields).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }

		static string Line(object message)
		{
			string s = message == null ? "Null" : message.ToString();
			return s.Replace("\r", "").Replace("\n", " | ");
		}

		public static void Log(object message) { Console.Out.WriteLine(Line(message)); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Line(message)); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + Line(message)); }

		/// <summary>
		/// An exception caught where Unity catches it (a message, a plug-in's update, a UI event): one error line
		/// saying where, the stack trace on standard error. Stand-in only: the host uses it too.
		/// </summary>
		public static void LogException(Exception exception, string where)
		{
			LogError(exception.GetType().FullName + ": " + exception.Message + " (in " + where + ")");
			Console.Error.WriteLine(exception.ToString());
		}
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = MakeOptions();

		// Unity's rule: public or [SerializeField] instance fields, not [NonSerialized]; no properties.
		static JsonSerializerOptions MakeOptions()
		{
			DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(info =>
			{
				if (info.Kind != JsonTypeInfoKind.Object) return;
				info.Properties.Clear();
				List<FieldInfo> fields = new List<FieldInfo>();
				for (Type t = info.Type; t != null && t != typeof(object); t = t.BaseType)
					fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				foreach (FieldInfo f in fields)
				{
					if (!Cloner.IsSerializedField(f)) continue;
					FieldInfo field = f;
					JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
					p.Get = o => field.GetValue(o);
					p.Set = (o, v) => field.SetValue(o, v);
					info.Properties.Add(p);
				}
			});
			JsonSerializerOptions o2 = new JsonSerializerOptions();
			o2.TypeInfoResolver = resolver;
			o2.IncludeFields = true;
			return o2;
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			return JsonSerializer.Deserialize(json, type, s_Options);
		}

		public static string ToJson(object obj) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options); }
	}
}
