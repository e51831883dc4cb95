// Stand-in for NGUI (EventDelegate): a target behaviour and a method name (kept across Instantiate), or a callback; Execute calls it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[NonSerialized] Callback mCachedCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call)
	{
		mCachedCallback = call;
		mTarget = call.Target as MonoBehaviour;
		if ((object)mTarget != null) mMethodName = call.Method.Name;
	}
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public void Set(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		mCachedCallback = null;
	}

	// A named method (public or private, no arguments) is looked up on the target each time, so a copied delegate calls its own copy.
	public bool Execute()
	{
		if ((object)mTarget == null)
		{
			if (mCachedCallback == null) return false;
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m == null) continue;
			try { m.Invoke(mTarget, null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}
		return false;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null) list[i].Execute();
		}
	}
}
