/*
 * These tests drive the level through key presses and direct UI calls. The constructor builds a
 * scene with a Player, a Camera child at (0, 1, 0) and a sway point, fills UI by reflection and
 * sets up the Manager. Thing places objects straight along the view at a chosen distance, so G and
 * F act on whatever is in front. Tests then check the held item, UI state, captions and door
 * indexes across frames. Static flags such as Fnafable.fnafabke are set inside a test and put back
 * before it ends.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The level as a scene holds it: the player looking along z from (0, 1, 0), the UI and the Manager.</summary>
public class LevelTests : EngineTest
{
	readonly Player player;
	readonly UI ui;
	readonly One one;

	public LevelTests()
	{
		var body = new GameObject("Player") { tag = "Player" };
		player = body.AddComponent<Player>();
		Transform view = new GameObject("Camera").transform;
		view.SetParent(body.transform);
		view.localPosition = new Vector3(0, 1, 0);
		body.AddComponent<RotateCamera>().OriginTransform = view;
		player.sway = new GameObject("sway").transform;
		player.sway.SetParent(view);
		player.sway.localPosition = new Vector3(2, -1, 0);
		player.suit = Scenes.Panel("suit");
		ui = new GameObject("UI").AddComponent<UI>();
		// Each public GameObject field of UI gets a fresh object named after the field. Image and
		// Text fields get that component on such an object, so no field is left null.
		foreach (FieldInfo f in typeof(UI).GetFields())
			if (f.FieldType == typeof(GameObject))
				f.SetValue(ui, new GameObject(f.Name));
			else if (f.FieldType == typeof(Image) || f.FieldType == typeof(Text))
				f.SetValue(ui, new GameObject(f.Name).AddComponent(f.FieldType));
		// These three start hidden so tests can check that an action shows them.
		ui.pauseScreen.SetActive(false);
		ui.modPanel.SetActive(false);
		ui.blood.gameObject.SetActive(false);
		(ui.crouch, ui.stand) = (new Sprite(), new Sprite());
		one = new GameObject("Manager").AddComponent<One>();
		one.dayLight = new GameObject("dayLight");
		one.fEvent = Scenes.Panel("fEvent");
		// At 50 units the security door lies far beyond reach, so only events can open it.
		one.securityDoor = Door("securityDoor", "Untagged", 50);
		one.woodRender = new GameObject("woodRender").AddComponent<MeshRenderer>();
		one.woodRender.transform.SetParent(new GameObject("wall").transform);
		// One frame lets every component set up before a test begins.
		Engine.Frame(1 / 60f);
	}

	static GameObject Thing(string name, string tag, float ahead, params Type[] parts)
	{
		var thing = new GameObject(name) { tag = tag };
		// The body sits at the origin and the camera at height 1, so an object at (0, 1, ahead)
		// lies exactly `ahead` units along the view.
		thing.transform.localPosition = new Vector3(0, 1, ahead);
		thing.AddComponent<BoxCollider>();
		foreach (Type part in parts)
			thing.AddComponent(part);
		return thing;
	}

	static Drawer Door(string name, string tag, float ahead = 2)
	{
		var drawer = Thing(name, tag, ahead).AddComponent<Drawer>();
		drawer.anim = drawer.gameObject.AddComponent<Animator>();
		return drawer;
	}

	/// <summary>
	/// At z = -5 the item lies behind the player, so it can be made curItem without being targeted.
	/// </summary>
	static Item Held(string name) => Thing(name, "Item", -5, typeof(Item)).GetComponent<Item>();

	[Fact]
	public void L1_InteractButtonShowsWhileSomethingIsAhead()
	{
		foreach (string tag in new[] { "Openable", "Item", "Eventable" })
		{
			GameObject thing = Thing("thing", tag, 2.5f, typeof(Item));
			Engine.Frame(1 / 60f);
			Assert.True(ui.openButton.activeSelf);
			Assert.Same(thing.GetComponent<Item>(), ui.item);
			Object.Destroy(thing);
		}
		// Reach ends somewhere between 2.5 and 3.6. The thing at 3.6 shows no button.
		Thing("far", "Item", 3.6f);
		Engine.Frame(1 / 60f);
		Assert.False(ui.openButton.activeSelf);
		Thing("near", "Item", 2, typeof(Item));
		// A large Mouse X turns the view off the thing, which hides the button and clears ui.item.
		Input.axes["Mouse X"] = 90;
		Engine.Frame(1 / 60f);
		Assert.False(ui.openButton.activeSelf);
		Assert.Null(ui.item);
	}

	[Fact]
	public void L2_DrawersAndDoorsToggle()
	{
		Drawer drawer = Door("Drawer", "Openable");
		Press(KeyCode.G);
		Assert.Equal((1, "open", 1), (drawer.index, drawer.anim.trigger, drawer.GetComponent<AudioSource>().plays));
		Object.Destroy(drawer.gameObject);
		Drawer door = Door("door1", "Openable");
		Press(KeyCode.G);
		Assert.Equal((1, "open", 1), (door.index, door.anim.trigger, door.GetComponent<AudioSource>().plays));
		Press(KeyCode.G);
		Assert.Equal((0, "close", 2), (door.index, door.anim.trigger, door.GetComponent<AudioSource>().plays));
		// A deactivated door is skipped. The next press opens door2 and leaves door1 at index 0,
		// and once door2 is inactive a further press changes nothing.
		door.gameObject.SetActive(false);
		Drawer second = Door("door2", "Openable");
		Press(KeyCode.G);
		Assert.Equal((1, 0), (second.index, door.index));
		second.gameObject.SetActive(false);
		Engine.Frame(1 / 60f);
		Press(KeyCode.G);
		Assert.Equal(1, second.index);
	}

	[Fact]
	public void L3_GrabSwapAndDropByTheNameRules()
	{
		Item cup = Thing("Cup", "Item", 2, typeof(Rigidbody), typeof(Item)).GetComponent<Item>();
		cup.ChildSwayVector = new Vector3(0, 0, 1);
		Press(KeyCode.G);
		Assert.Same(player.sway, cup.transform.parent);
		Assert.Equal(new Vector3(0, 0, 1), cup.transform.localPosition);
		Assert.Null(cup.GetComponent<Rigidbody>());
		Assert.Same(cup, player.curItem);
		Assert.True(ui.dropButton.activeSelf);

		Item melon = Thing("Melon", "Item", 2, typeof(CapsuleCollider), typeof(Item)).GetComponent<Item>();
		// Grabbing while holding drops the cup first. It is unparented and gets its Rigidbody back
		// with a downward force of -120.
		Press(KeyCode.G);
		Assert.Null(cup.transform.parent);
		Assert.Equal(-120, cup.GetComponent<Rigidbody>().force.y, 3);
		Assert.Same(melon, player.curItem);
		Assert.False(melon.GetComponent<CapsuleCollider>().enabled);
		Press(KeyCode.F);
		Assert.True(melon.GetComponent<CapsuleCollider>().enabled);
		Assert.Null(player.curItem);
		Assert.False(ui.dropButton.activeSelf);
		var floor = new Collision(new GameObject("floor") { tag = "Floor" }.transform);
		// Two floor hits play the landing sound once.
		melon.SendMessage("OnCollisionEnter", floor);
		melon.SendMessage("OnCollisionEnter", floor);
		Assert.Equal(1, melon.GetComponent<AudioSource>().plays);

		// The name doorPlank1 makes its BoxCollider switch off while held and back on when
		// dropped.
		Item plank = Thing("doorPlank1", "Item", 2, typeof(Item)).GetComponent<Item>();
		BoxCollider box = plank.GetComponent<BoxCollider>();
		Press(KeyCode.G);
		Assert.False(box.enabled);
		Press(KeyCode.F);
		Assert.True(box.enabled);
	}

	[Fact]
	public void L4_TeddyShowsTheModPanelOnceAndStartsTheEvent()
	{
		Fnafable.fnafabke = false;
		Item teddy = Thing("teddy", "Item", 2, typeof(Item)).GetComponent<Item>();
		Press(KeyCode.G);
		Assert.True(ui.modPanel.activeSelf);
		ui.modPanel.SetActive(false);
		Press(KeyCode.F);
		// With fnafabke set, grabbing teddy again skips the mod panel. After about 1 s the teddy
		// is released and untagged, and fEvent appears about a second later.
		Fnafable.fnafabke = true;
		teddy.Setup();
		Assert.False(ui.modPanel.activeSelf);
		Run(1.05f);
		Assert.Null(player.curItem);
		Assert.Equal("Untagged", teddy.tag);
		Assert.False(one.fEvent.activeSelf);
		Run(1);
		Assert.True(one.fEvent.activeSelf);
		Fnafable.fnafabke = false;
	}

	[Fact]
	public void L5_SecurityButtonAndGfred()
	{
		GameObject button = Thing("fnafButton", "Eventable", 2);
		Press(KeyCode.G);
		Assert.Equal((1, "open"), (one.securityDoor.index, one.securityDoor.anim.trigger));
		Object.Destroy(button);
		Thing("Gfred", "Eventable", 2);
		Press(KeyCode.G);
		Assert.Equal(1f, ui.blk.fadeAlpha);
		Run(1.9f);
		Assert.False(player.suit.activeSelf);
		Run(0.2f);
		Assert.True(player.suit.activeSelf);
	}

	[Fact]
	public void L5_NailedPlankNeedsTheHammerThenGoesOnTheStep()
	{
		GameObject plank = Thing("doorPlank1", "Eventable", 2, typeof(Rigidbody), typeof(Item));
		plank.transform.SetParent(new GameObject("boardedDoor").transform);
		plank.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		Press(KeyCode.G);
		Assert.Equal("I need a hammer", ui.cc.text);
		// Hammer is the item held behind the player. With it, the nailed plank is freed, renamed
		// doorPlank, unfrozen and pushed 150 along z, after which it can be picked up.
		player.curItem = Held("Hammer");
		Press(KeyCode.G);
		Assert.Null(plank.transform.parent);
		Assert.Equal("doorPlank", plank.name);
		Assert.Equal((RigidbodyConstraints.None, 150f), (plank.GetComponent<Rigidbody>().constraints, plank.GetComponent<Rigidbody>().force.z));
		Press(KeyCode.G);
		Assert.Same(plank.GetComponent<Item>(), player.curItem);

		Thing("woodStep", "Eventable", 2);
		// woodStep moves the plank beside woodRender at a fixed local position, hides woodRender
		// and clears the held item. A second press leaves setWoodPlank set.
		Press(KeyCode.G);
		Assert.Same(one.woodRender.transform.parent, plank.transform.parent);
		Assert.Equal(new Vector3(-12.78f, 3.41f, -0.78f), plank.transform.localPosition);
		Assert.False(one.woodRender.gameObject.activeSelf);
		Assert.True(player.setWoodPlank);
		Assert.Null(player.curItem);
		Assert.True(plank.GetComponent<BoxCollider>().enabled);
		Assert.Equal("Untagged", plank.tag);
		Assert.False(ui.dropButton.activeSelf);
		Press(KeyCode.G);
		Assert.True(player.setWoodPlank);
	}

	[Fact]
	public void L5_JailDoorUnlocksWithAnItemAndTheSafeWithItsKey()
	{
		Drawer jail = Door("door", "Eventable");
		Press(KeyCode.G);
		Assert.Equal("I need a Jail Key", ui.cc.text);
		player.curItem = Held("key");
		// The first use with a key only unlocks, with a caption and index still 0. Later presses
		// toggle open and close.
		Press(KeyCode.G);
		Assert.Equal(("Unlocked", 0), (ui.cc.text, jail.index));
		Press(KeyCode.G);
		Assert.Equal((1, "open"), (jail.index, jail.anim.trigger));
		Press(KeyCode.G);
		Assert.Equal((0, "close"), (jail.index, jail.anim.trigger));
		Object.Destroy(jail.gameObject);

		GameObject safe = Thing("SafeDoor", "Eventable", 2, typeof(Animation), typeof(MeshCollider));
		Press(KeyCode.G);
		Assert.Equal("I need a Safe Key", ui.cc.text);
		// Renaming the held item to SafeKey is enough to open the safe, so the check rests on the
		// name alone.
		player.curItem.name = "SafeKey";
		Press(KeyCode.G);
		Assert.Equal("openSafe", safe.GetComponent<Animation>().played);
		Assert.False(safe.GetComponent<MeshCollider>().enabled);
	}

	[Fact]
	public void L6_KeysForSuitBloodPauseMenuAndCrouch()
	{
		Press(KeyCode.H);
		Assert.Equal(1f, ui.blk.fadeAlpha);
		Assert.False(ui.suitButn.activeSelf);
		// The suit appears after the black fade, by about 2.05 s.
		Run(2.05f);
		Assert.True(player.suit.activeSelf);
		Press(KeyCode.V);
		Assert.True(ui.blood.gameObject.activeSelf);
		Assert.Equal((0f, 1.5f), (ui.blood.fadeAlpha, ui.blood.fadeDuration));
		Press(KeyCode.Y);
		Assert.Equal((true, 0f), (ui.pauseScreen.activeSelf, Time.timeScale));
		Press(KeyCode.Y);
		Assert.Equal((false, 1f), (ui.pauseScreen.activeSelf, Time.timeScale));
		Press(KeyCode.C);
		Assert.Same(ui.crouch, ui.stateImg.sprite);
		Press(KeyCode.C);
		Assert.Same(ui.stand, ui.stateImg.sprite);
		// MainMenu restores timeScale to 1 after a pause and loads Menu.
		ui.Pause();
		ui.MainMenu();
		Assert.Equal((1f, "Menu"), (Time.timeScale, SceneManager.loadedScene));
	}

	[Fact]
	public void L7_CaptionsByLanguageHoldOffClear()
	{
		Application.systemLanguage = SystemLanguage.Spanish;
		ui.Caption("Hammer");
		// Clear keeps a caption until its time is up: about 4 s for Hammer and 6 s for baldi3.
		// Only after that does it empty the text.
		Run(3.9f);
		ui.Clear();
		Assert.Equal("Necesito un martillo", ui.cc.text);
		Run(0.2f);
		ui.Clear();
		Assert.Equal("", ui.cc.text);
		Application.systemLanguage = SystemLanguage.Portuguese;
		ui.Caption("baldi3");
		Run(5.9f);
		ui.Clear();
		Assert.Equal("Baldi: Agora é hora de fazer a vovó pagar!", ui.cc.text);
		Run(0.2f);
		ui.Clear();
		Assert.Equal("", ui.cc.text);
	}

	[Fact]
	public void L8_BearTrapHoldSetsReleasingTrap()
	{
		ui.Hold(null);
		Assert.True(ui.releasingTrap);
		ui.NotHold(null);
		Assert.False(ui.releasingTrap);
	}
}
