/*
 * Keeps two static flags for a screen region: inZone says whether the pointer is over this
 * RectTransform, and hold is set and cleared by event callbacks wired to it. Off Android, the
 * mouse position is tested each frame while the left button is down. On Android only the first
 * touch is tested, and what happens depends on its phase. Because the flags are static, every
 * instance writes the same values, and the last one to update in a frame decides them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchZone : MonoBehaviour 
{

	[SerializeField]
	public static bool inZone;
	[SerializeField]
	public static bool hold;
	RectTransform rect;
	bool android;
	void Awake()
	{
		rect = GetComponent<RectTransform>();
		android = Application.platform == RuntimePlatform.Android;
	}

	public void Holding(BaseEventData da)
	{
		// Only hold is set here; inZone is left to Update.
		hold = true;
	}

	public void OnZoneExit(BaseEventData da)
	{
		inZone = false;
	}

	public void NotHolding(BaseEventData da)
	{
		hold = false; inZone = false;
	}
	
	void Update () 
	{
		#region TrackMouse

		if (!android) 
		{
			// While the button is up nothing changes here, so inZone keeps its last value until
			// NotHolding or OnZoneExit clears it.
			if (Input.GetMouseButton(0))
			{

				if (RectTransformUtility.RectangleContainsScreenPoint(rect, Input.mousePosition)) 
				{
					inZone = true;
				}
				else
				{
					inZone = false;
				}

			}

		}

		#endregion

		#region TrackTouch


		// Ended and Canceled clear the flag. Began, Moved and Stationary set it by whether touch 0
		// lies inside rect, and other touches are ignored.
		if (android && Input.touchCount > 0) 
		{
			
			// handle touch input
			switch(Input.GetTouch(0).phase)
			{
				// touch has began
				case TouchPhase.Began:

					if (RectTransformUtility.RectangleContainsScreenPoint(rect, Input.GetTouch(0).position)) 
					{
						inZone = true;
					}
					else
					{
						inZone = false;
					}

					break;
					
					// touch has ended
				case TouchPhase.Ended:
					
					inZone = false;
					
					break;
									
					// touch is stationary or moving
				case TouchPhase.Moved:
				case TouchPhase.Stationary:

					if (RectTransformUtility.RectangleContainsScreenPoint(rect, Input.GetTouch(0).position)) 
					{
						inZone = true;
					}
					else
					{
						inZone = false;
					}
					
					break;
					
					// touch was cancelled
				case TouchPhase.Canceled:
					
					inZone = false;
					
					break;
					
			}
			
		}
		
		#endregion
	
		}
}
