/*
 * Shows daylight at start unless the static nightTime is set, and passes door toggles and event
 * starts on.
 */
using UnityEngine;

public class One : MonoBehaviour
{
	public static bool nightTime;
	public GameObject dayLight, fEvent;
	public Drawer securityDoor;
	public MeshRenderer woodRender;

	void Start ()
	{
		dayLight.SetActive(!nightTime);
	}

	public void FDoor()
	{
		securityDoor.ToggleDrawer();
	}

	public void StartFEvent()
	{
		fEvent.SetActive(true);
	}
}
