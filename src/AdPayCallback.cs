using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
	/// <summary>
	/// Holds the component set by the most recent Awake, so it is null until one has run.
	/// </summary>
	public static AdPayCallback Instance
	{
		get
		{
			return mInstance;
		}
	}

	public void handleResult(string result)
	{
		Debug.Log("+++AdPayCallback handleResult: " + result);
		if (!string.IsNullOrEmpty(result))
		{
			string[] fields = result.Split(',');
			// Only a comma-separated result whose first field is "1" acts; for "1,7,abc", NoAds
			// becomes 1 and the string callback receives "abc".
			if (fields[0].Equals("1"))
			{
				Debug.Log("+++AdPayCallback payid : " + fields[1]);
				Debug.Log("+++AdPayCallback payStr : " + fields[2]);
				// NoAds is stored only when a callback is registered.
				if (callback != null || callback_Str != null)
				{
					PlayerPrefs.SetInt("NoAds", 1);
					if (callback_Str != null)
					{
						callback_Str(fields[2]);
					}
					// Both callbacks are cleared, so later results do nothing until SetCallback is
					// called again.
					callback = null;
					callback_Str = null;
				}
			}
		}
	}

	private void Awake()
	{
		Debug.Log("+++AdPayCallback Awake: ");
		mInstance = this;
		// Survives scene loads so the result can still reach it.
		DontDestroyOnLoad(gameObject);
	}

	public void SetCallback(Action<string> action)
	{
		callback_Str = action;
	}

	public void SetCallback(Action<int> action)
	{
		callback = action;
	}

	private Action<string> callback_Str;

	private Action<int> callback;

	private static AdPayCallback mInstance;
}
