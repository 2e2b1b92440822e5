/*
 * When a collider tagged TagName enters the trigger, it sends Message to GO, which defaults to the
 * object named Manager, and it destroys itself if destroy is set. On exit it sends MessageLeave,
 * unless that message is empty or destroy is set.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class TriggerMessage : MonoBehaviour {
	public string Message, MessageLeave;
	public string TagName = "Player";
	public GameObject GO;
	public bool destroy;
	
	[HideInInspector]
	public bool NoExitMSG;

	void Start()
	{
		if (GO == null)
			GO = GameObject.Find("Manager");
		// A destroyed trigger never reaches an exit, and an empty exit message would have nothing
		// to send.
		if (string.IsNullOrEmpty(MessageLeave) || destroy)
			NoExitMSG = true;
	}
	
	void OnTriggerEnter(Collider col)
	{

		if (col.CompareTag(TagName))
		{

			GO.SendMessage(Message);
			if (destroy)
				Destroy (gameObject);
		}
		
	}
	
	void OnTriggerExit(Collider col)
	{
		if (!NoExitMSG)
		{
			
			if (col.CompareTag(TagName))
			{
				GO.SendMessage(MessageLeave);
			}
		}
		
}
}
