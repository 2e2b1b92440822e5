/*
 * Each toggle sends the open or close trigger chosen by index, flips index between 0 and 1, and
 * plays the sound.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Drawer : MonoBehaviour
{
	/// <summary>
	/// 0 is closed and 1 is open.
	/// </summary>
	public int index;
	public Animator anim;

	public void PlaySound()
	{
		GetComponent<AudioSource>().Play();
	}

	public void ToggleDrawer()
	{
		anim.SetTrigger(index == 0 ? "open" : "close");
		index = 1 - index;
		PlaySound();
	}
}
