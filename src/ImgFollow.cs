/*
 * Moves this UI element to the first touch on Android, or to the mouse elsewhere, while
 * TouchZone.hold and TouchZone.inZone are both set, and returns it to the position captured in
 * Start once hold clears. The z coordinate is kept from the current position.
 */
using UnityEngine;

public class ImgFollow : MonoBehaviour
{
    Transform t_;
    Vector3 restPosition;
    bool android;
    RectTransform rekt;
    Vector2 maxBound, minBound;
    void Start()
    {
        t_ = transform;
        restPosition = t_.position;
        android = Application.platform == RuntimePlatform.Android;
        rekt = GetComponent<RectTransform>();
        maxBound = rekt.rect.max;
        minBound = rekt.rect.min;
    }
    void Update()
    {
        if (android)
        {
            if (TouchZone.hold)
            {
                // Holding with the pointer outside the zone leaves the element where it last was.
                if (TouchZone.inZone && Input.touchCount > 0)
                {
                    Vector2 touch = Input.GetTouch(0).position;
                    t_.position = new Vector3(touch.x,touch.y,transform.position.z);
                }
            }
            else t_.position = restPosition;
        }
        else
        {
            if (TouchZone.hold)
            {
                if (TouchZone.inZone)
                {
                    t_.position = new Vector3(Input.mousePosition.x,Input.mousePosition.y,transform.position.z);
                }
            }
            else t_.position = restPosition;

        }
    }
}
