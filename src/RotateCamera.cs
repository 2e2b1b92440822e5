using UnityEngine;

public class RotateCamera : MonoBehaviour
{
	public Transform OriginTransform;
	float rotX, rotY;
	UI ui;

	void Start ()
	{
		ui = FindObjectOfType<UI>();
	}

	/// <summary>
	/// Turns the view by the mouse axes, then shows the interact button while something
	/// interactable is ahead and hands the UI what is under view.
	/// </summary>
	void Update ()
	{
		rotX -= ControlFreak2.CF2Input.GetAxis("Mouse Y");
		rotY += ControlFreak2.CF2Input.GetAxis("Mouse X");
		OriginTransform.localRotation = Quaternion.Euler(rotX,rotY,0);

		Transform ahead = Tools.Interactable(OriginTransform) ? Tools.hit.transform : null;
		ui.openButton.SetActive(ahead != null);
		ui.item = ahead ? ahead.GetComponent<Item>() : null;
		ui.curAnim = ahead ? ahead.GetComponent<Animator>() : null;
		ui.drawer = ahead ? ahead.GetComponent<Drawer>() : null;
	}
}
