// Stand-in for Unity (UnityEngine): the Android Java bridge. There is no Java here: objects are plain stand-ins and every call returns the default value of its type
// (a Java object, such as UnityPlayer.currentActivity, is another plain stand-in).
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => Default<T>(methodName);
		public void Dispose() { }
		internal static T Default<T>(string name) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) => Default<T>(methodName);
		public T GetStatic<T>(string fieldName) => Default<T>(fieldName);
	}
}
