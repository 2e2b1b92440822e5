/*
 * About 0.07 seconds after each enable, the toggle turns non-interactable unless it is one of its
 * parent's first two children; nothing here turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleOff : MonoBehaviour {

	private Toggle tog;
	int myCount;
	void Start () {
		tog = GetComponent<Toggle>();
	}

	void OnEnable()
	{
		Invoke("SetIt",.07f);
	}

	void SetIt()
	{
		Toggle t = GetComponent<Toggle>();
		t.interactable = t.interactable && transform.GetSiblingIndex() <= 1;
	}

}
