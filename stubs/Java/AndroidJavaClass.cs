// Stand-in for the phone's Java layer (a host, not rebuilt), reached through the engine's
// AndroidJavaClass: every call is recorded as "class.method(args)"; the answers of CallStatic<T>
// are values that a test or the start sets by method name (default off). The layer's replies are
// played by sending messages to the JavaUnityConnector object, as Java's UnitySendMessage does.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		public static readonly List<string> calls = new List<string>();
		public static readonly Dictionary<string, object> answers = new Dictionary<string, object>();

		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			object answer;
			return answers.TryGetValue(methodName, out answer) ? (T)answer : default(T);
		}
	}
}
