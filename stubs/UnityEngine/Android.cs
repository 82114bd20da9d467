// Stand-in for the game's Android activity (the Java side reached through AndroidJavaClass and
// AndroidJavaObject): each call is logged and kept in AndroidJavaObject.calls, and Call<T> answers from
// AndroidJavaObject.answers, which the host fills (method name to value).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static readonly List<string> calls = new List<string>();
		public static readonly Dictionary<string, object> answers = new Dictionary<string, object>();
		readonly string javaName;

		public AndroidJavaObject(string javaName) { this.javaName = javaName; }

		public void Call(string methodName, params object[] args)
		{
			calls.Add(methodName);
			Debug.Log("Android " + javaName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			object answer;
			return answers.TryGetValue(methodName, out answer) ? (T)answer : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(fieldName);
		}
	}
}
