/*
 * An empty behaviour: Start and Update do nothing.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class test : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
