/*
 * Holds one pending reward action for a video ad and runs it when a result string's first
 * comma-separated field is "1", clearing it first so it runs once; Awake publishes the instance
 * and keeps it across scene loads.
 */
using System;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour
{
	public static AdVedioCallBack Instance
	{
		get
		{
			return mInstance;
		}
	}

	public void handleResult(string result)
	{
		Debug.Log("+++AdVedioCallBack handleResult: " + result);
		if (!string.IsNullOrEmpty(result))
		{
			if (result.Split(',')[0].Equals("1") && callback != null)
			{
				Action action = callback;
				callback = null;
				action();
			}
		}
	}

	private void Awake()
	{
		Debug.Log("+++AdVedioCallBack Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void SetCallback(Action action)
	{
		callback = action;
	}

	private Action callback;

	private static AdVedioCallBack mInstance;
}
