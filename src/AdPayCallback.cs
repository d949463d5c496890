using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
	public static AdPayCallback Instance
	{
		get
		{
			return AdPayCallback.mInstance;
		}
	}

	public void handleResult(string result)
	{
		Debug.Log("+++AdPayCallback handleResult: " + result);
		bool flag = !string.IsNullOrEmpty(result);
		if (flag)
		{
			string[] array = result.Split(new char[]
			{
				','
			});
			bool flag2 = array[0].Equals("1");
			if (flag2)
			{
				Debug.Log("+++AdPayCallback payid : " + array[1]);
				Debug.Log("+++AdPayCallback payStr : " + array[2]);
				bool flag3 = this.callback != null || this.callback_Str != null;
				if (flag3)
				{
					PlayerPrefs.SetInt("NoAds", 1);
					if (this.callback_Str != null)
					{
						this.callback_Str(array[2]);
					}
					this.callback = null;
					this.callback_Str = null;
				}
			}
		}
	}

	private void Awake()
	{
		Debug.Log("+++AdPayCallback Awake: ");
		AdPayCallback.mInstance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public void SetCallback(Action<string> action)
	{
		this.callback_Str = action;
	}

	public void SetCallback(Action<int> action)
	{
		this.callback = action;
	}

	private Action<string> callback_Str;

	private Action<int> callback;

	private static AdPayCallback mInstance;
}
