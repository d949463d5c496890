using System;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour
{
	public static AdVedioCallBack Instance
	{
		get
		{
			return AdVedioCallBack.mInstance;
		}
	}

	public void handleResult(string result)
	{
		Debug.Log("+++AdVedioCallBack handleResult: " + result);
		bool flag = !string.IsNullOrEmpty(result);
		if (flag)
		{
			bool flag2 = result.Split(new char[]
			{
				','
			})[0].Equals("1");
			if (flag2 && this.callback != null)
			{
				Action action = this.callback;
				this.callback = null;
				action();
			}
		}
	}

	private void Awake()
	{
		Debug.Log("+++AdVedioCallBack Awake: ");
		AdVedioCallBack.mInstance = this;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public void SetCallback(Action action)
	{
		this.callback = action;
	}

	private Action callback;

	private static AdVedioCallBack mInstance;
}
