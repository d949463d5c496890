using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the game keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh launch, its console output kept in log.</summary>
public abstract class FreshLaunch
{
	protected readonly StringWriter log = new StringWriter ();

	protected FreshLaunch ()
	{
		Console.SetOut (log);
		EngineHost.Reset ();
	}
}

/// <summary>The pay result and the UI helpers, on objects made in the test.</summary>
public class HelperTests : FreshLaunch
{
	[Fact]
	public void PayResultSetsNoAdsAndHandsOnTheString ()
	{
		var pay = new GameObject ("Pay").AddComponent<AdPayCallback> ();
		string paid = null;
		pay.SetCallback ((string s) => paid = s);

		pay.handleResult ("");
		Assert.Null (paid);
		Assert.Equal (0, PlayerPrefs.GetInt ("NoAds"));

		pay.handleResult ("1,7,noads");
		Assert.Equal ("noads", paid);
		Assert.Equal (1, PlayerPrefs.GetInt ("NoAds"));
	}

	[Fact]
	public void UiHelpersHideFadeAndLetClicksThrough ()
	{
		var alert = new GameObject ("Alert");
		alert.AddComponent<AlertDisable> ();
		for (int showing = 0; showing < 2; showing++) {
			alert.SetActive (true);
			EngineHost.Run (3.9f, 0.1f);
			Assert.True (alert.activeSelf);
			EngineHost.Run (0.2f, 0.1f);
			Assert.False (alert.activeSelf);
		}

		var panel = new GameObject ("Panel");
		var image = panel.AddComponent<Image> ();
		panel.AddComponent<PanelFadeIn> ();
		Assert.Equal (0.5f, image.fadeAlpha);
		Assert.Equal (1.5f, image.fadeDuration);

		var censor = new GameObject ("Censor").AddComponent<GraphicIgnoreRaycast> ();
		Assert.False (censor.IsRaycastLocationValid (new Vector2 (), null));
	}
}
