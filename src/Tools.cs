/*
 * Static raycast helpers that share one static hit result. Each cast starts at a transform, points
 * along its local forward axis and overwrites hit. Interactable also sets three static tag flags
 * that other scripts read later, so those flags only describe the most recent Interactable call.
 */
using UnityEngine;

public class Tools : MonoBehaviour {

	public static bool Openable,Item,Eventable;
	public static RaycastHit hit;
	public static Transform lastTransform;

	public static bool Ray(Transform startingPoint, float range) 
	{
		// The range is both the length of the direction vector and the cast distance; the distance
		// argument alone sets how far the ray reaches.
		Vector3 fwd = startingPoint.TransformDirection(new Vector3(0,0,range));	
		return Physics.Raycast(startingPoint.position, fwd, out hit, range);
	}

	public static bool RayCastDirection(Transform startingPoint, float range, Vector3 dir) 
	{
		Vector3 fwd = startingPoint.TransformDirection(dir);	
		return Physics.Raycast(startingPoint.position, fwd, out hit, range);
	}

	public static Transform DetectedTransform (Transform Spoint,float range) 
	{
		Vector3 fwd = Spoint.TransformDirection(new Vector3(0,0,range));

		// Before the new cast overwrites hit, the previous hit's transform is saved, so
		// lastTransform always holds the object struck by the cast before this one.
		if (hit.transform != null && lastTransform != hit.transform)
		{
				
			lastTransform = hit.transform;
				
		}

		if (Physics.Raycast(Spoint.position, fwd, out hit, range)) 
		{
			return hit.transform;
		}
		else
		{
			return null;
		}
	}


	/// <summary>
	/// Fixed 3-unit reach. On a miss the three flags are cleared.
	/// </summary>
	public static bool Interactable(Transform Spoint)
	{

		Vector3 fwd = Spoint.TransformDirection(new Vector3(0,0,3));

		if (Physics.Raycast(Spoint.position, fwd, out hit, 3))
		{
			// A transform has one tag, so at most one of the three flags can be true after a hit.
			Openable = hit.transform.CompareTag("Openable");
			Item = hit.transform.CompareTag("Item");
			Eventable = hit.transform.CompareTag("Eventable");
			return( Openable || Item || Eventable);
		}
		else {
			Openable = Item = Eventable = false;
			return false;
		}
	}

	public static string RayName(Transform startingPoint) 
	{
		// On a miss DetectedTransform returns null and reading name throws, so this expects a hit
		// within 3 units.
		return (DetectedTransform(startingPoint,3).name);
	}

}
