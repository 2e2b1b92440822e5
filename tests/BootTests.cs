/*
 * Tests of the boot scene on the stub engine: each one builds Init against a page served on this
 * machine, completes the remote settings fetch at a set moment and steps time. It then checks the
 * panels, the static flags, the ad SDK counters, the saved consent and the loaded scene.
 */
using System.Collections.Generic;
using StartApp;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : EngineTest
{
	/// <summary>
	/// Completes the fetch with Fnafabke on and Granabke off, so only the source and Universal vary
	/// between tests.
	/// </summary>
	static void Fetch(bool fromServer, bool universal) =>
		RemoteSettings.Complete(fromServer, 200, new Dictionary<string, bool> { ["Universal"] = universal, ["Fnafabke"] = true, ["Granabke"] = false });

	/// <summary>Boots, and the remote settings arrive half a second in; stops just before Config goes on.</summary>
	static Init Boot(bool fromServer = true, bool universal = false)
	{
		Init init = Scenes.Boot(Scenes.Serve());
		Run(0.5f);
		Fetch(fromServer, universal);
		Run(1.5f);
		return init;
	}

	[Fact]
	public void B1_NoAnswerShowsFailedInternetAndNothingElse()
	{
		// One page answers 404 and the other is port 1 on this machine, so both kinds of failed
		// check are tried, and Engine.Reset gives each pass an empty engine.
		foreach (string page in new[] { Scenes.Serve(404), "http://127.0.0.1:1/" })
		{
			Engine.Reset();
			Init init = Scenes.Boot(page);
			Run(0.5f);
			Fetch(true, false);
			Run(3);
			Assert.True(init.FailedInternet.activeSelf);
			Assert.False(init.internetNotif.activeSelf || init.bar.transform.parent.gameObject.activeSelf);
			Assert.Null(SceneManager.loadedScene);
		}
	}

	[Fact]
	public void B2_ServerSettingsAreReadAndUniversalLoadsLolASecondLater()
	{
		// With the fetch at 0.5 seconds and Boot ending at 2, the checks come at 2.5 seconds,
		// before any scene, and at 3.1, when lol has loaded.
		Boot(universal: true);
		Run(0.5f);
		Assert.True(Init.Universal && Init.Fnafabke && Fnafable.fnafabke);
		Assert.False(GranChanger.granabke);
		Assert.Equal(1, StartAppWrapper.adsLoaded);
		Assert.Null(SceneManager.loadedScene);
		Run(0.6f);
		Assert.Equal("lol", SceneManager.loadedScene);
	}

	[Fact]
	public void B2_CachedSettingsShowTheFailurePanel()
	{
		Init init = Boot(fromServer: false, universal: true);
		Run(3);
		// A fetch that is not from the server is not read: Universal stays off though the fetch
		// carried it on, and no ad loads.
		Assert.False(Init.Universal);
		Assert.True(init.FailedInternet.activeSelf);
		Assert.False(init.internetNotif.activeSelf);
		Assert.Equal(0, StartAppWrapper.adsLoaded);
		Assert.Null(SceneManager.loadedScene);
	}

	[Fact]
	public void B3_NoticeThenConsentEachWaitUntilClosed()
	{
		Init init = Boot();
		Run(1);
		Assert.True(init.internetNotif.activeSelf);
		Assert.False(init.gdpr.activeSelf);
		init.internetNotif.SetActive(false);
		Run(0.1f);
		Assert.True(init.gdpr.activeSelf);
		// Choosing 0 saves it and hands it to the SDK at once, which also loads one ad.
		init.GDPRConsent("0");
		Assert.Equal("0", PlayerPrefs.GetString("gdpr"));
		Assert.Equal((false, 1), (StartAppWrapper.consent, StartAppWrapper.adsLoaded));
		Run(0.1f);
		Assert.False(init.bar.transform.parent.gameObject.activeSelf);
		init.gdpr.SetActive(false);
		Run(0.1f);
		Assert.True(init.bar.transform.parent.gameObject.activeSelf);

		Engine.Reset();
		// This is set after Reset, which clears prefs; with a saved choice, both panels are
		// skipped and the bar shows at once.
		PlayerPrefs.SetString("gdpr", "1");
		init = Boot();
		Run(0.1f);
		Assert.False(init.internetNotif.activeSelf || init.gdpr.activeSelf);
		Assert.Equal((true, 1), (StartAppWrapper.consent, StartAppWrapper.adsLoaded));
		Assert.True(init.bar.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void B4_BarFollowsTheLoadThenMenuLoads()
	{
		PlayerPrefs.SetString("gdpr", "1");
		Init init = Boot();
		var seen = new List<(float, float)>();
		while (SceneManager.loadedScene == null)
		{
			Engine.Frame(1 / 60f);
			if (init.bar.transform.parent.gameObject.activeSelf)
				seen.Add((init.loadProgress, init.bar.fillAmount));
		}
		// The shown percent drops its fraction (33, 66) while fillAmount keeps exact thirds, and
		// the last value repeats once before Menu loads.
		Assert.Equal(new[] { (0f, 0f), (33f, 1 / 3f), (66f, 2 / 3f), (66f, 2 / 3f) }, seen);
		Assert.Equal("Menu", SceneManager.loadedScene);
		Assert.NotNull(GameObject.Find("AUDCLIPS(Clone)"));
		// The next frame ends every object of the old scene, the clone and Init among them.
		Engine.Frame(1 / 60f);
		Assert.Null(GameObject.Find("AUDCLIPS(Clone)"));
		Assert.False(init);
	}

	[Fact]
	public void B5_AdSdkStartsAndAsksForSplash_QShowsAnAdAndQuits()
	{
		Init init = Scenes.Boot(Scenes.Serve());
		// One frame runs Awake and Start: the SDK starts once, a splash is asked for, and the
		// frame rate is set to 60.
		Engine.Frame(1 / 60f);
		Assert.Equal((1, 1, 60), (StartAppWrapper.inits, StartAppWrapper.splashes, Application.targetFrameRate));
		init.Q();
		Assert.Equal(1, StartAppWrapper.adsShown);
		Assert.True(Application.quitRequested);
	}
}
