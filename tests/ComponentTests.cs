/*
 * Each test builds a few components and checks how they react as frames advance through
 * Engine.Frame or Run. TouchZone and Tools keep static state (inZone, hold, lastTransform and the
 * Openable/Item/Eventable flags), so the order of calls and frames within a test decides what each
 * assertion sees. Engine.Reset part-way through a test starts a fresh scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : EngineTest
{
	[Fact]
	public void C1_ItemsMoveToDistinctFreeSpotsAndNonItemsStay()
	{
		// Spots sit at x = 0, 10 and 20, all at z = 5. The child named taken marks spot2 as
		// occupied.
		for (int i = 0; i < 3; i++)
			new GameObject("spot" + i) { tag = "Spot" }.transform.localPosition = new Vector3(i * 10, 0, 5);
		new GameObject("taken").transform.SetParent(GameObject.Find("spot2").transform);
		Transform items = new GameObject("items").transform;
		foreach (string name in new[] { "a", "b", "cNon" })
		{
			Transform t = new GameObject(name).transform;
			t.SetParent(items);
			t.localPosition = new Vector3(1, 2, 3);
		}
		new GameObject("spawner").AddComponent<ItemSpawner>().items = items;
		Engine.Frame(1 / 60f);
		Transform a = GameObject.Find("a").transform, b = GameObject.Find("b").transform;
		Assert.NotSame(a.parent, b.parent);
		// Each of a and b needs a Spot parent other than spot2 and the same world position as that
		// spot. With two spots left, they end on spot0 and spot1 in some order.
		Assert.All(new[] { a, b }, t => Assert.Equal((true, false, t.parent.position), (t.parent.CompareTag("Spot"), t.parent.name == "spot2", t.position)));
		Transform c = GameObject.Find("cNon").transform;
		Assert.Equal((items, new Vector3(1, 2, 3)), (c.parent, c.localPosition));
	}

	[Fact]
	public void C2_TouchZoneTracksThePointerAndImgFollowsWhileHeld()
	{
		var zone = new GameObject("zone");
		// The rect spans 0..100, so (50, 60) lies inside and (150, 60) outside.
		zone.AddComponent<RectTransform>().rect = new Rect(0, 0, 100, 100);
		TouchZone touch = zone.AddComponent<TouchZone>();
		var img = new GameObject("img");
		img.AddComponent<RectTransform>().localPosition = new Vector3(10, 10, 0);
		img.AddComponent<ImgFollow>();
		touch.NotHolding(null);
		(Input.mouseHeld, Input.mousePosition) = (true, new Vector3(50, 60, 0));
		Engine.Frame(1 / 60f);
		Assert.True(TouchZone.inZone);
		touch.Holding(null);
		Engine.Frame(1 / 60f);
		Assert.Equal(new Vector3(50, 60, 0), img.transform.position);
		Input.mousePosition = new Vector3(150, 60, 0);
		Engine.Frame(1 / 60f);
		// Leaving the rect clears inZone even while the button is held. Releasing back inside does
		// not set it again.
		Assert.False(TouchZone.inZone);
		(Input.mouseHeld, Input.mousePosition) = (false, new Vector3(50, 60, 0));
		Engine.Frame(1 / 60f);
		Assert.False(TouchZone.inZone);
		touch.NotHolding(null);
		Engine.Frame(1 / 60f);
		// NotHolding clears hold and puts img back at its starting (10, 10, 0).
		Assert.Equal((false, new Vector3(10, 10, 0)), (TouchZone.hold, img.transform.position));

		// After the reset, the Android branch is driven through Input.touches. A Began touch
		// inside sets inZone, and an Ended one clears it.
		Engine.Reset();
		Application.platform = RuntimePlatform.Android;
		zone = new GameObject("zone");
		zone.AddComponent<RectTransform>().rect = new Rect(0, 0, 100, 100);
		zone.AddComponent<TouchZone>().OnZoneExit(null);
		Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(50, 50) });
		Engine.Frame(1 / 60f);
		Assert.True(TouchZone.inZone);
		Input.touches[0] = new Touch { phase = TouchPhase.Ended, position = new Vector2(50, 50) };
		Engine.Frame(1 / 60f);
		Assert.False(TouchZone.inZone);
	}

	[Fact]
	public void C3_WDragRotationSwaysTowardTheClampedAxes()
	{
		Transform weapon = new GameObject("weapon").AddComponent<WDragRotation>().transform;
		(Input.axes["Mouse Y"], Input.axes["Mouse X"]) = (2, 0.5f);
		Quaternion target = new Quaternion(0.025f, -0.01f, 0, 1);
		Engine.Frame(1 / 60f);
		// One 1/60 s frame covers about 5% of the way to the target, so the weapon eases toward it
		// rather than snapping.
		Assert.InRange(weapon.localRotation.x / target.x, 0.04f, 0.06f);
		// About 300 more frames bring x and y within 0.1% of the target.
		Run(5);
		Assert.InRange(weapon.localRotation.x / target.x, 0.999f, 1.001f);
		Assert.InRange(weapon.localRotation.y / target.y, 0.999f, 1.001f);
		// With the axes cleared, a weapon turned 90° about y keeps that turn.
		Input.axes.Clear();
		Transform turned = new GameObject("turned").AddComponent<WDragRotation>().transform;
		turned.localRotation = Quaternion.Euler(0, 90, 0);
		Run(1);
		Assert.Equal(Quaternion.Euler(0, 90, 0).y, turned.localRotation.y, 3);
	}

	[Fact]
	public void C4_TriggerMessageSendsOnEnterAndLeave()
	{
		One one = new GameObject("Manager").AddComponent<One>();
		one.dayLight = new GameObject("dayLight");
		one.fEvent = Scenes.Panel("fEvent");
		one.securityDoor = new GameObject("securityDoor").AddComponent<Drawer>();
		one.securityDoor.anim = one.securityDoor.gameObject.AddComponent<Animator>();
		var trigger = new GameObject("trigger").AddComponent<TriggerMessage>();
		(trigger.Message, trigger.MessageLeave) = ("StartFEvent", "FDoor");
		var once = new GameObject("once").AddComponent<TriggerMessage>();
		(once.Message, once.MessageLeave, once.destroy) = ("FDoor", "FDoor", true);
		Collider player = new GameObject("Player") { tag = "Player" }.AddComponent<BoxCollider>();
		Collider other = new GameObject("other").AddComponent<BoxCollider>();
		Engine.Frame(1 / 60f);
		trigger.SendMessage("OnTriggerEnter", other);
		trigger.SendMessage("OnTriggerExit", other);
		Assert.Equal((false, 0), (one.fEvent.activeSelf, one.securityDoor.index));
		trigger.SendMessage("OnTriggerEnter", player);
		Assert.True(one.fEvent.activeSelf);
		trigger.SendMessage("OnTriggerExit", player);
		// FDoor toggles the door. Leaving the first trigger opens it to index 1, and entering once
		// closes it again to 0.
		Assert.Equal(1, one.securityDoor.index);
		once.SendMessage("OnTriggerEnter", player);
		Assert.Equal(0, one.securityDoor.index);
		// Unity's overloaded == makes a destroyed component equal null while its fields stay
		// readable. This lets the test check both the removal and NoExitMSG.
		Assert.True(once == null && once.NoExitMSG);
	}

	[Fact]
	public void C5_IconPreviewAddsIconsAndToggleOffLeavesTheThirdOff()
	{
		var preview = new GameObject("preview").AddComponent<IconPreview>();
		preview.icons = new[] { new Sprite(), new Sprite() };
		Transform panel = new GameObject("toggles").transform;
		Toggle[] toggles = Enumerable.Range(0, 3).Select(i => new GameObject("toggle" + i).AddComponent<Toggle>()).ToArray();
		foreach (Toggle t in toggles)
		{
			t.transform.SetParent(panel);
			t.gameObject.AddComponent<ToggleOff>();
		}
		// toggles[2] is still interactable after one frame but off after 0.1 s.
		toggles[1].interactable = false;
		Engine.Frame(1 / 60f);
		Transform[] icons = preview.transform.Cast<Transform>().ToArray();
		Assert.Equal(new[] { "icon0", "icon1" }, icons.Select(t => t.name));
		Assert.Equal(preview.icons, icons.Select(t => t.GetComponent<Image>().sprite));
		Assert.True(toggles[2].interactable);
		Run(0.1f);
		Assert.Equal(new[] { true, false, false }, toggles.Select(t => t.interactable));
	}

	[Fact]
	public void C6_ToolsCastAlongTheView()
	{
		Transform eye = new GameObject("eye").transform;
		var ahead = new GameObject("ahead") { tag = "Openable" };
		ahead.transform.localPosition = new Vector3(0, 0, 3);
		ahead.AddComponent<BoxCollider>();
		var right = new GameObject("right") { tag = "Item" };
		right.transform.localPosition = new Vector3(3, 0, 0);
		right.AddComponent<BoxCollider>();
		// ahead is 3 units down z and right is 3 down x from eye, so a cast of length 3 reaches
		// them but one of length 2 does not.
		Assert.Equal((true, false), (Tools.Ray(eye, 3), Tools.Ray(eye, 2)));
		Assert.Equal((true, false), (Tools.RayCastDirection(eye, 3, new Vector3(1, 0, 0)), Tools.RayCastDirection(eye, 2, new Vector3(1, 0, 0))));
		// The cast is repeated so the latest directional cast is a hit. DetectedTransform must
		// then leave lastTransform on right.
		Tools.RayCastDirection(eye, 3, new Vector3(1, 0, 0));
		Assert.Same(ahead.transform, Tools.DetectedTransform(eye, 3));
		Assert.Same(right.transform, Tools.lastTransform);
		Assert.Equal("ahead", Tools.RayName(eye));
		Assert.True(Tools.Interactable(eye));
		Assert.Equal((true, false, false), (Tools.Openable, Tools.Item, Tools.Eventable));
		// Turning 90° about y points forward at the Item-tagged right. At 180° it points down -z,
		// where nothing lies.
		eye.localRotation = Quaternion.Euler(0, 90, 0);
		Assert.True(Tools.Interactable(eye));
		Assert.Equal((false, true, false), (Tools.Openable, Tools.Item, Tools.Eventable));
		eye.localRotation = Quaternion.Euler(0, 180, 0);
		Assert.False(Tools.Interactable(eye));
		Assert.False(Tools.Item);
	}
}
