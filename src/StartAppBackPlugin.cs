/*
 * Loads an ad at start; on Escape or a Quirt call it quits the application unless the ad wrapper's
 * onBackPressed returns true.
 */
using UnityEngine;

public class StartAppBackPlugin: MonoBehaviour {

	void Start () {

		StartApp.StartAppWrapper.loadAd();

	}

	void Update() {
		if (ControlFreak2.CF2Input.GetKeyUp(KeyCode.Escape)) {
			if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name)) {
				exit();
			}
		}

	}
	void exit(){
		Application.Quit();
	}

	public void Quirt(){
		if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name)) {
			exit();
		}
	}

}
