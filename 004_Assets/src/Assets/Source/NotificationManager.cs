/*
 * Schedules and cancels local notifications by calling static methods on an Android Java class.
 * Initialize caches a rootview_Methods component, and its m_Push flag gates Regist only; Cancel
 * always reaches the Java side. Each notification is identified by its type and its uid, both
 * passed to Java as ints. Initialize must run before Regist reads the cached component.
 */
using UnityEngine;
using System;

public class NotificationManager
{
	public enum Type
	{
		TREASURE,
		TOWNHALL,
	}

	static rootview_Methods method;


	public static void Initialize()
	{
		Debug.Log("NotificationManager Initialize");
		var worldView = GameObject.Find("Tools");
		method = ObjectFinder.Seek(worldView, "rootview_Methods").GetComponent<rootview_Methods>();
	}

	/// <summary>
	/// Delay in seconds becomes whole milliseconds, so 90.5 becomes 90500. Delays above about
	/// 2,147,483 seconds, and uids outside the int range, do not fit the int casts.
	/// </summary>
	public static void Regist(double arg_Seconds, Type arg_Type, long arg_Uid = 0)
	{
		if(!method.m_Push)
		{
			Debug.Log(string.Format("Push registration ignored"));
			return;
		}
		
		Debug.Log(string.Format("NotificationManager Regist {0} {1} {2}", arg_Seconds, arg_Type, arg_Uid));

		string title = null;
		string message = null;

		switch(arg_Type)
		{
		case Type.TREASURE:
			title = TextConvertor.Load(2424);
			message = TextConvertor.Load(2425);
			break;
		case Type.TOWNHALL:
			title = TextConvertor.Load(2017);
			message = TextConvertor.Load(2018);
			break;
		}

		// The using block disposes the Java class reference after the call.
		using(var c = new AndroidJavaClass("com.veltalor.dev.kor.LocalPushNotificationManager")) {
			c.CallStatic("Register", (int)arg_Type, (int)arg_Uid,
				title,
				message,
				(int)(arg_Seconds*1000));
		}
	}

	public static void Cancel(Type arg_Type, long arg_Uid = 0)
	{
		Debug.Log(string.Format("NotificationManager Cancel {0} {1}", arg_Type, arg_Uid));

		using(var c = new AndroidJavaClass("com.veltalor.dev.kor.LocalPushNotificationManager")) {
			c.CallStatic("Remove", (int)arg_Type, (int)arg_Uid);
		}
	}

	public static void Clear()
	{
	}
}
