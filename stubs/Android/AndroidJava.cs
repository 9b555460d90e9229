// Stand-in for UnityEngine.AndroidJavaObject and UnityEngine.AndroidJavaClass: each call logged, default results (a blank Java object where one is asked for).
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("AndroidJava: new " + className + "(" + Join(args) + ")");
		}

		private protected AndroidJavaObject(string className, bool silent)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJava: " + className + "." + methodName + "(" + Join(args) + ")");
		}

		/// <summary>
		/// Runs no Java code: the result is the type's default, or a new blank AndroidJavaObject,
		/// where Unity returns what the Java method gives.
		/// </summary>
		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Debug.Log("AndroidJava: " + className + "." + methodName + "(" + Join(args) + ")");
			return Default<ReturnType>(className + "." + methodName + "()");
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			Debug.Log("AndroidJava: static " + className + "." + methodName + "(" + Join(args) + ")");
			return Default<ReturnType>(className + "." + methodName + "()");
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Debug.Log("AndroidJava: static " + className + "." + fieldName);
			return Default<FieldType>(className + "." + fieldName);
		}

		public override string ToString() { return className; }

		static T Default<T>(string source)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(source, true);
			return default(T);
		}

		static string Join(object[] args)
		{
			return args == null ? string.Empty : string.Join(", ", args);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
			Debug.Log("AndroidJava: class " + className);
		}
	}
}
