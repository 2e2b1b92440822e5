/*
 * Sways this object's local rotation with pointer motion. Each frame the look axes are scaled by
 * amount and clamped to plus or minus maxamount, offset from the rest rotation def, and the
 * transform eases toward that target.
 */
using UnityEngine;

public class WDragRotation : MonoBehaviour {

	Quaternion def;
	private float amount = 0.02f;
	private float maxamount = 0.025f;
	private float smooth = 3f;
	void Start ()
	{
		def = transform.localRotation;
	}
	
	void Update () 
	{
		
		float factorX = ControlFreak2.CF2Input.GetAxis("Mouse Y") * amount;
		// Example: an axis value of 2 gives 0.04, which is clamped to 0.025.
		float factorY = -1 * ControlFreak2.CF2Input.GetAxis("Mouse X") * amount;
		float factorZ = 0;

		
		if(factorX>maxamount)
		{
			factorX=maxamount;
		}
		if(factorX<-maxamount)
		{
			factorX=-maxamount;
		}
		if(factorY>maxamount)
		{
			factorY=maxamount;
		}
		if(factorY<-maxamount)
		{
			factorY=-maxamount;
		}
		if(factorZ>maxamount)
		{
			factorZ=maxamount;
		}
		if(factorZ<-maxamount)
		{
			factorZ=-maxamount;
		}

		// The factors are added to the rest rotation's quaternion components.
		Quaternion fin = new Quaternion(def.x+factorX,def.y+factorY,def.z+factorZ,def.w);
		// With smooth 3 and a 1/60 second frame, each step covers 0.05 of the gap, so the object
		// drifts back to def once input stops.
		transform.localRotation = Quaternion.Slerp(transform.localRotation, fin, Time.deltaTime * smooth);
	}
}
