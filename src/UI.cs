/*
 * Runs the in-game HUD and object interaction. Each frame it maps keys to interact, drop, blood
 * flash, suit, pause and crouch actions. InteractButton reads the static tag flags that
 * Tools.Interactable left, then casts again through Tools.RayName to choose an action by the hit
 * object's name. Doors go through a Drawer whose index flips between 0 and 1, and picking up goes
 * through the public Item in item, with the drop button shown while the player holds something.
 * Captions write localized text to cc and block Clear for a few seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class UI : MonoBehaviour,IEventSystemHandler
{
	
	public GameObject openButton;
	public GameObject dropButton;			
	public GameObject skipButton;
	public GameObject crouchButn;
	public GameObject controls;
	public GameObject suitButn;
	public GameObject eye;
	public GameObject bearTrapButton,blkAnim,eye2, pauseScreen,pauseBtn, modPanel;
	
	public Text objectiveTxt,timerTxt,cc;
	[HeaderAttribute("Raycastables")]
	public Animator curAnim;
	public Image blk,bearTrapProg,blood, stateImg;
	public Sprite crouch,stand;
	
	[HideInInspector]
	public bool releasingTrap;

	public Drawer drawer;
	public Item item;
	bool haltClear, crouched;
	Player p;
	RotateCamera rc;
	One one;
	/// <summary>
	/// Any held item unlocks the door on the first interaction; later interactions open or close
	/// it.
	/// </summary>
	bool JdoorLocked = true;

	void Start ()
	{
		// The black overlay is turned on if needed and then faded to transparent over one second.
		if (!blk.gameObject.activeInHierarchy) {blk.gameObject.SetActive(true); blk.CrossFadeAlpha(1,1,false);}
		blk.CrossFadeAlpha(0,1,false);
		p = FindObjectOfType<Player>();
		one = FindObjectOfType<One>();
		dropButton.SetActive(false);
		openButton.SetActive(false);
		suitButn.SetActive(false);

		// drawer cannot be filled until curAnim has been assigned from outside, so a coroutine
		// waits for it.
		StartCoroutine(WaitUntilFirstGrab());
		

	}
	void Update()
	{
		// G interacts, F drops, V flashes blood and Y pauses.
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.G))
		{
			InteractButton();
		}
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.F))
		{
			Drop();
		}
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.V))
		{
			BloodFade();
		}
		
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.H))
		{
			// Starts the Player's FadeForHowLong(2), calls ToggleSuit after the same 2 seconds and
			// hides the suit button.
			StartCoroutine(p.FadeForHowLong(2));
			p.Invoke("ToggleSuit",2);
			suitButn.SetActive(false);
		}
		if(ControlFreak2.CF2Input.GetKeyDown(KeyCode.Y))
			Pause();
		
		#region Crouching
		if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.C)) 
		{
			// Only the state icon changes here, swapping between the crouch and stand sprites.
			crouched = !crouched;
			
			stateImg.sprite = crouched ? crouch : stand;
		}
		#endregion
		if (Tools.Openable && Tools.Item)
			Debug.LogError("both tools and openalbe");
	}
	public void Hold(BaseEventData da)
	{
		releasingTrap = true;
	}
	public void NotHold(BaseEventData da)
	{
		releasingTrap = false;
	}
	public void Drop()
	{
		if (p == null)
			p = FindObjectOfType<Player>();
		// Dropping with nothing held does nothing; otherwise the item is reset and the drop button
		// hides.
		if (p.curItem != null)
		{
			p.curItem.DropReset();
			p.curItem = null;
			dropButton.SetActive(false);
		}
	}
	
	public void InteractButton()
	{

		// p and rc are found on first use; rc supplies the origin transform for the name casts
		// below.
		if (p == null) { p = FindObjectOfType<Player>();}		
		if (rc == null) { rc = p.GetComponent<RotateCamera>();}

		#region ObjectOpening/Closing
		// The flags come from the last Tools.Interactable call, not from a fresh cast.
		if (Tools.Openable)
		{
			// An object named Drawer gets a ToggleDrawer message on curAnim; any other openable
			// object is treated as a door.
			if (Tools.RayName(rc.OriginTransform) == "Drawer")
			{
				curAnim.SendMessage("ToggleDrawer");
			}
			else // 'door'
			{
				// Index 0 fires open and becomes 1, and index 1 fires close and becomes 0; any
				// other value fires nothing, though the sound still plays.
				switch(drawer.index)
				{
					case 0: curAnim.SetTrigger("open"); drawer.index = 1; break;
					case 1: curAnim.SetTrigger("close"); drawer.index = 0; break;
				}
				
				drawer.PlaySound();
			}
			
		}
		#endregion
		
		#region ObjectGrabing
		// Picking up replaces the current item: the held one is dropped first, then item sets
		// itself up and the drop button shows.
		if (Tools.Item && item != null)
		{

			if (p.curItem != null)
				Drop();
			item.Setup();
			dropButton.SetActive(true);
		}
		#endregion
		
		#region OtherThings
		if (Tools.Eventable)
		{
			
			// The hit object's name is found by another 3-unit cast; names not listed here do
			// nothing.
			switch(Tools.RayName(rc.OriginTransform))
			{
				case "fnafButton":
					one.FDoor();
					break;
				case "Gfred" :
					StartCoroutine(p.FadeForHowLong(2));
					p.Invoke("ToggleSuit",2);
					break;
				case "doorPlank": 
				case "doorPlank1": 
				case "doorPlank2":
					// This casts once more, so Tools.lastTransform moves to the object struck by
					// the RayName cast.
					HandleWoodPlanks(Tools.DetectedTransform(rc.OriginTransform,3));
					break;
				// Any held item is placed; its name is not checked.
				case "woodStep": if (p.curItem != null) SetWoodPlank(); 
					break;
				case "door":
					HandleJDoor();
					break;
				case "SafeDoor":
					HandleSafe();
					break;
			}
			
		}
		#endregion
	}

	#region Tools


	void HandleWoodPlanks(Transform woodT)
	{
		// A plank that still has a parent needs the Hammer held; it is then detached, its
		// Rigidbody constraints are removed and it is pushed along world forward with force 150. A
		// plank with no parent is picked up instead.
		if (woodT.parent != null)
		{
			if (p.curItem != null)
			{
				if(p.curItem.name != "Hammer")
				{
					
					Caption("Hammer");
				}
				else
				{
					woodT.name = "doorPlank";
					woodT.SetParent(null);
					woodT.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					woodT.GetComponent<Rigidbody>().AddForce(Vector3.forward * 150);
				}
			}
			else
			{
				
				Caption("Hammer");
			}
			
		}
		else
		{	
			Drop();
			item = woodT.GetComponent<Item>();
			item.Setup();
			dropButton.SetActive(true);
		}
	}
	void SetWoodPlank()
	{		
		// The held plank becomes fixed scenery. Its Rigidbody and the two FallTrig objects are
		// destroyed, it is placed at a fixed local pose beside one.woodRender, the placeholder is
		// hidden and the player's hands are emptied.
		GameObject plank = p.curItem.gameObject;
		Destroy(plank.GetComponent<Rigidbody>());
		Destroy (GameObject.Find("FallTrig"));
		Destroy (GameObject.Find("FallTrig2"));
		plank.transform.SetParent(one.woodRender.transform.parent);
		plank.transform.localPosition = new Vector3(-12.78f,3.41f,-0.78f);
		plank.transform.localRotation = Quaternion.Euler(90,0,0);
		plank.transform.localScale = new Vector3(0.065f,0.42f,0.01f);
		one.woodRender.gameObject.SetActive(false);
		dropButton.SetActive(false);
		p.setWoodPlank = true;
		p.curItem = null;
		if(!plank.GetComponent<BoxCollider>().enabled)
			plank.GetComponent<BoxCollider>().enabled = true;
		// Untagged makes Tools.Interactable report nothing for it from now on.
		plank.transform.tag = "Untagged";
	}

	void HandleSafe()
	{
		if (p.curItem != null)
		{
			// Only an item named SafeKey opens the safe; the animation and collider come from
			// Tools.lastTransform, the object struck by the cast before RayName's.
			if (p.curItem.name == "SafeKey")
			{
				Tools.lastTransform.GetComponent<Animation>().Play("openSafe");
				// With its MeshCollider off, later casts no longer stop on the safe.
				Tools.lastTransform.GetComponent<MeshCollider>().enabled = false;
			}
			else
			{
				Caption("safe");
			}
		}
		else
		{
			Caption("safe");
		}
	}

	void HandleJDoor()
	{
		if(JdoorLocked)
		{
			if (p.curItem == null)
			{
				Caption("JKey");
			}
			else
			{
				// This press only unlocks; the door's Drawer is stored and the Unlocked caption
				// shows, but nothing opens yet.
				JdoorLocked = false;
				drawer = Tools.lastTransform.GetComponent<Drawer>();
				Caption("Un");
			}
			
		}
		else 
		{
			// The assignment sits inside the condition: the Drawer converts to false when
			// lastTransform has none, and then the else branch only prints a message.
			if ((drawer = Tools.lastTransform.GetComponent<Drawer>()))
			{
				
				switch(drawer.index)
				{
					case 0: drawer.anim.SetTrigger("open"); drawer.index = 1; break;
					case 1: drawer.anim.SetTrigger("close"); drawer.index = 0; break;
				}
				
			}
			else 
			{ 
				print("drawer is not equal to latTransfor");
			}
		}
	}

	#endregion

	public void Caption(string captionKey)
	{
		// Captions last 4 seconds by default; the last two keys use 5 and 6.
		float timeOut = 4f;

		haltClear = true;
		// An unknown key leaves cc unchanged but still sets haltClear and restarts the timer.
		switch (captionKey)
		{
			case "Un":
				// Spanish and Portuguese system languages get their own text; every other language
				// gets English.
				switch(Application.systemLanguage)
				{
					case SystemLanguage.Spanish: cc.text = "Desbloqueado"; break;
					case SystemLanguage.Portuguese: cc.text = "Desbloqueado"; break;
					default: cc.text = "Unlocked"; break;
				} 
				break;
			case "safe":
				switch(Application.systemLanguage)
				{
					case SystemLanguage.Spanish: cc.text = "Necesito una clave segura"; break;
					case SystemLanguage.Portuguese: cc.text = "Eu preciso de uma chave segura"; break;
					default: cc.text = "I need a Safe Key"; break;
				} 
				break;
			case "Hammer":
				switch(Application.systemLanguage)
				{
					case SystemLanguage.Spanish: cc.text = "Necesito un martillo"; break;
					case SystemLanguage.Portuguese: cc.text = "Eu preciso de um martelo"; break;
					default: cc.text = "I need a hammer"; break;
				} 
				break;
			case "JKey":
				switch(Application.systemLanguage)
				{
					case SystemLanguage.Spanish: cc.text = "Necesito una llave de la cárcel"; break;
					case SystemLanguage.Portuguese: cc.text = "Eu preciso de uma chave de cadeia"; break;
					default: cc.text = "I need a Jail Key"; break;
				} 
				break;
			case "baldi":
				switch(Application.systemLanguage)
				{
				case SystemLanguage.Spanish: cc.text = "Baldi: alguien me ayude"; break;
				case SystemLanguage.Portuguese: cc.text = "Baldi: Alguém me ajude"; break;
				default: cc.text = "Baldi : Someone help me"; break;
				} 
				break;
			case "baldi1":
				switch(Application.systemLanguage)
				{
				case SystemLanguage.Spanish: cc.text = "Baldi: Sácame de aquí."; break;
				case SystemLanguage.Portuguese: cc.text = "Baldi: Me tire daqui."; break;
				default: cc.text = "Baldi : Get me out of here."; break;
				} 
				
				break;
			case "baldi2":
				timeOut = 5f;
				switch(Application.systemLanguage)
				{
				case SystemLanguage.Spanish: cc.text = "Baldi: ¡Gracias por salvarme!"; break;
				case SystemLanguage.Portuguese: cc.text = "Baldi: Obrigado por me salvar!"; break;
				default: cc.text = "Baldi : Thank you for saving me!"; break;
				} 
				break;
			case "baldi3":
				timeOut = 6f;
				switch(Application.systemLanguage)
				{
				case SystemLanguage.Spanish: cc.text = "Baldi: ¡Ahora es el momento de hacer pagar a la abuela!"; break;
				case SystemLanguage.Portuguese: cc.text = "Baldi: Agora é hora de fazer a vovó pagar!"; break;
				default: cc.text = "Baldi : Now is time to make Granny pay!"; break;
				} 
				break;
		}
		// Invoke uses scaled time, so the block does not expire while paused. An earlier caption's
		// pending ChangeHalt is cancelled, so it cannot end this caption's block early.
		CancelInvoke("ChangeHalt");
		Invoke("ChangeHalt",timeOut);
		
	}
	
	void ChangeHalt() { haltClear = false; }

	public void Pause()
	{
		// The screen's active state decides the direction: showing it sets timeScale to 0, and
		// hiding it sets it back to 1.
		if (pauseScreen.activeInHierarchy)
		{
			pauseScreen.SetActive(false);
			Time.timeScale = 1;
		}
		else
		{
			pauseScreen.SetActive(true);
			Time.timeScale = 0;
		}
	}
	
	public void Clear()
	{
		// While a caption's block is active Clear does nothing, so a caption stays up for its full
		// timeout.
		if(!haltClear)
		cc.text = string.Empty;
	}
	
	public void MainMenu()
	{
		// timeScale carries over into the next scene, so it is restored before the menu loads.
		Time.timeScale = 1;
		SceneManager.LoadScene("Menu");
	}

	public void BloodFade()
	{
		if (!blood.gameObject.activeInHierarchy) { blood.gameObject.SetActive(true); }
		// The overlay snaps to opaque at once, then fades out over 1.5 seconds.
		blood.CrossFadeAlpha(1, 0, false);	blood.CrossFadeAlpha(0, 1.5f, false);
	}

	public void Modd()
	{
		// The panel shows only once: the Mod key is saved in PlayerPrefs and outlasts the session.
		if (!PlayerPrefs.HasKey("Mod"))
		{
			modPanel.SetActive(true);
			PlayerPrefs.SetInt("Mod",1);
		}
	}

	IEnumerator WaitUntilFirstGrab()
	{
		// Checks once per frame until curAnim is set, then takes its Drawer; if there is none,
		// drawer stays null.
		while(curAnim == null){yield return null;}
		
		drawer = curAnim.GetComponent<Drawer>();
	}

}
