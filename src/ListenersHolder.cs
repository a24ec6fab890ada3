/*
 * Lazily created singleton registry of listeners, each a dictionary from notification name to
 * callback. Notify calls every registered dictionary that has the name, in registration order, and
 * returns their results. An unknown name gives an empty list.
 */
using System;
using System.Collections.Generic;

public class ListenersHolder
{
	#region singleton
	private static ListenersHolder instance_;
	private ListenersHolder()
	{
		this.listListeners_ = new List<Dictionary<String, Func<object, object>>>();
	}

	public static ListenersHolder getInstance()
	{
		if (instance_ == null)
		{
			instance_ = new ListenersHolder();
		}
		return instance_;
	}
	#endregion

	private List<Dictionary<String, Func<object, object>>> listListeners_;
	private readonly object lock_ = new object();

	public static void Register(Dictionary<String, Func<object, object>> _listener)
	{
		ListenersHolder instance = getInstance();
		lock (instance.lock_)
		{
			// Membership is by reference, so the same dictionary instance is never added twice.
			if (instance.listListeners_.Contains(_listener))
				return;

			instance.listListeners_.Add(_listener);
		}
	}

	public static void DeRegister(Dictionary<String, Func<object, object>> _listener)
	{
		ListenersHolder instance = getInstance();
		lock (instance.lock_)
		{
			if (!instance.listListeners_.Contains(_listener))
				return;

			instance.listListeners_.Remove(_listener);
		}
	}

	public static List<object> Notify(String _notification, object _param = null)
	{
		List<object> results = new List<object>();
		ListenersHolder instance = getInstance();
		lock (instance.lock_)
		{
			// Callbacks run while the lock is held. One that registers or deregisters on this
			// thread changes the list during the foreach, which makes the enumerator throw.
			foreach (Dictionary<String, Func<object, object>> listener in instance.listListeners_)
			{
				if (listener.ContainsKey(_notification))
					results.Add(listener[_notification](_param));
			}
		}
		return results;
	}
}
