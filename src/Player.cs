using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
	public Transform sway;
	public GameObject suit;
	[HideInInspector]
	public Item curItem;
	[HideInInspector]
	public bool setWoodPlank;

	/// <summary>
	/// Fades the UI's black image in, holds it for the given seconds, then fades it out.
	/// </summary>
	public IEnumerator FadeForHowLong(float seconds)
	{
		Image blk = FindObjectOfType<UI>().blk;
		blk.CrossFadeAlpha(1,.5f,false);
		yield return new WaitForSeconds(seconds);
		blk.CrossFadeAlpha(0,.5f,false);
	}

	public void ToggleSuit()
	{
		suit.SetActive(!suit.activeSelf);
	}
}
