/*
 * Handles the player walking into and out of a gym equipment object's trigger. On entry, it
 * switches on this object's tag. A case goes ahead only when the player's currentEquipment is set
 * and for most tags carries the same tag, the matching PlayerController exercise flag is not yet
 * set, and energy and hunger meet that tag's thresholds. It then sets the flag, moves the player
 * to a named child play point, plays a shared particle effect above it and stores a state ID in
 * PlayerPrefs. On exit it restores the navmesh cut, bar, gravity and height and resets
 * PlayerController. Start must have cached the player references before any trigger event arrives.
 */
using UnityEngine;
using Pathfinding;

public class EquipmentCollision : MonoBehaviour 
{
	/// <summary>
	/// Shared game state read here: isVisitingOthersGym, PlayerEnergy and PlayerHunger.
	/// </summary>
	SingletonClass gameManagerRef = SingletonClass.GetInstance();
	
	/// <summary>
	/// Set on any trigger entry and cleared on any exit, whatever the other collider is. Read
	/// through getIsCollidedWithOtherObject.
	/// </summary>
	public bool collidedwithOtherEquipment=false;
	public int equipmentType;//1 - Bad, 2 - Good
	public GameObject healthBar;
	private GameObject playerObj;
	private PlayerController scriptObj;
	public GameObject matPopup;
	public GameObject bar;
	public bool isEquipmentAddedToGame = true;
	public bool isEquipmentPlacedBeforeSave = true;
	/// <summary>
	/// One scene object, found by name in Start. Every equipment entry moves it and replays it.
	/// </summary>
	private GameObject ParticleEffectPrefab;
	
	// Use this for initialization
	void Start () {
		//Set the collision box to avoid navmesh cutting issue
		transform.position = transform.position + Vector3.forward;
		transform.position = transform.position - Vector3.forward;

		// GameObject.Find returns null when no active object has this name, and the next line
		// would then throw.
		playerObj = GameObject.Find("PlayerObject");
		scriptObj = playerObj.GetComponent<PlayerController>();
		ParticleEffectPrefab = GameObject.Find("greenFireExplosion").gameObject;
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Runs for every collider entering, so the flag below is set before the player check.
		print("Entering into collision detection system");
		collidedwithOtherEquipment = true;
		
		// Only the player counts, and only once PlayerController.isPlayerVisibleFirsttime is
		// false.
		if(other.gameObject.CompareTag("Player") && !scriptObj.isPlayerVisibleFirsttime){
			
			print("Entering into Equipment ->> "+other.name);
			
			// Starts as the equipment's own position. Each case replaces it with the position of
			// its play-point child.
			Vector3 pos = gameObject.gameObject.transform.position;
			
			// Tags with no case here do nothing beyond the flag set above.
			switch(gameObject.gameObject.tag)
			{
			case "Dumbell":
				print ("inside DumbellTag before isf");
				// Dumbell checks the preconditions in two steps and logs in between. Unlike most
				// cases, it records dumbellObj and animationStepNumber and leaves
				// parentEquipmentTransform unchanged.
				if(scriptObj.currentEquipment != null  && checkCanDoThisAction())
				{
					print (" DumbellTag Before do Excercese" + scriptObj.isDumbell+" ->> "+ gameManagerRef.isVisitingOthersGym+" ->> "+ scriptObj.currentEquipment.transform.CompareTag("Dumbell")+" ->> "+scriptObj.currentEquipment.tag);
					if(!scriptObj.isDumbell && !gameManagerRef.isVisitingOthersGym && scriptObj.currentEquipment.transform.CompareTag("Dumbell"))
					{
						print ("inside DumbellTag "+scriptObj.player.name);
						scriptObj.isDumbell = true;
						scriptObj.animationStepNumber = 1;
						scriptObj.dumbellObj = gameObject;
						
						Transform[]animtransform = scriptObj.player.GetComponentsInChildren<Transform>(); 
						scriptObj.baseFloorObj.SendMessage("unlockAchievement","Use the Dumbbell curl");
						// FindChild returns null when the child is missing, so the prefab must
						// contain this named child or .position throws.
						pos = transform.FindChild("DumbellPlayPoint").position;
						
						playerObj.transform.position = pos;
						
						// Raised only after the player is placed, so only the effect sits higher.
						// A play point at y 0 puts the player at 0 and the effect at 2.
						pos.y+=2;

						//Animation Setup for preExercise animation.
						ParticleEffectPrefab.transform.position = pos;
						ParticleEffectPrefab.particleSystem.Play();

						// State IDs stored by the cases: Cycle 1, Threadmill 2, Chinups 3,
						// LegPress 4, PunchBag 5, ShoulderPress 6, Situps 7, Squats 8, BenchPress
						// 9, Bed 10, Dumbell 11, WaterPool 14.
						PlayerPrefs.SetInt("CurrentStateID",11);
					}
					
				}
				break;
			case "BenchPress":
				if(scriptObj.currentEquipment != null && checkCanDoThisAction() && !scriptObj.isBenchPress && !gameManagerRef.isVisitingOthersGym && scriptObj.currentEquipment.transform.CompareTag("BenchPress"))
				{
					print ("inside benchpress");
					if(!gameManagerRef.isVisitingOthersGym && bar)
					{
						// Hides the bar while the player uses the equipment. OnTriggerExit and
						// EnableBar show it again.
						bar.SetActive(false);
					}
					scriptObj.parentEquipmentTransform = transform;
					scriptObj.isBenchPress = true;
					
					
					scriptObj.baseFloorObj.SendMessage("unlockAchievement","Use Bench Press");

					pos = transform.FindChild("BenchPressPlayPoint").position;
					playerObj.transform.position = pos;
					pos.y+=2;

					//Animation Setup for preExercise animation.
					ParticleEffectPrefab.transform.position = pos;
					ParticleEffectPrefab.particleSystem.Play();

					PlayerPrefs.SetInt("CurrentStateID",9);
				}
				break;
				
			case "Squats":
				if(scriptObj.currentEquipment != null && checkCanDoThisAction() && !scriptObj.isSquats && !gameManagerRef.isVisitingOthersGym && scriptObj.currentEquipment.transform.CompareTag("Squats"))
				{
					print ("inside Squats");
					if(!gameManagerRef.isVisitingOthersGym && bar)
					{
						bar.SetActive(false);
					}
					scriptObj.parentEquipmentTransform = transform;
					scriptObj.isSquats = true;
					// Squats and Dumbell are the only cases here that set animationStepNumber.
					scriptObj.animationStepNumber = 1;
					
					Transform[]animtransform = gameObject.GetComponentsInChildren<Transform>(); 
					GameObject squat = null;
					// Each child named "Bar" is assigned in turn, so the last one found wins. With
					// none, scriptObj.squat keeps its old value.
					foreach(Transform child in animtransform)
					{
						if(child.gameObject.name=="Bar")
						{ 
							scriptObj.squat = child.gameObject;
							print("found hand position");
						}
					}
					
					scriptObj.baseFloorObj.SendMessage("unlockAchievement","Use squats");
					
					pos = transform.FindChild("SquatsPlayPoint").position;
					
					playerObj.transform.position = pos;
					// Gravity is zeroed so the player holds the play-point height during the
					// exercise.
					scriptObj.gravity = 0.0f;
					pos.y+=2;

					//Animation Setup for preExercise animation.
					ParticleEffectPrefab.transform.position = pos;
					ParticleEffectPrefab.particleSystem.Play();

					PlayerPrefs.SetInt("CurrentStateID",8);
				}
				break;
			case  "Situps":
				if(scriptObj.currentEquipment != null && checkCanDoThisAction() && !scriptObj.isSitups && !gameManagerRef.isVisitingOthersGym && scriptObj.currentEquipment.transform.CompareTag("Situps"))
				{
					print ("inside Situps");
					scriptObj.parentEquipmentTransform = transform;
					scriptObj.isSitups = true;
					pos = transform.FindChild("SitUpsPlayPoint").position;
					playerObj.transform.position = pos;
					// The player's local height is set per exercise: Situps 0.3, ShoulderPress
					// 0.25, LegPress 0.3, Chinups 0.2. OnTriggerExit puts it back to 0.
					Vector3 mypos = scriptObj.player.transform.localPosition;
					mypos.y = 0.3f;
					scriptObj.player.transform.localPosition = mypos;
					
					pos.y+=2;

					ParticleEffectPrefab.transform.position = pos;
					ParticleEffectPrefab.particleSystem.Play();
					
					PlayerPrefs.SetInt("CurrentStateID",7);
					
				}
				break;
			case "ShoulderPress":
				if(scriptObj.currentEquipment != null && checkCanDoThisAction() && !scriptObj.isSholderPress && !gameManagerRef.isVisitingOthersGym && scriptObj.currentEquipment.transform.CompareTag("ShoulderPress"))
				{
					print ("inside SholderPress");
					scriptObj.parentEquipmentTransform = transform;
					scriptObj.isSholderPress = true;
					scriptObj.shoulderpress = gameObject;
					// Sets the equipment's own Animation to loop for the length of the exercise.
					// The same is done for LegPress and Cycle.
					scriptObj.shoulderpress.animation.wrapMode = WrapMode.Loop;
					
					scriptObj.baseFloorObj.SendMessage("unlockAchievement","Use shoulder press");
					
					pos = transform.FindChild("SholderPressPlayPoint").position;
					
					playerObj.transform.position = pos;
					Vector3 mypos = scriptObj.player.transform.localPosition;
					mypos.y = 0.25f;
					scriptObj.player.transform.localPosition = mypos;
					pos.y+=2;

					ParticleEffectPrefab.transform.position = pos;
					ParticleEffectPrefab.particleSystem.Play();

					PlayerPrefs.SetInt("CurrentStateID",6);
				}
				break;
				
			case  "LegPress":
				if(scriptObj.currentEquipment != null  && checkCanDoThisAction())
				{
					print(" LegPress Before do Excercese" + scriptObj.isLegPress 
					                    +" ->> "+ gameManagerRef.isVisitingOthersGym+" ->> "+ scriptObj.currentEquipment.transform.CompareTag("LegPress"));
					// LegPress logs its flag, visiting state and tag match before testing them
					// together.
					if(!scriptObj.isLegPress && !gameManagerRef.isVisitingOthersGym && scriptObj.currentEquipment.transform.CompareTag("LegPress"))
					{
						print ("inside LegPress");
						scriptObj.parentEquipmentTransform = transform;
						scriptObj.isLegPress = true;
						scriptObj.legpress = gameObject;
						scriptObj.legpress.animation.wrapMode = WrapMode.Loop;
						
						pos = transform.FindChild("LegPressPlayPoint").position;
						
						playerObj.transform.position = pos;
						Vector3 mypos = scriptObj.player.transform.localPosition;
						mypos.y = 0.3f;
						scriptObj.player.transform.localPosition = mypos;
						pos.y+=2;

						ParticleEffectPrefab.transform.position = pos;
						ParticleEffectPrefab.particleSystem.Play();
						PlayerPrefs.SetInt("CurrentStateID",4);
					}
				}
				break;
				
			case "Chinups":
				if(scriptObj.currentEquipment != null && checkCanDoThisAction() && !scriptObj.isChinups && !gameManagerRef.isVisitingOthersGym && scriptObj.currentEquipment.transform.CompareTag("Chinups"))
				{
					print ("inside Chinups");
					scriptObj.parentEquipmentTransform = transform;
					scriptObj.isChinups = true;
					
					pos = transform.FindChild("ChinUpsPlayPoint").position;
					
					playerObj.transform.position = pos;
					Vector3 mypos = scriptObj.player.transform.localPosition;
					mypos.y = 0.2f;
					scriptObj.player.transform.localPosition = mypos;
					pos.y+=2;

					ParticleEffectPrefab.transform.position = pos;
					ParticleEffectPrefab.particleSystem.Play();

					PlayerPrefs.SetInt("CurrentStateID",3);
				}
				break;
			case "Cycle":
				if(scriptObj.currentEquipment != null && checkCanDoThisAction() && !scriptObj.isByCycle && !gameManagerRef.isVisitingOthersGym && scriptObj.currentEquipment.transform.CompareTag("Cycle"))
				{
					print ("inside ByCycle");
					scriptObj.parentEquipmentTransform = transform;
					scriptObj.isByCycle = true;
					scriptObj.cycle = gameObject;
					scriptObj.cycle.animation.wrapMode = WrapMode.Loop;
					pos = transform.FindChild("ByCyclePlayPoint").position;
					
					playerObj.transform.position = pos;
					pos.y+=2;

					ParticleEffectPrefab.transform.position = pos;
					ParticleEffectPrefab.particleSystem.Play();
					PlayerPrefs.SetInt("CurrentStateID",1);
				}
				break;
			case "Bed":
				// Bed skips both checkCanDoThisAction and the visiting-gym test. Only the tag
				// match and the isBed flag gate it.
				if(scriptObj.currentEquipment != null && !scriptObj.isBed && scriptObj.currentEquipment.transform.CompareTag("Bed"))
				{
					print ("inside Bed");
					scriptObj.parentEquipmentTransform = transform;
					scriptObj.isBed = true;
					
					scriptObj.baseFloorObj.SendMessage("unlockAchievement","Put character to sleep");
					pos = transform.FindChild("BedPlayPoint").position;
					
					playerObj.transform.position = pos;
					pos.y+=2;
					scriptObj.gravity = 0;
					ParticleEffectPrefab.transform.position = pos;
					ParticleEffectPrefab.particleSystem.Play();
					
					PlayerPrefs.SetInt("CurrentStateID",10);
					
				}
				break;
			case "Threadmill":
				if(scriptObj.currentEquipment != null && checkCanDoThisAction() && !scriptObj.isThreadMill && !gameManagerRef.isVisitingOthersGym && scriptObj.currentEquipment.transform.CompareTag("Threadmill"))
				{
					print ("inside ThreadMil");
					scriptObj.parentEquipmentTransform = transform;
					scriptObj.isThreadMill = true;
					pos = transform.FindChild("ThreadMillPlayPoint").position;
					
					playerObj.transform.position = pos;
					pos.y+=2;

					ParticleEffectPrefab.transform.position = pos;
					ParticleEffectPrefab.particleSystem.Play();
					
					PlayerPrefs.SetInt("CurrentStateID",2);
				}
				break;
				
			case  "PunchBag":
				if(scriptObj.currentEquipment != null  && checkCanDoThisAction()  )
				{
					print(" PunchBag Before do Excercese" + scriptObj.isPunchBag +" ->> "+ gameManagerRef.isVisitingOthersGym+" ->> "+ scriptObj.currentEquipment.transform.CompareTag("PunchBag"));
					// PunchBag, unlike the other exercises, does not test isVisitingOthersGym.
					if(!scriptObj.isPunchBag && scriptObj.currentEquipment.transform.CompareTag("PunchBag"))
					{
						print ("inside punch bag");
						scriptObj.parentEquipmentTransform = transform;
						scriptObj.isPunchBag = true;
						scriptObj.punchBag = gameObject;
						
						pos = transform.FindChild("PunchBagPlayPoint").position;
						
						playerObj.transform.position = pos;
						pos.y+=2;

						ParticleEffectPrefab.transform.position = pos;
						ParticleEffectPrefab.particleSystem.Play();
						
						PlayerPrefs.SetInt("CurrentStateID",5);
					}
				}
				break;
			
			case "WaterPool":
				print("before Waterpool Trigger");
				// WaterPool needs only a non-null currentEquipment and the thresholds, energy and
				// hunger both at least 10. It sets no PlayerController flag and checks no tag
				// match.
				if(scriptObj.currentEquipment != null && checkCanDoThisAction())
				{
					print ("inside Waterpool Trigger");
					pos = transform.FindChild("StartPoint").position;
					playerObj.transform.position = pos;
					pos.y+=2;

					ParticleEffectPrefab.transform.position = pos;
					ParticleEffectPrefab.particleSystem.Play();
					
					PlayerPrefs.SetInt("CurrentStateID",14);
				}
				break;
			} 
			
			
		}
	}
	
	/// <summary>
	/// The player leaving any equipment undoes the entry changes: the navmesh cut is re-enabled,
	/// the bar is shown, the local height is reset to 0, and the mat popup is closed before
	/// PlayerController resets.
	/// </summary>
	void OnTriggerExit(Collider other) 
	{
		// Cleared before the player check, so any collider leaving resets it.
		collidedwithOtherEquipment = false;
		if(!other.gameObject.CompareTag("Player"))
			return;

		// Uses the Pathfinding NavmeshCut on this object, which must be present or GetComponent
		// returns null and this line throws.
		if(!GetComponent<NavmeshCut>().enabled)
		{
			GetComponent<NavmeshCut>().enabled = true;
		}
		
		scriptObj.isEquipmentPoint = false;
		
		if(gameManagerRef.isVisitingOthersGym)
		{
			// Stops a coroutine started by the string name "startStealing" on this component, only
			// in visiting mode.
			StopCoroutine("startStealing");
		}
		
		if(bar)
		{
			bar.SetActive(true);
		}
		
		// Matches the object's name, not its tag as OnTriggerEnter does, so Bed equipment must
		// also be named "Bed". It restores gravity to 20.
		if(gameObject.gameObject.name=="Bed")
		{
			print(" ON Bed Exit Gravity"+scriptObj.gravity);
			scriptObj.gravity = 20f;
		}
		
		// The name checked here is "Waterpool", while the entry case matches the tag "WaterPool".
		if(gameObject.gameObject.name=="Waterpool")
		{
			// Puts the StartPoint marker back at (0, 0.01, 0) in the pool's own space. The next
			// pool entry places the player there.
			transform.FindChild("StartPoint").localPosition = new Vector3(0,0.01f,0);
		}
		
		// Clears the per-exercise local height set on entry.
		Vector3 mypos = scriptObj.player.transform.localPosition;
		mypos.y = 0;
		scriptObj.player.transform.localPosition = mypos;
		// The mat popup is closed before PlayerController.Reset runs.
		scriptObj.closePopupForMat();
		scriptObj.Reset();
	}
	
	public bool getIsCollidedWithOtherObject()
	{
		// Returns true from any trigger entry until the next exit.
		return collidedwithOtherEquipment;
	}
	
	public void EnableHealthBar()
	{
		if(healthBar)
		{
			//Enables health bar only when its visiting mode, not in play mode.
			if(gameManagerRef.isVisitingOthersGym)
			{
				print ("Enabling healthbar");
				healthBar.SetActive(true);
			}
			else
			{
				// Outside visiting mode, calling this hides the bar. Nothing happens when
				// healthBar is unassigned.
				healthBar.SetActive(false);
			}
		}
	}
	
	public void DisableHealthBar()
	{
		if(healthBar)
		{
			// Nothing happens when healthBar is unassigned.
			healthBar.SetActive(false);
		}
	}
	
	public void EnableBar()
	{
		if(bar)
		{
			// Re-shows the bar that the BenchPress and Squats entries hide.
			bar.SetActive(true);
		}
	}
	
	/// <summary>
	/// Returns true only when both the energy and hunger thresholds for this object's tag are met,
	/// each checked with &gt;=. For example, Threadmill with energy 8 and hunger 5 gives energyOK
	/// true and hungerOK false, so false. Untagged or unknown tags return false.
	/// </summary>
	private bool checkCanDoThisAction()
	{
		bool energyOK = false;
		bool hungerOK = false;
		bool canDoBody = false;
		switch (gameObject.gameObject.tag) 
		{
		case "Threadmill":
			if(gameManagerRef.PlayerEnergy >=8 )
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=6 )
			{
				hungerOK=true;
			}
			break;
		case "Cycle":
			if(gameManagerRef.PlayerEnergy >=6 )
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=5 )
			{
				hungerOK=true;
			}
			break;
		case "Chinups":
			if(gameManagerRef.PlayerEnergy >=5 )
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=5 )
			{
				hungerOK=true;
			}
			break;
		case "LegPress":
			// The energy flag here also requires hunger >= 6, the same as the hunger check below.
			// The result therefore needs energy >= 5 and hunger >= 6.
			if(gameManagerRef.PlayerEnergy >=5 && gameManagerRef.PlayerHunger >=6 )
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=6 )
			{
				hungerOK=true;
			}
			break;
		case "ShoulderPress":
			if(gameManagerRef.PlayerEnergy >=5 )
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=5 )
			{
				hungerOK=true;
			}
			break;
		case "Situps":
			if(gameManagerRef.PlayerEnergy >=5 )
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=4 )
			{
				hungerOK=true;
			}
			break;
		case "Squats":
			if(gameManagerRef.PlayerEnergy >=5 )
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=7 )
			{
				hungerOK=true;
			}
			break;
		case "BenchPress":
			if(gameManagerRef.PlayerEnergy >=5 )
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=6 )
			{
				hungerOK=true;
			}
			break;
		case "Dumbell":
			if(gameManagerRef.PlayerEnergy >=5 )
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=4 )
			{
				hungerOK=true;
			}
			break;
		case "PunchBag":
			if(gameManagerRef.PlayerEnergy >=5 )
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=8 )
			{
				hungerOK=true;
			}
			break;
		case "Bed":
			// Only energy is tested for Bed and hungerOK stays false, so this returns false for
			// Bed. The Bed entry path does not call it.
			if(gameManagerRef.PlayerEnergy >=0)
			{
				energyOK=true;
			}
			break;
		case "WaterPool":
			// WaterPool has the highest thresholds, 10 for both energy and hunger.
			if(gameManagerRef.PlayerEnergy >=10)
			{
				energyOK=true;
			}
			if(gameManagerRef.PlayerHunger >=10 )
			{
				hungerOK=true;
			}
			break;
		default:
			//unspecified tag
			break;
		}
		// Both flags must be true. A tag that sets only one still yields false.
		if(energyOK && hungerOK)
		{
			canDoBody = true;
		}
		return canDoBody;  
	}
}
