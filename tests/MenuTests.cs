/*
 * Builds the menu scene through Scenes.Menu and runs one frame before checking fades, map
 * selection, translated labels, ad and consent calls, coroutines and quitting. Static values such
 * as One.nightTime and PlayerPrefs carry across Engine.Reset. They are set before a menu opens and
 * reset when a test changes them.
 */
using System.Linq;
using StartApp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
	static MenuUI Open()
	{
		MenuUI menu = Scenes.Menu();
		Engine.Frame(1 / 60f);
		return menu;
	}

	/// <summary>
	/// Lists the names of the active children of choosePanel, which tell which map is shown.
	/// </summary>
	static string[] Shown(MenuUI menu) => menu.choosePanel.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
	static string Labels() => string.Join("|", new[] { "play", "onlin", "quit" }.Select(b => GameObject.Find(b).GetComponentInChildren<Text>().text));

	[Fact]
	public void M1_OpeningFadesShowsTheFirstMapAndTranslates()
	{
		Application.systemLanguage = SystemLanguage.Spanish;
		MenuUI menu = Open();
		Assert.Equal((0f, 1f), (menu.blk.fadeAlpha, menu.blk.fadeDuration));
		Assert.Equal(new[] { "map0" }, Shown(menu));
		Assert.False(menu.mod.activeSelf);
		Assert.Equal("Jugar|En línea|Dejar", Labels());
		Assert.Equal(1, StartAppWrapper.adsShown);

		Engine.Reset();
		Application.systemLanguage = SystemLanguage.Portuguese;
		// Set after the reset so the preference survives into the newly opened menu.
		PlayerPrefs.SetInt("Mod", 1);
		Assert.True(Open().mod.activeSelf);
		Assert.Equal("Toque|Conectados|Sair", Labels());
	}

	[Fact]
	public void M2_RAndLStepThroughTwelveMaps()
	{
		MenuUI menu = Open();
		// Twelve R presses end on map11 rather than going past it. Start shows only on map0, and L
		// hides on map0.
		for (int i = 0; i < 12; i++)
			menu.R();
		Assert.Equal(new[] { "map11" }, Shown(menu));
		Assert.False(menu.start.gameObject.activeSelf);
		Assert.True(menu.lButton.gameObject.activeSelf);
		menu.L();
		Assert.Equal(new[] { "map10" }, Shown(menu));
		Assert.True(menu.lButton.gameObject.activeSelf);
		for (int i = 0; i < 11; i++)
			menu.L();
		Assert.Equal(new[] { "map0" }, Shown(menu));
		Assert.True(menu.start.gameObject.activeSelf);
		Assert.False(menu.lButton.gameObject.activeSelf);
	}

	[Fact]
	public void M3_NightIsAppliedWhenTheLevelStarts()
	{
		// Lang(true) sets the static nightTime, and a Manager created afterwards hides dayLight on
		// its first frame.
		Open().Lang(true);
		Assert.True(One.nightTime);
		One one = new GameObject("Manager").AddComponent<One>();
		one.dayLight = new GameObject("dayLight");
		Engine.Frame(1 / 60f);
		Assert.False(one.dayLight.activeSelf);
		One.nightTime = false;
	}

	[Fact]
	public void M4_ConsentIsGivenRefusedOrOnlySaved()
	{
		MenuUI menu = Open();
		menu.GDPRConsent("1");
		Assert.True(StartAppWrapper.consent);
		menu.GDPRConsent("0");
		Assert.False(StartAppWrapper.consent);
		// A value other than "1" or "0" leaves consent off but is still saved under gdpr.
		menu.GDPRConsent("later");
		Assert.False(StartAppWrapper.consent);
		Assert.Equal("later", PlayerPrefs.GetString("gdpr"));
	}

	[Fact]
	public void M5_ElipsShowsDotsThenOpensMultiplayer()
	{
		MenuUI menu = Open();
		menu.StartCoroutine("Elips");
		// Elips shows its first dot by 0.38 s. It then keeps text and no panel through about 2.4
		// s, and by about 6.3 s clears the text and opens multPanel.
		Run(0.38f);
		Assert.Equal(".", menu.eliptext.text);
		Run(2);
		Assert.NotEqual("", menu.eliptext.text);
		Assert.False(menu.multPanel.activeSelf);
		Run(3.9f);
		Assert.Equal("", menu.eliptext.text);
		Assert.True(menu.multPanel.activeSelf);
	}

	[Fact]
	public void M6_StoryAndModFadeToBlackThenLoad()
	{
		foreach (var (routine, scene) in new[] { ("Srory", "1"), ("Mod", "Mod") })
		{
			// The reset clears loadedScene, so each routine's load starts from null.
			Engine.Reset();
			MenuUI menu = Open();
			menu.StartCoroutine(routine);
			Assert.Equal((1f, 1f), (menu.blk.fadeAlpha, menu.blk.fadeDuration));
			// Each routine fades to black over 1 s and loads its scene only after the fade,
			// between 0.95 and 1.05 s.
			Run(0.95f);
			Assert.Null(SceneManager.loadedScene);
			Run(0.1f);
			Assert.Equal(scene, SceneManager.loadedScene);
		}
	}

	[Fact]
	public void M7_QuirtAndTheBackPressQuit()
	{
		Open().Quirt();
		Assert.True(Application.quitRequested);

		Engine.Reset();
		var back = new GameObject("back").AddComponent<StartAppBackPlugin>();
		Engine.Frame(1 / 60f);
		Assert.Equal(1, StartAppWrapper.adsLoaded);
		Assert.False(Application.quitRequested);
		// An Escape key release on a later frame requests quit. The first frame only loads one ad.
		Input.keysUp.Add(KeyCode.Escape);
		Engine.Frame(1 / 60f);
		Assert.True(Application.quitRequested);
		Application.quitRequested = false;
		back.Quirt();
		Assert.True(Application.quitRequested);
	}
}
