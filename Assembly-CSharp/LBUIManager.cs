/*
 * Drives the heads-up display and the menus from one MonoBehaviour. Start looks up scene objects
 * and restores the sound and music toggles from PlayerPrefs. Update then copies coins, food counts
 * and the four player stats from the shared SingletonClass state into text meshes and progress
 * bars every frame, and turns taps on tagged colliders into chat and crew calls on _GameSaveLoad.
 * The other methods are button handlers that show or hide pages, either by scale or by sliding
 * them with the ScreenTransform coroutine to per-scene coordinates chosen by scenetypeNumber.
 * Flags such as isUIOpened, isFridgeOpened, isVSPopupOpened, ispopout and issettingsout record
 * which overlays are up and gate the handlers that would open others; in tutorial mode several
 * handlers only advance tutorialStep at one set step. Paid gym access is kept as DateTime.ToBinary
 * strings that the buy methods extend and CheckSavedTimeIsGreaterThanCurrentTime compares with the
 * local clock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// As a MonoBehaviour this has to sit on a scene object. Unity calls Start once before the first
/// Update, and every coroutine started here stops if that object is disabled or destroyed,
/// including page slides that are only part done.
/// </summary>
public class LBUIManager : MonoBehaviour
{	
	/// <summary>
	/// Update casts each tap through this camera, so it needs a value before the first tap; if it
	/// is null, ScreenPointToRay throws on the first mouse-down.
	/// </summary>
	public Camera camera;
	
	/// <summary>
	/// Real-time stamps taken from Time.realtimeSinceStartup; Update subtracts the previous stamp
	/// from the current one to get deltaTime and then moves the current stamp into
	/// _timeAtLastFrame.
	/// </summary>
	float _timeAtLastFrame;
	float _timeAtCurrentFrame;
	float deltaTime;
	
	AnimationState _currState;
	AnimationState _currStates;
	
	bool isPlaying;
	float _startTime;
	float _accumTime;
	
	private GameObject gameModeScript;
	private GameObject SettingButton;
	/// <summary>
	/// Settings panel that settingButton slides on its y axis; hideUIInGamePlay switches it off
	/// only when it is out, and showUIInGamePlay always switches it back on.
	/// </summary>
	public GameObject SettingOptions;
	/// <summary>
	/// Chat window that windowpopOut slides on its x axis; it is also switched off with the rest of
	/// the HUD when a battle starts.
	/// </summary>
	public GameObject Window;
	private GameObject homeButton;
	private GameObject restartButton;
	private GameObject longboardText;
	public GameObject battlelogBackground;
	public GameObject inboxBackground;
	public GameObject topcrewBackground;
	public GameObject topplayerBackground;
	public GameObject searchCrewBackground;
	private tk2dUIToggleButton Achievements;
	private GameObject tasks;
	private tk2dUIToggleButton shop;
	private GameObject currentScreen;
	private GameObject currentScreen1;
	private GameObject currentScreen2;
	/// <summary>
	/// The three chat-panel contents. chatwindow, Logwindow and Leaderboardwindow each activate one
	/// of them and deactivate the other two, so exactly one is active after any of those calls.
	/// </summary>
	public GameObject chatContent;
	public GameObject logContent;
	public GameObject leaderboardContent;
	/// <summary>
	/// Toggle objects whose tk2dUIToggleButton is turned off in Start when the stored preference
	/// reads 1.
	/// </summary>
	public GameObject soundButton;
	public GameObject musicButton;
	private GameObject backgroundMusic;
	/// <summary>
	/// Full-screen pages slid on y between 0 (on screen) and 1000 (off screen) by the show and
	/// close handlers.
	/// </summary>
	public GameObject achievementsBgPage;
	public GameObject gymShopBgPage;
	public GameObject worldBgPage;
	/// <summary>
	/// Crew and global chat backgrounds and tab buttons, found by tag in Start and shown or hidden
	/// by setting their scale to one or zero.
	/// </summary>
	GameObject crewBackground;
	GameObject globalBackground;
	GameObject createCrewBackground;
	GameObject joinCrewBackground;
	public GameObject joingrouppage;
	public GameObject createGrouppage;
	public GameObject createJoinObject;
	public GameObject showCrewDetailsObject;
	public GameObject messageObject;
	GameObject  crewBtn;
	GameObject globalBtn;
	bool canMute = true;
	/// <summary>
	/// Taken from SingletonClass.GetInstance when the component is constructed, before Start runs;
	/// every stat, coin, tutorial and gym-access value in this class is read and written through
	/// this one reference.
	/// </summary>
	SingletonClass gameManagerRef = SingletonClass.GetInstance();
	/// <summary>
	/// Shop sub-pages. Each slides to x 0 when shown while gymShopBgPage moves aside, and to x 1500
	/// when closed or when closeallshopPages resets them.
	/// </summary>
	public GameObject foodPage;
	public GameObject getmorecreditPage;
	public GameObject gymequipmentsPage;
	public GameObject decorativeitemsPage;
	public GameObject extraItemsPage;
	public GameObject avatarSelectionPage;
	/// <summary>
	/// Avatar category pages, swapped in and out against avatarSelectionPage rather than against
	/// the shop background.
	/// </summary>
	public GameObject Male_Chars;
	public GameObject FeMale_Chars;
	public GameObject Atheletic_Chars;
	public GameObject Other_Chars;
	/// <summary>
	/// Bars whose animation is run by a ProgressMenu component on the same object; Update hands
	/// each bar its start and target values in the 0 to 1 range.
	/// </summary>
	public tk2dUIProgressBar fatBar;
	public tk2dUIProgressBar xpBar;
	public tk2dUIProgressBar muscleBar;
	public tk2dUIProgressBar energyBar;
	public GameObject showgroupscrollpg;
	public GameObject crewpage;
	public GameObject globalpage;
	
	//Settings and popout positions.
	bool issettingsout = false;
	bool issettingsin = false;
	/// <summary>
	/// True while the chat window is out; windowpopOut flips it and Update copies it into the arrow
	/// toggle every frame.
	/// </summary>
	bool ispopout = false;
	bool ispopin = false;
	
	/// <summary>
	/// Coin text rewritten from PlayerCoins and committed every frame by Update.
	/// </summary>
	public tk2dTextMesh coinPoint;
	
	int coinValue;
	
	/// <summary>
	/// The achievements, shop, world and gym handlers act only while this is 0.
	/// </summary>
	int objTabActive;
	
	AudioListener listener;
	private float volume;
	
	/// <summary>
	/// Stored on/off flags loaded from PlayerPrefs in Start; a key that was never saved reads as 0,
	/// which these flags treat as on.
	/// </summary>
	int soundActive;
	int musicActive;
	
	/// <summary>
	/// Found by name in Start; hideUIInGamePlay switches the two bottom buttons off, and
	/// showUIInGamePlay switches them and the progress bar on.
	/// </summary>
	private GameObject leftButton;
	private GameObject rightButton;
	private GameObject progressbar;
	
	/// <summary>
	/// Battle-mode root object, enabled by EnterBattle and disabled by backFromBattleButton.
	/// </summary>
	public GameObject Battle;
	public tk2dUIProgressBar securityGuardHealth;
	
	/// <summary>
	/// Tab toggles looked up by name each time their tab opens and then set on so the tab shows as
	/// selected.
	/// </summary>
	tk2dUIToggleButton globalbutton;
	tk2dUIToggleButton topcrewbutton;
	tk2dUIToggleButton battlelogbutton;
	
	/// <summary>
	/// Tabs set by createGroupWindow so that create shows as selected and join does not.
	/// </summary>
	public tk2dUIToggleButton createCrewButton;
	public tk2dUIToggleButton joinCrewButton;
	/// <summary>
	/// Food counters refreshed by Update only while another player's gym is being visited.
	/// </summary>
	public tk2dTextMesh iceCreamCount;
	public tk2dTextMesh cakeCount;
	public tk2dTextMesh opponentName;
	public GameObject _displayOptions;
	/// <summary>
	/// Found on the BaseFloor object in Start. Saving, loading, chat, crew, leaderboard and coin
	/// changes all go through it, some by direct call and some by SendMessage.
	/// </summary>
	_GameSaveLoad _gamesaveload;
	
	/// <summary>
	/// Latest stat values read by Update from the shared state; each frame overwrites them before
	/// they are scaled for the bars.
	/// </summary>
	float muscle;
	float fat;
	float energy;
	float xp;
	
	/// <summary>
	/// Arrow toggle that Update keeps in step with ispopout.
	/// </summary>
	public tk2dUIToggleButton arrow;
	
	private GameObject settings;
	/// <summary>
	/// Edit buttons played in and out by showButtons; how many of them run depends on the tag of
	/// the selected equipment.
	/// </summary>
	public GameObject move;
	public GameObject rotate;
	public GameObject info;
	public GameObject update;
	public GameObject delete;
	
	
	/// <summary>
	/// Last bar values Update handed to ProgressMenu, in 0 to 1 units. They start at 0, and a new
	/// value is stored only after it has been handed over as the animation target.
	/// </summary>
	float lastFatBarValue;
	float lastEnergyBarValue;
	float lastMuscleBarValue;
	float lastXpBarValue;
	
	/// <summary>
	/// Set from PlayerCoins in Start and lowered by Update each time coins fall below it; a rise
	/// never raises it.
	/// </summary>
	int lastCoinValue;
	/// <summary>
	/// Glow objects switched on by Update when their stat changes and switched off four seconds
	/// later by Forsometime.
	/// </summary>
	public GameObject fatGlow;
	public GameObject energyGlow;
	public GameObject xpGlow;
	public GameObject muscleGlow;
	//Pop Up for food items. 
	private GameObject foodpopup;
	/// <summary>
	/// Stat objects passed to moveParticle when the matching value changes; they are found by name
	/// in Start.
	/// </summary>
	private GameObject energyObj;
	private GameObject fatObj;
	private GameObject muscleObj;
	private GameObject xpObj;
	private GameObject coinObj;
	/// <summary>
	/// Timer object shown and hidden by scale; its Timer component is started by startTimer and
	/// stopped by endbattleButton.
	/// </summary>
	private GameObject TimerObject;
	public GameObject target;
	public GameObject particleobj;
	private GameObject particlesystem;
	private bool particle;
	/// <summary>
	/// Eat popup with its two count labels; enableEatPopUpScreen fills the labels and shows the
	/// popup, and eatCakeAndIceCream or removeCakeAndIceCream hides it.
	/// </summary>
	public tk2dSprite eatPopUpScreen;
	public tk2dTextMesh popupCakeCount;
	public tk2dTextMesh popupIcecreamCount;

	/// <summary>
	/// Lock overlays for the three gyms, hidden by unlockWorldGyms according to the gym id.
	/// </summary>
	public tk2dSprite worldGymLocked;
	public tk2dSprite boxingGymLocked;
	public tk2dSprite swimmingGymLocked;
	
	/// <summary>
	/// Visit-purchase popup. worldType records which gym the popup was opened for (1 to 3), and
	/// currentPopupItem records which edit-button set showButtons last played out.
	/// </summary>
	public tk2dSprite visitPopupScreen;
	private int worldType;
	public int currentPopupItem;
	
	/// <summary>
	/// Battle result and message objects shown by scale; the instruction and drop messages hide
	/// themselves after a timed delay.
	/// </summary>
	public tk2dSprite battleResultScreen;
	public tk2dTextMesh battleResultText;
	public tk2dTextMesh battleInstructionText;
	public tk2dTextMesh cakeDroppedText;
	public tk2dTextMesh iceCreamDroppedText;
	
	/// <summary>
	/// creditsBackButton is hidden when removeCakeAndIceCream opens the credit page and shown again
	/// by closeallshopPages; fridgeUseButton is shown only when no object tagged Fridge exists.
	/// </summary>
	public tk2dUIItem creditsBackButton;
	public tk2dUIItem fridgeUseButton;
	
	/// <summary>
	/// Rival page root, set to scale one by VsButton and to scale zero by DestroyRivalPage.
	/// </summary>
	public GameObject rivalModeObject;
	
	/// <summary>
	/// Open-state flags. isFridgeOpened gates the close animation in closefoodPopup,
	/// isVSPopupOpened stops VsButton from loading the rival sprites twice, and isUIOpened is the
	/// shared lock most page openers check.
	/// </summary>
	bool isFridgeOpened = false;
	bool isVSPopupOpened = false;
	public bool isUIOpened = false;
	
	
	/// <summary>
	/// Scene objects are looked up by fixed names and tags. A missing object leaves its field null,
	/// and later calls on it fail.
	/// </summary>
	void Start ()
	{
		//get references
		
		_gamesaveload = GameObject.Find("BaseFloor").GetComponent("_GameSaveLoad") as _GameSaveLoad;
		
		// GameObject.Find and FindGameObjectWithTag only see active objects, so each object looked
		// up here must be active when Start runs. FindGameObjectWithTag also throws if the tag is
		// not defined in the project.
		crewBackground = GameObject.FindGameObjectWithTag("Crewbg");
		globalBackground = GameObject.FindGameObjectWithTag("Globalbg");
		createCrewBackground = GameObject.FindGameObjectWithTag("CreateCrewBgBtn");
		joinCrewBackground = GameObject.FindGameObjectWithTag("JoinCrewBgBtn");
		crewBtn = GameObject.FindGameObjectWithTag("Crew");
		globalBtn = GameObject.FindGameObjectWithTag("Global");
		progressbar = GameObject.Find("Progress menu");
		rightButton = GameObject.Find("BottomR");
		leftButton = GameObject.Find("BottomL");
		foodpopup = GameObject.Find("PopupFoodscreen");
		energyObj = GameObject.Find("Energy");
		fatObj = GameObject.Find("Fat");
		muscleObj = GameObject.Find("Muscle");
		xpObj = GameObject.Find("Xp");
		// Looked up by the same name as leftButton, so both fields point at the object found under
		// BottomL.
		coinObj = GameObject.Find("BottomL");
		// The Timer object is kept for startTimer, hideTimer and the battle exits, which show and
		// hide it by scale.
		TimerObject = GameObject.Find("Timer");
		
		//Check music State
		
		musicActive = PlayerPrefs.GetInt("musicConfig");
		// Both values use 0 for on and 1 for off; a missing key gives 0, so a first run starts
		// with both on.
		soundActive = PlayerPrefs.GetInt("soundConfig");
		print("State is "+musicActive);
		
		// Only a stored 1 changes the toggle. A 0 leaves the toggle as it was set in the scene, so
		// the scene's initial state has to match on for the two to agree.
		if (soundActive == 1) {
			soundButton.GetComponent<tk2dUIToggleButton>().IsOn = false;
		}
		
		
		// Same rule as for sound: a stored 1 turns the music toggle off, and nothing here starts
		// or stops the music itself.
		if (musicActive == 1) {
			musicButton.GetComponent<tk2dUIToggleButton>().IsOn = false;
		}
		
		//Muscle and Coin Balance.
		lastCoinValue = gameManagerRef.PlayerCoins;
		
		// The progress bars get the raw stat values here. Update afterwards rescales them to the 0
		// to 1 range.
		fatBar.Value = gameManagerRef.PlayerFat;
		muscleBar.Value = gameManagerRef.PlayerMuscle;
		energyBar.Value = gameManagerRef.PlayerEnergy;
		xpBar.Value = gameManagerRef.PlayerXP;
		
		
		
	
	}
	/// <summary>
	/// Each frame this keeps the food counts, coin text and four stat bars in step with the shared
	/// game state, then routes taps by collider tag.
	/// </summary>
	private void  Update (){
		
		
		
		// The food counters are written only inside this branch, so they keep their last text
		// while the player is in their own gym.
		if(gameManagerRef.isVisitingOthersGym){
			
			// The guard counter is floored at 0 while visiting another gym, so it never stays
			// negative.
			if(gameManagerRef.isSecurityGuardPresent<0)
			{
				gameManagerRef.isSecurityGuardPresent = 0;
			}
			
			// The counts are written as plain integer text taken straight from the shared state.
			iceCreamCount.text = gameManagerRef.iceCreamCount.ToString();
			cakeCount.text = gameManagerRef.cakeCount.ToString();
		}
		
		//delta time.
		_timeAtCurrentFrame = Time.realtimeSinceStartup;
        // This uses unscaled real time, so it keeps running when Time.timeScale is 0. On the first
        // frame _timeAtLastFrame is 0, so the value equals the time since startup.
        deltaTime = _timeAtCurrentFrame-_timeAtLastFrame;
		// Storing the current stamp after the subtraction makes the next frame's deltaTime the gap
		// between those two frames.
		_timeAtLastFrame = _timeAtCurrentFrame;
		
		//Coin Value.
		
	coinValue = gameManagerRef.PlayerCoins;
		// The particle runs only when coins fall below the last seen value. A rise just updates
		// the text and leaves lastCoinValue at its lower value.
		if(lastCoinValue>coinValue)
		{
		// moveParticle waits briefly and then ends, so this call only starts a short coroutine.
		StartCoroutine(moveParticle(coinObj));
			// Only a drop updates the stored value. For example, coins going from 120 to 110 store
			// 110; a rise to 150 keeps 110, so a later fall to 140 starts nothing, while a fall to
			// 100 does.
			lastCoinValue = coinValue;
		}
		coinPoint.text = coinValue.ToString();
		// Commit applies the new text to the mesh at once; it runs every frame whether or not the
		// value changed.
		coinPoint.Commit();
		
		// Each stat is read again every frame, so any change made elsewhere in the shared state
		// shows on the next Update.
		fat =gameManagerRef.PlayerFat;
			// Stats run from 0 to 100 and the bars from 0 to 1. For example, fat 45 gives 0.45.
			float fatBarVal = fat/100;
		// This fires on any change. Because lastFatBarValue starts at 0, the first frame with non-zero fat
		// also animates and glows.
		if(fatBarVal>lastFatBarValue||fatBarVal<lastFatBarValue)
		{
		// The animation is done by ProgressMenu on the bar object. GetComponent runs only on
		// frames where the value changed; if the bar has no ProgressMenu, prog is null and the
		// next line throws.
		ProgressMenu prog = fatBar.GetComponent<ProgressMenu> ();
				prog.barSprite = fatBar;
				// The bar animates from the last seen value to the new one, and the new value is
				// stored only after the hand-off.
				prog.currentValue = lastFatBarValue;
				prog.destinationValue = fatBarVal;
			StartCoroutine(moveParticle(fatObj));
			lastFatBarValue = fatBarVal;
			fatGlow.SetActive(true);
			// The glow turns off after four seconds. A change within that time starts another
			// timer, and the first timer to finish turns it off.
			StartCoroutine(Forsometime(fatGlow));
			
		}
		
		energy = gameManagerRef.PlayerEnergy;
			// Same 0 to 100 to 0 to 1 mapping as fat, tracked in lastEnergyBarValue.
			float energyBarVal = energy/100;
		// Any change, up or down, hands ProgressMenu a new pair. For example, energy falling from
		// 80 to 75 gives a start of 0.8 and a target of 0.75, and 0.75 is then stored in
		// lastEnergyBarValue.
		if(energyBarVal>lastEnergyBarValue||energyBarVal<lastEnergyBarValue){
			
				ProgressMenu prog = energyBar.GetComponent<ProgressMenu> ();
				prog.barSprite = energyBar;
				prog.currentValue = lastEnergyBarValue;
				prog.destinationValue = energyBarVal;
			StartCoroutine(moveParticle(energyObj));
			lastEnergyBarValue = energyBarVal;
			energyGlow.SetActive(true);
			StartCoroutine(Forsometime(energyGlow));
		}
		
		muscle = gameManagerRef.PlayerMuscle;
			// Same mapping, tracked in lastMuscleBarValue.
			float muscleBarVal = muscle/100;
		// For example, basicButton adds 5 muscle, so 40 becomes 45 and on the next frame the bar
		// animates from 0.4 to 0.45 while the muscle glow comes on.
		if(muscleBarVal>lastMuscleBarValue||muscleBarVal<lastMuscleBarValue)
			{
				
				ProgressMenu prog = muscleBar.GetComponent<ProgressMenu> ();
				prog.barSprite = muscleBar;
				prog.currentValue = lastMuscleBarValue;
				prog.destinationValue = muscleBarVal;
				StartCoroutine(moveParticle(muscleObj));
			lastMuscleBarValue = muscleBarVal;
			muscleGlow.SetActive(true);
			StartCoroutine(Forsometime(muscleGlow));
		}
			xp = gameManagerRef.PlayerXP;
			// Same mapping, tracked in lastXpBarValue.
			float xpBarVal = xp/100;
		// eatCakeAndIceCream lowers XP, so the bar moves down here on the following frame; XP 90
		// with one cake eaten becomes 50, and the bar goes from 0.9 to 0.5.
		if(xpBarVal>lastXpBarValue||xpBarVal<lastXpBarValue){
			
				ProgressMenu prog = xpBar.GetComponent<ProgressMenu> ();
				prog.barSprite = xpBar;
				prog.currentValue = lastXpBarValue;
				prog.destinationValue =xpBarVal;
			StartCoroutine(moveParticle(xpObj));
			lastXpBarValue = xpBarVal;
			xpGlow.SetActive(true);
			StartCoroutine(Forsometime(xpGlow));
		}
		
		// GetMouseButtonDown is true only on the frame the button goes down, so a held press
		// triggers one raycast.
		if(Input.GetMouseButtonDown(0)){
			
			// The ray starts at the camera and passes through the tap position on screen.
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
          	// Only colliders within 500 units of the camera are hit. The tags below pick which
          	// group or chat action runs.
          	if (Physics.Raycast(ray, out hit,500))
          	{
           	
				// These checks are separate ifs, but one hit has one tag, so at most one branch
				// runs per tap.
				if(hit.collider.tag == "ApplyGroup"){
					// The tapped object itself is passed on so that its ApplyButton id can be
					// read.
					joinGroupfromthescroll(hit.collider.gameObject);
					
				}
				
				if(hit.collider.tag == "Searchgroup")
				{
					// Searching, sending chat and creating a group are run by _GameSaveLoad; this
					// class only picks which one from the tag.
					_gamesaveload.Searchforgroups();
				}
				
				if(hit.collider.tag == "Sendcrewchat"){
					_gamesaveload.sendcrewChat();
					
				}
				if(hit.collider.tag == "Sendglobalchat")
				{
					_gamesaveload.sendglobalChat();
				}
				if(hit.collider.tag == "Creategroup"){
					_gamesaveload.Creationofgroups();
				}
            }
			
		}
		
		//Arrow Toggle Button
		
		if(ispopout){
			// The toggle is written every frame, so any change to it made elsewhere is overwritten
			// on the next frame.
			arrow.IsOn = true;
		}
		else{
			arrow.IsOn = false;
		}
		
	}
	
	
	/// <summary>
	/// Hides the given object after four seconds; it is used for the stat glows.
	/// </summary>
	IEnumerator Forsometime(GameObject _obj){
		
		// WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the glow stays on.
		yield return new WaitForSeconds(4.0f);
		_obj.SetActive(false);
	}
	
	/// <summary>
	/// Only waits for a moment; nothing is moved.
	/// </summary>
	IEnumerator moveParticle(GameObject _target){
		yield    return new WaitForSeconds(0.01f);
	}

	/// <summary>
	/// Adds 5 muscle straight to the shared state and logs the result; Update notices the change on
	/// the next frame and animates the bar.
	/// </summary>
	void basicButton ()
	{
		gameManagerRef.PlayerMuscle += 5;
		
		Debug.Log("muscleCount>>>> " + gameManagerRef.PlayerMuscle);
	}
	
	/// <summary>
	/// Slides the chat window in or out. The target x depends on the scene type (1, 2 or 3); any
	/// other scene type only flips the flags.
	/// </summary>
	void windowpopOut ()
	{
		
		// Outside the tutorial each call toggles the window. In the tutorial the window is never
		// moved; only the step-12 branch below does anything.
		if(!gameManagerRef.isInTutorialMode){
			if (!ispopout) {
					
					// Slide-in targets on x are 284, 319 and 372 for scene types 1, 2 and 3, and
					// the slide-out targets below are 646, 710 and 768. The y and z values are
					// kept from the current position.
					if(gameManagerRef.scenetypeNumber == 1){
						
						Vector3 pos_0 = new Vector3 (284f,Window.transform.localPosition.y,Window.transform.localPosition.z );
						// ScreenTransform takes the window's current position as its start, so the
						// slide runs from wherever the window is when the call is made.
						StartCoroutine (
                    ScreenTransform (
                            Window.transform,
                            0.3f,
                            Window.transform.localPosition,
                            pos_0
                    )
			);
					}
					else if(gameManagerRef.scenetypeNumber == 2){
						Vector3 pos_0 = new Vector3 (319f,Window.transform.localPosition.y,Window.transform.localPosition.z );
						StartCoroutine (
                    ScreenTransform (
                            Window.transform,
                            0.3f,
                            Window.transform.localPosition,
                            pos_0
                    )
			);	
					}
					else if(gameManagerRef.scenetypeNumber == 3){
					Vector3 pos_0 = new Vector3 (372f,Window.transform.localPosition.y,Window.transform.localPosition.z );
						StartCoroutine (
                    ScreenTransform (
                            Window.transform,
                            0.3f,
                            Window.transform.localPosition,
                            pos_0
                    )
			);
					}
					print ("Caling from manager");
					// The flag flips at once, while the slide takes 0.3 seconds to finish.
					ispopout = true;
					
					
					// The Chat toggle is looked up by name each time and set on, so the chat tab
					// shows as selected when the window opens.
					tk2dUIToggleButton chat = GameObject.Find ("Chat").GetComponent<tk2dUIToggleButton> ();
					chat.IsOn = true;
					
					
					
					// chatwindow resets the panel to global chat: it switches the contents, hides
					// the crew and group pages, and asks _GameSaveLoad to load the chat.
					chatwindow ();
					// The chat-screen flag is set again here after chatwindow has already set it.
					_gamesaveload.isInChatScreen = true;
					
					
					
					
					
			} else {
								
					// The chat-screen flag is cleared before the slide out starts.
					_gamesaveload.isInChatScreen = false;
					// The same three scene types pick the slide-out x; for any other scene type
					// the window stays where it is while the flags still flip.
					if(gameManagerRef.scenetypeNumber == 1){
						
						Vector3 pos_0 = new Vector3 (646f,Window.transform.localPosition.y,Window.transform.localPosition.z);
						StartCoroutine (
			                    ScreenTransform (
			                            Window.transform,
			                            0.3f,
			                            Window.transform.localPosition,
			                            pos_0
			                    )
					);
					}
					else if(gameManagerRef.scenetypeNumber == 2)
					{
						Vector3 pos_0 = new Vector3 (710f,Window.transform.localPosition.y,Window.transform.localPosition.z);
						StartCoroutine (
			                    ScreenTransform (
			                            Window.transform,
			                            0.3f,
			                            Window.transform.localPosition,
			                            pos_0
			                    )
					);
					}
					else if(gameManagerRef.scenetypeNumber == 3)
					{
						Vector3 pos_0 = new Vector3 (768f,Window.transform.localPosition.y,Window.transform.localPosition.z);
						StartCoroutine (
			                    ScreenTransform (
			                            Window.transform,
			                            0.3f,
			                            Window.transform.localPosition,
			                            pos_0
			                    )
					);
					}
					ispopout = false;
				// SendMessage calls placeChatPopupOutside by name on every component of the
				// _GameSaveLoad object and logs an error if none has it.
				_gamesaveload.SendMessage("placeChatPopupOutside");
					
					   
			}
		}
		else if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep==12)
		{
			// Worked path: at step 12 the step becomes 13, and settingButton then sees step 13
			// with the panel closed, so the settings panel slides out in the same call.
			gameManagerRef.tutorialStep++;
			gameManagerRef.loadNextStep = true;
			settingButton();
		}
		
	}
	
	/// <summary>
	/// Toggles the settings panel by sliding it to a per-scene y, or to −550 to hide it.
	/// </summary>
	void settingButton ()
	{
		// The Settings toggle is looked up by name at the start of each call; if no object has
		// that name, Find returns null and this line throws.
		tk2dUIToggleButton settings = GameObject.Find ("Settings").GetComponent<tk2dUIToggleButton> ();
		// Outside the tutorial the panel toggles. In the tutorial it can only be opened, and only
		// at step 13 while it is closed.
		if(!gameManagerRef.isInTutorialMode){
		if (issettingsout == false) {
					// Open heights are −55.52393 for scene type 1, −119 for scene type 2 and
					// −54.38031 for scene type 3; x and z are kept.
					if (gameManagerRef.scenetypeNumber == 1) {
						Vector3 pos_0 = new Vector3 (SettingOptions.transform.localPosition.x,-55.52393f,SettingOptions.transform.localPosition.z );
						StartCoroutine (ScreenTransform (SettingOptions.transform, 0.3f, SettingOptions.transform.localPosition, pos_0));
					} else if (gameManagerRef.scenetypeNumber == 2) {
						Vector3 pos_0 = new Vector3 (SettingOptions.transform.localPosition.x, -119f, SettingOptions.transform.localPosition.z);
						StartCoroutine (ScreenTransform (SettingOptions.transform, 0.3f, SettingOptions.transform.localPosition, pos_0));
					} else if (gameManagerRef.scenetypeNumber == 3) {
						Vector3 pos_0 = new Vector3 (SettingOptions.transform.localPosition.x, -54.38031f, SettingOptions.transform.localPosition.z);
						StartCoroutine (ScreenTransform (SettingOptions.transform, 0.3f, SettingOptions.transform.localPosition, pos_0));
					}
					
					
					// The open branch sets the flag after starting the slide and the close branch
					// clears it first; either way the flag flips within the same call.
					issettingsout = true;
				
			} else {
					issettingsout = false;
					// All three scene types close to the same −550, so a scene type outside 1 to 3
					// only flips the flag.
					if (gameManagerRef.scenetypeNumber == 1) {
						Vector3 pos_0 = new Vector3 (SettingOptions.transform.localPosition.x,-550f,SettingOptions.transform.localPosition.z );
						StartCoroutine (ScreenTransform (SettingOptions.transform, 0.3f, SettingOptions.transform.localPosition, pos_0));
					} else if (gameManagerRef.scenetypeNumber == 2) {
						Vector3 pos_0 = new Vector3 (SettingOptions.transform.localPosition.x, -550f, SettingOptions.transform.localPosition.z);
						StartCoroutine (ScreenTransform (SettingOptions.transform, 0.3f, SettingOptions.transform.localPosition, pos_0));
					} else if (gameManagerRef.scenetypeNumber == 3) {
						Vector3 pos_0 = new Vector3 (SettingOptions.transform.localPosition.x, -550f, SettingOptions.transform.localPosition.z);
						StartCoroutine (ScreenTransform (SettingOptions.transform, 0.3f, SettingOptions.transform.localPosition, pos_0));
					}
					
			}
		}
		else if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep==13 && issettingsout == false)
		{
			if (gameManagerRef.scenetypeNumber == 1) {
				Vector3 pos_0 = new Vector3 (SettingOptions.transform.localPosition.x,-55.52393f,SettingOptions.transform.localPosition.z );
				StartCoroutine (ScreenTransform (SettingOptions.transform, 0.3f, SettingOptions.transform.localPosition, pos_0));
			} else if (gameManagerRef.scenetypeNumber == 2) {
				Vector3 pos_0 = new Vector3 (SettingOptions.transform.localPosition.x, -119f, SettingOptions.transform.localPosition.z);
				StartCoroutine (ScreenTransform (SettingOptions.transform, 0.3f, SettingOptions.transform.localPosition, pos_0));
			} else if (gameManagerRef.scenetypeNumber == 3) {
				Vector3 pos_0 = new Vector3 (SettingOptions.transform.localPosition.x, -54.38031f, SettingOptions.transform.localPosition.z);
				StartCoroutine (ScreenTransform (SettingOptions.transform, 0.3f, SettingOptions.transform.localPosition, pos_0));
			}
			
			
			// The tutorial open also sets the flag, so the first press after the tutorial closes
			// the panel.
			issettingsout = true;
		}
	}
	
	/// <summary>
	/// Only true opens the fridge popup; false does nothing.
	/// </summary>
	public void DisplayfoodPage(bool val){
		
		// Both flags are set before the clip plays, so closefoodPopup knows the popup was opened.
		if(val)
		{
			isFridgeOpened = true;
			isUIOpened = true;
			
		// Plays a legacy Animation clip by name; the popup object needs an Animation component
		// that holds a Foodpopup clip.
		foodpopup.animation.Play ("Foodpopup");
			// Tutorial step 6 waits for the fridge to be opened.
			if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep==6){
				// Every tutorialStep increment in this class is paired with loadNextStep = true.
				// Here step 6 becomes 7.
				gameManagerRef.tutorialStep++;
				gameManagerRef.loadNextStep = true;
			}
		}
	}
	/// <summary>
	/// Outside the tutorial the popup closes only if it was opened. In the tutorial it closes only
	/// at step 8. The flags are cleared in every case.
	/// </summary>
	public void closefoodPopup ()
	{
		// Foodpopin is the closing clip. Outside the tutorial it plays only when this class opened
		// the popup, so a close without an open plays nothing.
		if(!gameManagerRef.isInTutorialMode && isFridgeOpened)
		{
		foodpopup.animation.Play ("Foodpopin");
		
		}
		else if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep==8)
		{
			foodpopup.animation.Play ("Foodpopin");
		}
		isUIOpened = false;
		isFridgeOpened = false;
	}
	
	/// <summary>
	/// With true, shows the options panel at full scale and hides the crew, global, join, create
	/// and scroll pages by scaling them to zero; false leaves everything as it is.
	/// </summary>
	void Display (bool opt)
	{
	
		if(opt){
		Debug.Log("display the options to create");
		_displayOptions.transform.localScale = new Vector3(1f, 1f,1f);
		crewBackground.transform.localScale = Vector3.zero;
		globalBackground.transform.localScale = Vector3.zero;
	    joingrouppage.transform.localScale = Vector3.zero;
	    createGrouppage.transform.localScale = Vector3.zero;
	    showgroupscrollpg.transform.localScale = Vector3.zero;
		
		}
	}
		
		
	/// <summary>
	/// Builds a sprite at run time from an image stored as a TextAsset under Resources. The object
	/// is named after the resource's file name so it can be found again later (GameObject.Find
	/// reads a '/' as a path).
	/// </summary>
	void LoadByteImageWithNamePosition(string inImageName, Vector3 inImagePosition)
	{
		//image loading
		TextAsset bindata= Resources.Load(inImageName) as TextAsset;
		// The 32 by 32 size is only a starting size; LoadImage resizes the texture to the decoded
		// image.
		Texture2D texture = new Texture2D(32,32, TextureFormat.ARGB32, false);
		// LoadImage decodes PNG or JPG bytes into the texture. If the resource is missing,
		// Resources.Load gives null, the as-cast keeps it null, and reading bytes throws before
		// this call.
		texture.LoadImage(bindata.bytes);

		// With one pixel per unit and an ortho size of half the height, the sprite shows at native
		// pixel size. For example, a 640 by 480 image gets ortho size 240.
		tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.Explicit(texture.width, texture.height);
		size.pixelsPerMeter = 1f;
		// Integer division: an odd height such as 481 gives 240, not 240.5.
		size.orthoSize = texture.height/2;

		// The anchor is the centre of the texture, so inImagePosition is where the sprite's centre
		// goes.
		GameObject spriteObject = tk2dSprite.CreateFromTexture(texture, size, new Rect(0,0,texture.width,texture.height), new Vector2(texture.width/2, texture.height/2));		
		// The anchor also uses integer halves, so a 641 by 481 image is anchored at (320, 240),
		// half a pixel from its true centre.
		spriteObject.transform.localPosition = inImagePosition;
		// For ByteBackgrounds/BattleModeBg.png the name becomes BattleModeBg.png. With no '/',
		// LastIndexOf gives −1, the substring starts at 0, and the whole string is kept.
		spriteObject.name = inImageName.Substring(inImageName.LastIndexOf('/') + 1);
		// The layer is looked up by name on every call and put on the sprite's object, so raycasts
		// and cameras treat it like the other UI objects on that layer.
		spriteObject.layer = LayerMask.NameToLayer("UILayer");
		// A BoxCollider is added so the sprite can take raycast hits like the other UI objects.
		spriteObject.AddComponent<BoxCollider>();
		
	}
	
	/// <summary>
	/// Opens the rival page only outside the tutorial, when it is not already open and no newly
	/// bought equipment is being placed.
	/// </summary>
	void VsButton (){
		// PlayerObject has to exist and be active; otherwise Find returns null and the
		// GetComponent call throws before any check runs.
		GameObject playerObj = GameObject.Find("PlayerObject");
		PlayerController scriptObj = playerObj.GetComponent<PlayerController>();
		// isNewEquipmentFromStore is read from PlayerController, so the rival page stays closed
		// while that flag is set.
		if(!gameManagerRef.isInTutorialMode && !isVSPopupOpened && !scriptObj.isNewEquipmentFromStore){
			isVSPopupOpened = true;
			// The sprite names must match the strings in DestroyRivalPage, because that method
			// finds the sprites by name to destroy them.
			LoadByteImageWithNamePosition("ByteBackgrounds/BattleModeBg.png", new Vector3(0, 0, -1475.351f));
			// The two images sit at different z values, −1475.351 and −1528.351, so they draw at
			// separate depths; the character image is offset to x 224.
			LoadByteImageWithNamePosition("ByteBackgrounds/Characters.png", new Vector3(224f, 0, -1528.351f));
			rivalModeObject.transform.localScale = Vector3.one;
			// SendMessage reaches closeInfoScreen and closePopupForMat on any component of
			// PlayerObject, and the chat popup is moved outside before the rival page is used.
			playerObj.SendMessage("closeInfoScreen");
			playerObj.SendMessage("closePopupForMat");
			_gamesaveload.placeChatPopupOutside();
		}
		else if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep==11 && !isVSPopupOpened){
			gameManagerRef.tutorialStep++;
			gameManagerRef.loadNextStep = true;
		}
	}
	
	/// <summary>
	/// Entering a battle costs 10 coins. The own gym is saved, the player is moved and reset, the
	/// HUD is hidden and the battle object is enabled; the coins are charged last.
	/// </summary>
	void EnterBattle ()
	{
		
		print("Entering battle mode");
		
		if(!gameManagerRef.isInTutorialMode){
			
			// Exactly 10 coins is enough because the check uses >=.
			if(gameManagerRef.PlayerCoins >= 10){
				
				// The battle log string is cleared before the save so this battle's log starts
				// empty.
				gameManagerRef.battleModeLogString = string.Empty;
				// This is set before saving, so the save runs with the visiting state already on.
				gameManagerRef.isVisitingOthersGym = true;
				// saveDataToServer is passed an empty string here; worldGym, boxingGym and
				// swimmingClub pass the same.
				_gamesaveload.saveDataToServer(string.Empty);
				GameObject playerObj = GameObject.Find("PlayerObject");
				PlayerController scriptObj = playerObj.GetComponent<PlayerController>();
				// PlayerController moves the player to the battle point first, then hides the
				// popup buttons and resets the player and all equipment animations.
				scriptObj.movePlayerToBattlePoint();
				scriptObj.hidePopupButtons();
				scriptObj.Reset();
				scriptObj.ResetAllEqupAinms();
				// Clearing the current equipment stops any equipment popup from acting on the gym
				// being left.
				scriptObj.currentEquipment = null;
				// hideUIInGamePlay switches off the chat window, both bottom buttons and, if it is
				// out, the settings panel; backFromBattleButton restores them through
				// showUIInGamePlay.
				hideUIInGamePlay();
				Battle.SetActive(true);
				// The coins go through addCoinData on _GameSaveLoad instead of being subtracted
				// from PlayerCoins here; the earlier check reads PlayerCoins directly.
				_gamesaveload.addCoinData(-10);
			}
			else{
				// The number is passed through unchanged; buyOneVisit and buyThreeVisits pass 1001
				// and 1002 to the same method.
				_gamesaveload.CreateNotEnoughCoinsMsg(1000);
			}
					
	
		}
		else if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep==11 ){
			// During the tutorial, step 11 only advances the tutorial; no coins are charged.
			gameManagerRef.tutorialStep++;
			gameManagerRef.loadNextStep = true;
		}
		
		// The rival page is torn down on every path, including not enough coins and the tutorial.
		DestroyRivalPage();
		
	}
	
	/// <summary>
	/// Finds the two sprites by the file names LoadByteImageWithNamePosition gave them. If a
	/// sprite is absent, Destroy receives null.
	/// </summary>
	void DestroyRivalPage(){
		// Clearing the flag first lets VsButton open the rival page again.
		isVSPopupOpened = false;
		Destroy(GameObject.Find("BattleModeBg.png"));
		Destroy(GameObject.Find("Characters.png"));
		// The rival root is only scaled to zero, not destroyed, so VsButton can show it again by
		// scaling it back to one.
		rivalModeObject.transform.localScale = Vector3.zero;
		
	}
	
	/// <summary>
	/// The settings panel is hidden only when it was out. The progress bar is left as it is here,
	/// but showUIInGamePlay turns it on.
	/// </summary>
	public void hideUIInGamePlay ()
	{
		// Each part is switched off with SetActive, so its scripts stop while hidden, unlike the
		// pages that are hidden by scale.
		Window.SetActive (false);
		leftButton.SetActive (false);
		rightButton.SetActive (false);
		
		if(issettingsout){
		// Only the panel's active state changes; issettingsout keeps its value, so settingButton
		// still treats the panel as out.
		SettingOptions.SetActive (false);
		}

	}
	
	/// <summary>
	/// Turns on every HUD part, including the settings panel, whether or not it was out before.
	/// </summary>
	public void showUIInGamePlay ()
	{
		Window.SetActive (true);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
		progressbar.SetActive (true);
		// The settings panel is switched on whether or not it was out; its position, set by
		// settingButton, decides whether it is on screen.
		SettingOptions.SetActive (true);

	}
	
	public void startTimer ()
	{
		
		// The timer is shown through scale and started through ShowTimer. hideTimer and
		// backFromBattleButton hide it only by scale, while endbattleButton also stops it.
		TimerObject.transform.localScale = new Vector3(1f,1f,1f);
		Timer scriptObj = TimerObject.GetComponent<Timer>();
		scriptObj.ShowTimer();
		
	}
		
		/// <summary>
		/// Returns to the player's own gym and restores the HUD. The timer is hidden here but not
		/// stopped.
		/// </summary>
		void backFromBattleButton(){
			
			// The return to the player's own gym is asked of _GameSaveLoad first, then the HUD
			// comes back and the battle object is switched off.
			_gamesaveload.returnToOwnGymMethod();
			showUIInGamePlay ();
			Battle.SetActive(false);
			// The result screen is hidden by scale, matching enableBattleResultScreen, which shows
			// it the same way.
			battleResultScreen.transform.localScale = Vector3.zero;
			TimerObject.transform.localScale = Vector3.zero;
		}
		
		/// <summary>
		/// Hides the timer by scale only; its Timer component keeps whatever state it had.
		/// </summary>
		public void hideTimer(){
			TimerObject.transform.localScale = Vector3.zero;
			
		}
		
		
		/// <summary>
		/// Unlike backFromBattleButton, this also stops the timer.
		/// </summary>
		void endbattleButton(){
			print("Pressed on battle button");
			// This calls callReturnToOwnGym, whereas backFromBattleButton calls
			// returnToOwnGymMethod, and the HUD is not restored here.
			_gamesaveload.callReturnToOwnGym();
			TimerObject.transform.localScale = Vector3.zero;
			Timer scriptObj = TimerObject.GetComponent<Timer>();
			scriptObj.stopTimer();

		}
		
		/// <summary>
		/// Started by name, so StopCoroutine can cancel it by the same string.
		/// </summary>
		public void showBattleInstruction(){
			battleInstructionText.transform.localScale = Vector3.one;
			// A second call within five seconds starts a second close, and the first to finish
			// hides the text, so it can disappear sooner than five seconds after the latest call.
			StartCoroutine("CloseBattleInstruction");
		}
		
		IEnumerator CloseBattleInstruction (){
			// The delay is in scaled time, so with Time.timeScale 0 the text stays up.
			yield return new WaitForSeconds(5);	
			battleInstructionText.transform.localScale = Vector3.zero;
		}
		
		public void showCakeDroppedMessage(){
			cakeDroppedText.transform.localScale = Vector3.one;
			// Drop messages stay for three seconds, two less than the battle instruction.
			StartCoroutine("CloseCakeDroppedMessage");
		}
		
		IEnumerator CloseCakeDroppedMessage (){
			yield return new WaitForSeconds(3);	
			cakeDroppedText.transform.localScale = Vector3.zero;
		}
		
		public void showIceCreamDroppedMessage(){
			iceCreamDroppedText.transform.localScale = Vector3.one;
			// Same three-second, by-name pattern as the cake message, with its own coroutine name
			// so the two can overlap.
			StartCoroutine("CloseIceCreamDroppedMessage");
		}
		
		IEnumerator CloseIceCreamDroppedMessage (){
			yield return new WaitForSeconds(3);
			iceCreamDroppedText.transform.localScale = Vector3.zero;
		}
		/// <summary>
		/// Shows the result screen by scale; backFromBattleButton scales it back to zero.
		/// </summary>
		public void enableBattleResultScreen(){
			battleResultScreen.transform.localScale = Vector3.one;
		}
	
		/// <summary>
		/// Pages here are shown and hidden through scale, not SetActive, so their scripts keep
		/// running while hidden.
		/// </summary>
		private void joinGroup(){
		// The join page and the options panel swap places; closejoingrouppage reverses the swap.
		joingrouppage.transform.localScale = new Vector3(1f, 1f, 1f);
		_displayOptions.transform.localScale = new Vector3(0f, 0f, 0f);
		
		}
		
		/// <summary>
		/// Reverses joinGroup: the join page goes to zero scale and the options panel back to full
		/// scale.
		/// </summary>
		void closejoingrouppage(){
		
		joingrouppage.transform.localScale = new Vector3(0f, 0f, 0f);
		_displayOptions.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		
		/// <summary>
		/// Hides the crew page and returns to the options panel by scale.
		/// </summary>
		public void loadLeaveFromCrewWindow(){
			crewpage.transform.localScale = Vector3.zero;
			_displayOptions.transform.localScale = Vector3.one;
			
		}
		/// <summary>
		/// Creating a crew needs player level 10. Below that, an error prefab is spawned instead.
		/// </summary>
		public void createGroupWindow(){
			// Level 10 itself passes, since the check is >= 10.
			if(gameManagerRef.PlayerLevel >=10)
			{
				// Shows the create view and hides the options, crew and global pages, the join
				// background and both tab buttons; closecreatepage brings the tab buttons back.
				createJoinObject.transform.localScale = Vector3.one;
				_displayOptions.transform.localScale = Vector3.zero;
				crewpage.transform.localScale = Vector3.zero;
				globalpage.transform.localScale = Vector3.zero;
				joinCrewBackground.transform.localScale = Vector3.zero;
				crewBtn.transform.localScale = Vector3.zero;
				globalBtn.transform.localScale = Vector3.zero;
				createCrewBackground.transform.localScale = Vector3.one;
				// Both toggles are set so only the create tab shows as selected.
				joinCrewButton.IsOn = false;
				createCrewButton.IsOn = true;
			}
			else {
				
				// Resources.Load returns null for a missing prefab and Instantiate then throws;
				// nothing here positions or removes the spawned object.
				GameObject errorPopUp = GameObject.Instantiate(Resources.Load("Models/Prefabs/CrewError")) as GameObject;
				
			}
			 
		}
		
		/// <summary>
		/// Reverses createGroupWindow: hides the create objects, restores the options panel at full
		/// scale, and brings back the crew and global buttons.
		/// </summary>
		void closecreatepage(){
		createJoinObject.transform.localScale = Vector3.zero;
		createGrouppage.transform.localScale = new Vector3(0f, 0f, 0f);
		_displayOptions.transform.localScale = new Vector3(1f, 1f, 1f);
		crewBtn.transform.localScale = Vector3.one;
		globalBtn.transform.localScale = Vector3.one;
		}

	/// <summary>
	/// With true, swaps the join page out and the group scroll page in by scale; false does
	/// nothing.
	/// </summary>
	void ShowjoingroupScroll(bool val)
	{
		if(val)
		{
			joingrouppage.transform.localScale = new Vector3(0f, 0f ,0f);
			
		showgroupscrollpg.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		
		
	}
	
	/// <summary>
	/// With true, reverses ShowjoingroupScroll so the join page shows again; false does nothing.
	/// </summary>
	void ClosejoingroupScroll(bool opt){
		
		if(opt){
		showgroupscrollpg.transform.localScale = new Vector3(0f, 0f, 0f);
			joingrouppage.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	
	/// <summary>
	/// The id is read as a float from ApplyButton and passed through SendMessage.
	/// </summary>
	void joinGroupfromthescroll(GameObject _obj){
		
		// The tapped object must carry ApplyButton; otherwise GetComponent returns null and this
		// line throws.
		float groupId = _obj.GetComponent<ApplyButton>().id;
		// SendMessage passes the id as its single argument to Invitefrnds on the _GameSaveLoad
		// object.
		_gamesaveload.SendMessage("Invitefrnds",groupId);
		
	}
	
	internal void OnAnimationCompleted()
{


}
	 
	 
	 /// <summary>
	 /// Slides a transform from fromPos to toPos over the given seconds with a sine ease-out. For
	 /// example, halfway through a 0.3 second move, t is 0.15, nt is 0.5 and sin(π/4) is about
	 /// 0.71, so the object has covered 71 percent of the way.
	 /// </summary>
	 IEnumerator ScreenTransform(
            Transform transform,
            float time,
            Vector3 fromPos,
            Vector3 toPos
    )
    {	
		
        // t starts at 0, so the first frame writes fromPos exactly.
        float t = 0.0f;
        // With time 0 the loop never runs and the object jumps straight to toPos. Otherwise the
        // loop runs once per frame until the summed frame times reach time.
        while( t < time ) {
            float nt = Mathf.Clamp01(t / time);
            nt = Mathf.Sin(nt * Mathf.PI * 0.5f);
            transform.localPosition = Vector3.Lerp(fromPos, toPos, nt);
            // Yielding any value, here true, waits one frame; Unity ignores the value itself.
            yield return true;
            // Time comes from tk2dUITime, not Time.deltaTime.
            t += tk2dUITime.deltaTime;
        }
        // The final snap makes sure the object ends exactly at toPos even if the last step fell
        // short.
        transform.localPosition = toPos;
    }
	 
	 /// <summary>
	 /// Resets to the global chat. Other crew and create pages are scaled to zero first so only the
	 /// chat shows.
	 /// </summary>
	 private void chatwindow(){
		 
		 print("pressed on chat window");
			// closecreatepage runs first and sets the options panel to full scale; a few lines
			// below it is scaled back to zero.
			closecreatepage();
		  _gamesaveload.isInChatScreen = true;
		 chatContent.SetActive(true);
		 globalBackground.transform.localScale = new Vector3(1f, 1f,1f);
		 logContent.SetActive(false);
		 leaderboardContent.SetActive(false);
	     _displayOptions.transform.localScale = Vector3.zero;
		 crewBackground.transform.localScale = Vector3.zero;
	     joingrouppage.transform.localScale = Vector3.zero;
	     createGrouppage.transform.localScale = Vector3.zero;
	     showgroupscrollpg.transform.localScale = Vector3.zero;
		 // The Global toggle is looked up by name and set on, so the global tab shows as selected.
		 globalbutton = GameObject.Find("Global").GetComponent<tk2dUIToggleButton>();
		 globalbutton.IsOn = true;
		 _gamesaveload.SendMessage("placeChatPopupOutside");
		 // changeGlobalChatState is sent before loadChatWindow with true, and the two messages go
		 // in that order on every call.
		 _gamesaveload.SendMessage("changeGlobalChatState");
         _gamesaveload.SendMessage ("loadChatWindow",true);
		
	 }
	 
	 /// <summary>
	 /// Switches to global chat by scale and asks _GameSaveLoad to change the chat state and load
	 /// the global chat. It leaves the content panels and toggles alone and ends by closing the
	 /// crew details.
	 /// </summary>
	 void showchatglobalwindow(){
		 
		 print("global chat pressed");
		 _gamesaveload.SendMessage ("changeGlobalChatState");
		 crewBackground.transform.localScale = Vector3.zero;
		 globalBackground.transform.localScale = new Vector3(1f, 1f, 1f);
		 _gamesaveload.SendMessage ("loadChatWindow",true);
		 joingrouppage.transform.localScale = Vector3.zero;
		 _displayOptions.transform.localScale = Vector3.zero;
	     createGrouppage.transform.localScale = Vector3.zero;
	     showgroupscrollpg.transform.localScale = Vector3.zero;
		 // closeCrewDetailsPage also sends placeChatPopupOutside and tells _GameSaveLoad to
		 // destroy the crew details.
		 closeCrewDetailsPage();
		 
	 }
	 
	 /// <summary>
	 /// Switches to crew chat only if global chat is currently on; otherwise nothing changes.
	 /// </summary>
	 public void showchatcrewwindow()
	{
			if(_gamesaveload.isGlobalChat == true){
					print("showchatcrewwindow ");
					globalBackground.transform.localScale = Vector3.zero;
					 joingrouppage.transform.localScale = Vector3.zero;
					 crewBackground.transform.localScale = new Vector3(1f, 1f,1f);
				     _displayOptions.transform.localScale = Vector3.zero;
				     createGrouppage.transform.localScale = Vector3.zero;
				     showgroupscrollpg.transform.localScale = Vector3.zero;
					// loadChatWindow gets false here and true on the global paths.
					_gamesaveload.SendMessage ("loadChatWindow",false);
					joinCrewBackground.transform.localScale = Vector3.zero;
					createCrewBackground.transform.localScale = Vector3.zero;
					createJoinObject.transform.localScale = Vector3.zero;
					// The crew and global tab buttons are brought back to full scale in case
					// createGroupWindow hid them.
					crewBtn.transform.localScale = Vector3.one;
					globalBtn.transform.localScale = Vector3.one;
					_gamesaveload.SendMessage("placeChatPopupOutside");
				}
	}
	 
	 /// <summary>
	 /// Shows only the create-crew background and hides join, global and crew by scale; no data is
	 /// requested.
	 /// </summary>
	 public void showCreateCrewWindow(){
		 print("Test");
			 joinCrewBackground.transform.localScale = Vector3.zero;
			 createCrewBackground.transform.localScale = new Vector3(1f, 1f, 1f);
				globalBackground.transform.localScale = Vector3.zero;
				crewBackground.transform.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// Shows the join-crew background and asks _GameSaveLoad for the crew list every time this tab
	/// opens.
	/// </summary>
	public void showJoinCrewWindow(){
			 globalBackground.transform.localScale = Vector3.zero;
			 crewBackground.transform.localScale = Vector3.zero;
			 joinCrewBackground.transform.localScale = new Vector3(1f, 1f, 1f);
			 createCrewBackground.transform.localScale = Vector3.zero;
			_gamesaveload.SendMessage("getCrewList");
	}
	
	/// <summary>
	/// The message control is hidden for anyone who is not the group owner.
	/// </summary>
	public void showCrewDetailsPage(){
		
		print("showCrewDetailsPage called");
		showCrewDetailsObject.transform.localScale = new Vector3(1, 1, 1);
		
		// Non-owners get the message control scaled to zero; this class only ever scales it to
		// zero.
		if(!gameManagerRef.amIGroupOwner){
			messageObject.transform.localScale = Vector3.zero;
		}
	}
	
	/// <summary>
	/// The chat popup is moved outside and the page hidden before _GameSaveLoad destroys the crew
	/// details.
	/// </summary>
	public void closeCrewDetailsPage(){
		_gamesaveload.SendMessage("placeChatPopupOutside");
		showCrewDetailsObject.transform.localScale = Vector3.zero;
		_gamesaveload.destroyCrewDetails();
	}
	/// <summary>
	/// Each call spawns a new inbox message box from Resources; nothing here limits how many exist.
	/// </summary>
	public void sendInboxMessage(){
		print("pressed on inbox message");
		
		GameObject inboxMessageObj = Instantiate(Resources.Load("Models/Prefabs/InboxMessageBox")) as GameObject;
	}
		
	
	/// <summary>
	/// Opens the log tab with the battle log sub-page selected by default.
	/// </summary>
	private void Logwindow(){
		
		// Crew details and the create page are closed first, so neither shows over the log tab.
		closeCrewDetailsPage();
		 closecreatepage();
		 _gamesaveload.SendMessage("placeChatPopupOutside");
		
		 _gamesaveload.isInChatScreen = false;
		 chatContent.SetActive(false);
		 logContent.SetActive(true);
		// battlelogButton shows the battle log background, hides the inbox background, and asks
		// _GameSaveLoad to load the battle log.
		battlelogButton();
		 leaderboardContent.SetActive(false);
		 // The BattleLog toggle is looked up by name and set on to match the sub-page just opened.
		 battlelogbutton = GameObject.Find("BattleLog").GetComponent<tk2dUIToggleButton>();
		 battlelogbutton.IsOn = true;
		 
	
	 }
	 
	 /// <summary>
	 /// Swaps to the inbox background by scale and asks _GameSaveLoad to load the inbox.
	 /// </summary>
	 private void inboxButton(){
		 _gamesaveload.SendMessage("placeChatPopupOutside");
		
		 battlelogBackground.transform.localScale = Vector3.zero;
		 inboxBackground.transform.localScale = new Vector3(1f, 1f, 1f);
		 _gamesaveload.loadInbox();
	 }
	 
	 /// <summary>
	 /// Swaps to the battle log background by scale and asks _GameSaveLoad to load the battle log;
	 /// Logwindow calls it to pick the default sub-page.
	 /// </summary>
	 private void battlelogButton(){
		 _gamesaveload.SendMessage("placeChatPopupOutside");
		
		 battlelogBackground.transform.localScale = new Vector3(1f, 1f, 1f);
		 inboxBackground.transform.localScale = Vector3.zero;
		 _gamesaveload.loadBattleLog();
	 }
	 
	 /// <summary>
	 /// Opens the leaderboard with the top-crew list selected by default.
	 /// </summary>
	 private void Leaderboardwindow(){
		
		closeCrewDetailsPage();
		 closecreatepage();
		 _gamesaveload.SendMessage("placeChatPopupOutside");
		
		 
		 _gamesaveload.isInChatScreen = false;
		 chatContent.SetActive(false);
		 // Reloadallscrolls is called directly here, while CloseAchievementsBgPage sends it by
		 // message with true.
		 _gamesaveload.Reloadallscrolls();
		 // topcrewButton shows the top-crew background, requests that leaderboard, and closes crew
		 // details.
		 topcrewButton();
		 logContent.SetActive(false);
		 leaderboardContent.SetActive(true);
		 topcrewbutton = GameObject.Find("TopCrew").GetComponent<tk2dUIToggleButton>();
		 topcrewbutton.IsOn = true;
		 
	 }
	 
	 /// <summary>
	 /// Shows the top-crew background, hides the other two leaderboard backgrounds, and requests
	 /// the top-crew leaderboard.
	 /// </summary>
	 private void topcrewButton(){
		 _gamesaveload.SendMessage("placeChatPopupOutside");
		 
		 topcrewBackground.transform.localScale = new Vector3(1f, 1f, 1f);
		 topplayerBackground.transform.localScale = Vector3.zero;
		 searchCrewBackground.transform.localScale = Vector3.zero;
		 _gamesaveload.getTopCrewLeaderBoard();
		closeCrewDetailsPage();
	 }
	 
	 /// <summary>
	 /// Shows the top-player background, hides the other two, and requests the top-player
	 /// leaderboard.
	 /// </summary>
	 private void topplayerButton(){
		 _gamesaveload.SendMessage("placeChatPopupOutside");
		
		 topplayerBackground.transform.localScale = new Vector3(1f, 1f, 1f);
		 topcrewBackground.transform.localScale = Vector3.zero;
		 searchCrewBackground.transform.localScale = Vector3.zero;
		 _gamesaveload.getTopPlayerLeaderBoard();
		 closeCrewDetailsPage();
	 }
	 
	 /// <summary>
	 /// Shows the search background, hides the other two, and reloads the scrolls instead of
	 /// requesting a leaderboard.
	 /// </summary>
	 private void searchgroupButton(){
		_gamesaveload.SendMessage("placeChatPopupOutside");
		
		 searchCrewBackground.transform.localScale = new Vector3(1f, 1f, 1f);
		 topcrewBackground.transform.localScale = Vector3.zero;
		 topplayerBackground.transform.localScale = Vector3.zero;
		 _gamesaveload.Reloadallscrolls();
		closeCrewDetailsPage();
	 }
	 
	 /// <summary>
	 /// Places the screen at x 240, y 0 and keeps its z.
	 /// </summary>
	 private void ShowScreen(GameObject screen)
	 {
		screen.transform.localPosition = new Vector3(240, 0, screen.transform.localPosition.z);
	 }
	 
	 private void sfxSoundSetting(bool vol)
	 {
	 }
	
	 /// <summary>
	 /// musicActive 0 means on and 1 means off. The new state is saved at once so Start can restore
	 /// it.
	 /// </summary>
	 void MusicOnOff (){
			
			// The music source is found by the object name AudioSource on each call; if no such
			// object exists, Find returns null and GetComponent throws.
			AudioSource  musicSource = GameObject.Find("AudioSource").GetComponent<AudioSource>();
			
			if(musicActive == 0){
				
				musicActive = 1;
				Debug.Log("muisc off");
				// Volume is changed together with Stop and Play, so silence and playback state
				// agree.
				musicSource.volume = 0;
				musicSource.Stop();
			} else{
				
				musicActive = 0;
				Debug.Log("music on");
				musicSource.volume = 1;
				musicSource.Play();
				
				}
			
			// PlayerPrefs.SetInt keeps the value in memory; Unity writes it to disk when it saves
			// prefs, for example on a normal quit or a PlayerPrefs.Save call.
			PlayerPrefs.SetInt("musicConfig",musicActive);
			
	}
	
	/// <summary>
	/// Uses the same 0 on, 1 off convention as music, but only the preference is stored.
	/// </summary>
	void SoundOnOff(){
			
			 // Only the flag flips and is stored; no audio source is touched here.
			 if(soundActive == 0){
				
				soundActive = 1;
					  
			} else{
				soundActive = 0;
				
				}
			
			PlayerPrefs.SetInt("soundConfig",soundActive);
		
	}
	 
	/// <summary>
	/// Opens only when no tab is active, outside the tutorial and when no other page is open. The
	/// page slides from off-screen to y 0.
	/// </summary>
	void ShowAchievementsBgPage () {	
		// isUIOpened is set by the shop, world and fridge openers, so while any of those holds it
		// this call does nothing.
		if(objTabActive == 0 && !gameManagerRef.isInTutorialMode  && !isUIOpened)
		{
			isUIOpened = true;
			Vector3 pos_0 = new Vector3(achievementsBgPage.transform.localPosition.x, 0.0f, achievementsBgPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            achievementsBgPage.transform,
                            0.2f,
                            achievementsBgPage.transform.localPosition,
                            pos_0
                    )
                );
			
			// Achievement data is requested as the slide starts, not after it ends.
			_gamesaveload.getAchievementData();
		}
	}
	
	/// <summary>
	/// Slides back to y 1000, the off-screen spot used by these vertical pages.
	/// </summary>
	void CloseAchievementsBgPage () {	
		
		// The shared flag is cleared without checking which page set it.
		if(objTabActive == 0)
		{
		isUIOpened = false;
			Vector3 pos_0 = new Vector3(achievementsBgPage.transform.localPosition.x, 1000, achievementsBgPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            achievementsBgPage.transform,
                            0.2f,
                            achievementsBgPage.transform.localPosition,
                            pos_0
                    )
                );
			
			// Reloadallscrolls is sent with true as its argument.
			_gamesaveload.SendMessage("Reloadallscrolls",true);
		}
	}
	
	/// <summary>
	/// The fridge button's visibility is set first, on every call, before the tab and tutorial
	/// checks.
	/// </summary>
	void ShowGymshopBgPage () {	
		GameObject playerObj = GameObject.Find("PlayerObject");
		PlayerController playerScript = playerObj.GetComponent<PlayerController>();
		// The fridge use button is shown only when no object tagged Fridge exists.
		GameObject fridgeObj = GameObject.FindGameObjectWithTag("Fridge");		
		// A Unity object counts as false when it is null or destroyed, so the button shows only
		// when no active object tagged Fridge exists.
		if(fridgeObj){
			fridgeUseButton.gameObject.SetActive(false);				
		}
		else{
			fridgeUseButton.gameObject.SetActive(true);
		}
		if(objTabActive == 0)
		{
			// At tutorial step 1 it goes straight to the equipment page and advances the tutorial,
			// skipping the shop slide.
			if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep==1){
				print("gameManagerRef.isInTutorialMode1 "+gameManagerRef.isInTutorialMode);
				gameManagerRef.tutorialStep++;
				gameManagerRef.loadNextStep = true;
				ShowGymequipmentspage();
				// The flag is set after the equipment page starts sliding, so other openers stay
				// blocked during this tutorial step.
				isUIOpened = true;
			}
			else if(!gameManagerRef.isInTutorialMode && !isUIOpened  && !playerScript.isNewEquipmentFromStore)
			{
				
				isUIOpened = true;
				print("gameManagerRef.isInTutorialMode2 "+gameManagerRef.isInTutorialMode);
				// The shop slides to y 0 over 0.2 seconds, the same speed as the achievements
				// page.
				Vector3 pos_0 = new Vector3(gymShopBgPage.transform.localPosition.x, 0.0f, gymShopBgPage.transform.localPosition.z);
				
				StartCoroutine (
                    ScreenTransform (
                            gymShopBgPage.transform,
                            0.2f,
                            gymShopBgPage.transform.localPosition,
                            pos_0
                    )
                );
			
				// closeInfoScreen is sent to PlayerObject once the shop starts opening.
				playerObj.SendMessage("closeInfoScreen");
			}
		}
	}
	
	/// <summary>
	/// Slides the shop up to y 1000 and clears isUIOpened; the sub-pages are left where they are.
	/// </summary>
	void CloseGymshopBgPage () {	
		
		if(objTabActive == 0)
		{
			isUIOpened = false;
			Vector3 pos_0 = new Vector3(gymShopBgPage.transform.localPosition.x, 1000, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            gymShopBgPage.transform,
                            0.2f,
                            gymShopBgPage.transform.localPosition,
                            pos_0
                    )
                );
		}
	}
	
	/// <summary>
	/// Every shop sub-page uses the same swap. The shop background moves left (−1600 in scene 1,
	/// −1500 otherwise) while the sub-page moves to x 0.
	/// </summary>
	void ShowDecrorativeitemspage () {	
		// Scene type 1 moves the shop background to x −1600, and scene types 2 and 3 move it to
		// −1500; any other scene type moves nothing but still resets the scroll.
		if(gameManagerRef.scenetypeNumber == 1){
			
			Vector3 pos_1 = new Vector3(-1600, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			// The sub-page keeps its y and z and reaches x 0 in 0.3 seconds, the same time as the
			// background, so the two move together.
			Vector3 pos_0 = new Vector3(0.0f, decorativeitemsPage.transform.localPosition.y, decorativeitemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            decorativeitemsPage.transform,
                            0.3f,
                            decorativeitemsPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, decorativeitemsPage.transform.localPosition.y, decorativeitemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            decorativeitemsPage.transform,
                            0.3f,
                            decorativeitemsPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, decorativeitemsPage.transform.localPosition.y, decorativeitemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            decorativeitemsPage.transform,
                            0.3f,
                            decorativeitemsPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		
		// The scroll is reset without firing events, so each open starts at the top.
		tk2dUIScrollableArea scrollObj = GameObject.Find("DecoScrollableArea").GetComponent<tk2dUIScrollableArea>();
		// The scroll area is found by name, so it has to be active when the page opens, or Find
		// returns null and this throws.
		scrollObj.SetScrollPercentWithoutEvent(0f);
	}
	
	/// <summary>
	/// Each sub-page leaves to x 1500 while the shop background comes back to x 0.
	/// </summary>
	void CloseDecorativeitemspage () {	
		
		// All three scene types use the same targets: the page goes to x 1500 and the shop
		// background returns to x 0.
		if(gameManagerRef.scenetypeNumber == 1){
			Vector3 pos_0 = new Vector3(1500, decorativeitemsPage.transform.localPosition.y, decorativeitemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            decorativeitemsPage.transform,
                            0.3f,
                            decorativeitemsPage.transform.localPosition,
                            pos_0
                    )
                );
			
			// The background keeps its y and z and comes back to x 0 alongside the page leaving.
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			Vector3 pos_0 = new Vector3(1500, decorativeitemsPage.transform.localPosition.y, decorativeitemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            decorativeitemsPage.transform,
                            0.3f,
                            decorativeitemsPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			Vector3 pos_0 = new Vector3(1500, decorativeitemsPage.transform.localPosition.y, decorativeitemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            decorativeitemsPage.transform,
                            0.3f,
                            decorativeitemsPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
	}
	/// <summary>
	/// Same swap as ShowDecrorativeitemspage for the food page, then FoodScrollableArea is reset to
	/// its top.
	/// </summary>
	void ShowFoodpage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			
			Vector3 pos_1 = new Vector3(-1600, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, foodPage.transform.localPosition.y, foodPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            foodPage.transform,
                            0.3f,
                            foodPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, foodPage.transform.localPosition.y, foodPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            foodPage.transform,
                            0.3f,
                            foodPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, foodPage.transform.localPosition.y, foodPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            foodPage.transform,
                            0.3f,
                            foodPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		
		// Found by name like the decoration scroll area, so it needs to be active when this runs.
		tk2dUIScrollableArea scrollObj = GameObject.Find("FoodScrollableArea").GetComponent<tk2dUIScrollableArea>();
		scrollObj.SetScrollPercentWithoutEvent(0f);
	}
	
	/// <summary>
	/// Reverses ShowFoodpage: the food page goes to x 1500 and the shop background to x 0 in each
	/// of the three scene types.
	/// </summary>
	void CloseFoodpage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			Vector3 pos_0 = new Vector3(1500, foodPage.transform.localPosition.y, foodPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            foodPage.transform,
                            0.3f,
                            foodPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			Vector3 pos_0 = new Vector3(1500, foodPage.transform.localPosition.y, foodPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            foodPage.transform,
                            0.3f,
                            foodPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			Vector3 pos_0 = new Vector3(1500, foodPage.transform.localPosition.y, foodPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            foodPage.transform,
                            0.3f,
                            foodPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
	}
	
	/// <summary>
	/// Same swap for the credit page. Unlike the other sub-pages, no scroll area is reset.
	/// </summary>
	void ShowCreditpage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			
			Vector3 pos_1 = new Vector3(-1600, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, getmorecreditPage.transform.localPosition.y, getmorecreditPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            getmorecreditPage.transform,
                            0.3f,
                            getmorecreditPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, getmorecreditPage.transform.localPosition.y, getmorecreditPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            getmorecreditPage.transform,
                            0.3f,
                            getmorecreditPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, getmorecreditPage.transform.localPosition.y, getmorecreditPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            getmorecreditPage.transform,
                            0.3f,
                            getmorecreditPage.transform.localPosition,
                            pos_0
                    )
                );
		}
	}
	
	/// <summary>
	/// Reverses ShowCreditpage. The isUIOpened flag that removeCakeAndIceCream sets before opening
	/// this page is left unchanged here.
	/// </summary>
	void CloseCreditpage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			Vector3 pos_0 = new Vector3(1500, getmorecreditPage.transform.localPosition.y, getmorecreditPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            getmorecreditPage.transform,
                            0.3f,
                            getmorecreditPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			Vector3 pos_0 = new Vector3(1500, getmorecreditPage.transform.localPosition.y, getmorecreditPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            getmorecreditPage.transform,
                            0.3f,
                            getmorecreditPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			Vector3 pos_0 = new Vector3(1500, getmorecreditPage.transform.localPosition.y, getmorecreditPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            getmorecreditPage.transform,
                            0.3f,
                            getmorecreditPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
	}
	
	/// <summary>
	/// Same swap for the equipment page. ShowGymshopBgPage calls it directly at tutorial step 1,
	/// skipping the shop slide.
	/// </summary>
	void ShowGymequipmentspage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			
			Vector3 pos_1 = new Vector3(-1600, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, gymequipmentsPage.transform.localPosition.y, gymequipmentsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            gymequipmentsPage.transform,
                            0.3f,
                            gymequipmentsPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			print("under ShowGymequipmentspage");
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, gymequipmentsPage.transform.localPosition.y, gymequipmentsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            gymequipmentsPage.transform,
                            0.3f,
                            gymequipmentsPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, gymequipmentsPage.transform.localPosition.y, gymequipmentsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            gymequipmentsPage.transform,
                            0.3f,
                            gymequipmentsPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		
		// The equipment list is reset to its top without firing scroll events, so the first items
		// show each time.
		tk2dUIScrollableArea scrollObj = GameObject.Find("EquipScrollableArea").GetComponent<tk2dUIScrollableArea>();
		scrollObj.SetScrollPercentWithoutEvent(0f);
	}
	
	/// <summary>
	/// During the tutorial this page cannot be closed.
	/// </summary>
	void CloseGymequipmentspage () {	
		if(!gameManagerRef.isInTutorialMode)
		{
			// Outside the tutorial all three scene types send the page to x 1500 and the shop
			// background to x 0.
			if(gameManagerRef.scenetypeNumber == 1){
				Vector3 pos_0 = new Vector3(1500, gymequipmentsPage.transform.localPosition.y, gymequipmentsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            gymequipmentsPage.transform,
	                            0.3f,
	                            gymequipmentsPage.transform.localPosition,
	                            pos_0
	                    )
	                );
				
				Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
					StartCoroutine (
		                    ScreenTransform (
		                            gymShopBgPage.transform,
		                            0.3f,
		                            gymShopBgPage.transform.localPosition,
		                            pos_1
		                    )
		        );
			}
			if(gameManagerRef.scenetypeNumber == 2){
				Vector3 pos_0 = new Vector3(1500, gymequipmentsPage.transform.localPosition.y, gymequipmentsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            gymequipmentsPage.transform,
	                            0.3f,
	                            gymequipmentsPage.transform.localPosition,
	                            pos_0
	                    )
	                );
				
				Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
					StartCoroutine (
		                    ScreenTransform (
		                            gymShopBgPage.transform,
		                            0.3f,
		                            gymShopBgPage.transform.localPosition,
		                            pos_1
		                    )
		        );
			}
			if(gameManagerRef.scenetypeNumber == 3){
				Vector3 pos_0 = new Vector3(1500, gymequipmentsPage.transform.localPosition.y, gymequipmentsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            gymequipmentsPage.transform,
	                            0.3f,
	                            gymequipmentsPage.transform.localPosition,
	                            pos_0
	                    )
	                );
				
				Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
					StartCoroutine (
		                    ScreenTransform (
		                            gymShopBgPage.transform,
		                            0.3f,
		                            gymShopBgPage.transform.localPosition,
		                            pos_1
		                    )
		        );
			}
		}
	}
	
	/// <summary>
	/// Same swap for the extra items page, then ExtraScrollableArea is reset to its top.
	/// </summary>
	void ShowExtraitemspage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			
			Vector3 pos_1 = new Vector3(-1600, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, extraItemsPage.transform.localPosition.y, extraItemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            extraItemsPage.transform,
                            0.3f,
                            extraItemsPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, extraItemsPage.transform.localPosition.y, extraItemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            extraItemsPage.transform,
                            0.3f,
                            extraItemsPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, extraItemsPage.transform.localPosition.y, extraItemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            extraItemsPage.transform,
                            0.3f,
                            extraItemsPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		
		tk2dUIScrollableArea scrollObj = GameObject.Find("ExtraScrollableArea").GetComponent<tk2dUIScrollableArea>();
		scrollObj.SetScrollPercentWithoutEvent(0f);
	}
	
	/// <summary>
	/// Reverses ShowExtraitemspage with the same x 1500 and x 0 targets in each scene type.
	/// </summary>
	void CloseExtraitemspage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			Vector3 pos_0 = new Vector3(1500, extraItemsPage.transform.localPosition.y, extraItemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            extraItemsPage.transform,
                            0.3f,
                            extraItemsPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			Vector3 pos_0 = new Vector3(1500, extraItemsPage.transform.localPosition.y, extraItemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            extraItemsPage.transform,
                            0.3f,
                            extraItemsPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			Vector3 pos_0 = new Vector3(1500, extraItemsPage.transform.localPosition.y, extraItemsPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            extraItemsPage.transform,
                            0.3f,
                            extraItemsPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
	}
	
	
	/// <summary>
	/// The avatar page takes the sub-page slot: the shop background moves aside and the avatar page
	/// moves to x 0. No scroll area is reset.
	/// </summary>
	void showAvatarSelection () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			
			Vector3 pos_1 = new Vector3(-1600, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            avatarSelectionPage.transform,
                            0.3f,
                            avatarSelectionPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            avatarSelectionPage.transform,
                            0.3f,
                            avatarSelectionPage.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			
			Vector3 pos_1 = new Vector3(-1500, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            avatarSelectionPage.transform,
                            0.3f,
                            avatarSelectionPage.transform.localPosition,
                            pos_0
                    )
                );
		}
	}
	
	/// <summary>
	/// Reverses showAvatarSelection: the avatar page goes to x 1500 and the shop background to x 0.
	/// </summary>
	void CloseAvatariSelectionpage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			Vector3 pos_0 = new Vector3(1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            avatarSelectionPage.transform,
                            0.3f,
                            avatarSelectionPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			Vector3 pos_0 = new Vector3(1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            avatarSelectionPage.transform,
                            0.3f,
                            avatarSelectionPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			Vector3 pos_0 = new Vector3(1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            avatarSelectionPage.transform,
                            0.3f,
                            avatarSelectionPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, gymShopBgPage.transform.localPosition.y, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            gymShopBgPage.transform,
	                            0.3f,
	                            gymShopBgPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
	}
	
	/// <summary>
	/// Avatar category pages swap with the avatar page itself: the avatar page moves to −1500 and
	/// the category page to 0.
	/// </summary>
	void showMalePage () {	
		
		// Here all three scene types use −1500, unlike the shop swaps, where scene type 1 uses
		// −1600.
		if(gameManagerRef.scenetypeNumber == 1){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, Male_Chars.transform.localPosition.y, Male_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Male_Chars.transform,
                            0.3f,
                            Male_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, Male_Chars.transform.localPosition.y, Male_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Male_Chars.transform,
                            0.3f,
                            Male_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, Male_Chars.transform.localPosition.y, Male_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Male_Chars.transform,
                            0.3f,
                            Male_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		
		// The male scroll area is found by name and reset to the top without firing events.
		tk2dUIScrollableArea scrollObj = GameObject.Find("AvatarMaleScrollableArea").GetComponent<tk2dUIScrollableArea>();
		scrollObj.SetScrollPercentWithoutEvent(0f);
	}
	
	/// <summary>
	/// The category page parks at x 3000, or 4000 in scene 2. closeallshopPages always uses 3000.
	/// </summary>
	void closeMalePage () {	
		print("Close male page called");
		// Scene types 1 and 3 park the page at x 3000; scene type 2 below uses 4000.
		if(gameManagerRef.scenetypeNumber == 1){
			Vector3 pos_0 = new Vector3(3000, Male_Chars.transform.localPosition.y, Male_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Male_Chars.transform,
                            0.3f,
                            Male_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			// This is the one case that parks a category page at 4000; closeallshopPages later
			// moves the page to 3000.
			Vector3 pos_0 = new Vector3(4000, Male_Chars.transform.localPosition.y, Male_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Male_Chars.transform,
                            0.3f,
                            Male_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			Vector3 pos_0 = new Vector3(3000, Male_Chars.transform.localPosition.y, Male_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Male_Chars.transform,
                            0.3f,
                            Male_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
	}
	
	/// <summary>
	/// Same swap as showMalePage, with the female page coming to x 0.
	/// </summary>
	void showFemalePage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, FeMale_Chars.transform.localPosition.y, FeMale_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            FeMale_Chars.transform,
                            0.3f,
                            FeMale_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, FeMale_Chars.transform.localPosition.y, FeMale_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            FeMale_Chars.transform,
                            0.3f,
                            FeMale_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, FeMale_Chars.transform.localPosition.y, FeMale_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            FeMale_Chars.transform,
                            0.3f,
                            FeMale_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		
		// The scroll area reset here is the male one.
		tk2dUIScrollableArea scrollObj = GameObject.Find("AvatarMaleScrollableArea").GetComponent<tk2dUIScrollableArea>();
		scrollObj.SetScrollPercentWithoutEvent(0f);
	}
	
	/// <summary>
	/// Closes to x 3000 in all three scene types, matching the value closeallshopPages uses.
	/// </summary>
	void closeFemalePage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			Vector3 pos_0 = new Vector3(3000, FeMale_Chars.transform.localPosition.y, FeMale_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            FeMale_Chars.transform,
                            0.3f,
                            FeMale_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}	
		if(gameManagerRef.scenetypeNumber == 2){
			Vector3 pos_0 = new Vector3(3000, FeMale_Chars.transform.localPosition.y, FeMale_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            FeMale_Chars.transform,
                            0.3f,
                            FeMale_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}	
		if(gameManagerRef.scenetypeNumber == 3){
			Vector3 pos_0 = new Vector3(3000, FeMale_Chars.transform.localPosition.y, FeMale_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            FeMale_Chars.transform,
                            0.3f,
                            FeMale_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}	
	}
	
	/// <summary>
	/// Same swap as showMalePage, with the athletic page coming to x 0.
	/// </summary>
	void showAteleticpage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, Atheletic_Chars.transform.localPosition.y, Atheletic_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Atheletic_Chars.transform,
                            0.3f,
                            Atheletic_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, Atheletic_Chars.transform.localPosition.y, Atheletic_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Atheletic_Chars.transform,
                            0.3f,
                            Atheletic_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, Atheletic_Chars.transform.localPosition.y, Atheletic_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Atheletic_Chars.transform,
                            0.3f,
                            Atheletic_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		
		// The same male scroll area is reset here as well.
		tk2dUIScrollableArea scrollObj = GameObject.Find("AvatarMaleScrollableArea").GetComponent<tk2dUIScrollableArea>();
		scrollObj.SetScrollPercentWithoutEvent(0f);
	}
	
	/// <summary>
	/// Closes to x 1500 in every scene type, while closeallshopPages sends this page to 3000.
	/// </summary>
	void closeAteleticpage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			Vector3 pos_0 = new Vector3(1500, Atheletic_Chars.transform.localPosition.y, Atheletic_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Atheletic_Chars.transform,
                            0.3f,
                            Atheletic_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			Vector3 pos_0 = new Vector3(1500, Atheletic_Chars.transform.localPosition.y, Atheletic_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Atheletic_Chars.transform,
                            0.3f,
                            Atheletic_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			Vector3 pos_0 = new Vector3(1500, Atheletic_Chars.transform.localPosition.y, Atheletic_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Atheletic_Chars.transform,
                            0.3f,
                            Atheletic_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
	}
	
	/// <summary>
	/// Same swap as showMalePage, with the other-characters page coming to x 0.
	/// </summary>
	void showOtherCharPage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, Other_Chars.transform.localPosition.y, Other_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Other_Chars.transform,
                            0.3f,
                            Other_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, Other_Chars.transform.localPosition.y, Other_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Other_Chars.transform,
                            0.3f,
                            Other_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			
			Vector3 pos_1 = new Vector3(-1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
			
			Vector3 pos_0 = new Vector3(0.0f, Other_Chars.transform.localPosition.y, Other_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Other_Chars.transform,
                            0.3f,
                            Other_Chars.transform.localPosition,
                            pos_0
                    )
                );
		}
		// The male scroll area is reset again here.
		tk2dUIScrollableArea scrollObj = GameObject.Find("AvatarMaleScrollableArea").GetComponent<tk2dUIScrollableArea>();
		scrollObj.SetScrollPercentWithoutEvent(0f);
	}
	
	/// <summary>
	/// Closes to x 1500 in every scene type, like closeAteleticpage.
	/// </summary>
	void closeOtherCharPage () {	
		
		if(gameManagerRef.scenetypeNumber == 1){
			Vector3 pos_0 = new Vector3(1500, Other_Chars.transform.localPosition.y, Other_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Other_Chars.transform,
                            0.3f,
                            Other_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 2){
			Vector3 pos_0 = new Vector3(1500, Other_Chars.transform.localPosition.y, Other_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Other_Chars.transform,
                            0.3f,
                            Other_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
		if(gameManagerRef.scenetypeNumber == 3){
			Vector3 pos_0 = new Vector3(1500, Other_Chars.transform.localPosition.y, Other_Chars.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            Other_Chars.transform,
                            0.3f,
                            Other_Chars.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(0, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
				StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_1
	                    )
	        );
		}
	}
	
	
		/// <summary>
		/// The world page comes in at y 0 while the shop page goes to y 1000.
		/// </summary>
		void ShowWorldBgPage () {	
		// Opens only outside the tutorial, with no tab active and no other page holding
		// isUIOpened.
		if(!gameManagerRef.isInTutorialMode && objTabActive == 0 && !isUIOpened)
		{
			isUIOpened = true;
			Vector3 pos_0 = new Vector3(worldBgPage.transform.localPosition.x, 0.0f, worldBgPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            worldBgPage.transform,
                            0.3f,
                            worldBgPage.transform.localPosition,
                            pos_0
                    )
                );
			
			Vector3 pos_1 = new Vector3(gymShopBgPage.transform.localPosition.x, 1000, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            gymShopBgPage.transform,
                            0.3f,
                            gymShopBgPage.transform.localPosition,
                            pos_1
                    )
                );
				// PlayerObject is looked up only when the page opens, and the info screen is
				// closed through SendMessage.
				GameObject playerObj = GameObject.Find("PlayerObject");
				playerObj.SendMessage("closeInfoScreen");
		}
		}
		
		/// <summary>
		/// Both the world page and the shop page end at y 1000, and isUIOpened is cleared so
		/// another page can open.
		/// </summary>
		public void CloseWorldBgPage () {	
		
		if(objTabActive == 0)
		{
			isUIOpened = false;
			Vector3 pos_0 = new Vector3(worldBgPage.transform.localPosition.x, 1000, worldBgPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            worldBgPage.transform,
                            0.3f,
                            worldBgPage.transform.localPosition,
                            pos_0
                    )
                );
			
			// The shop page is sent to y 1000 again even though ShowWorldBgPage already moved it
			// there.
			Vector3 pos_1 = new Vector3(gymShopBgPage.transform.localPosition.x, 1000, gymShopBgPage.transform.localPosition.z);
				StartCoroutine (
                    ScreenTransform (
                            gymShopBgPage.transform,
                            0.3f,
                            gymShopBgPage.transform.localPosition,
                            pos_1
                    )
                );
		}
	}
	
	/// <summary>
	/// Resets every shop and avatar page to its off-screen spot. Pages move to x 1500, category
	/// pages to 3000, and the shop background snaps to (0, 1000, −620).
	/// </summary>
	public void closeallshopPages(){
		// The credits back button is restored here because removeCakeAndIceCream hides it before
		// opening the credit page.
		creditsBackButton.transform.localScale=Vector3.one;
		// Any uneaten drop brings the eat popup back up.
		if(gameManagerRef.isCakeDropped > 0 || gameManagerRef.isIceCreamDropped > 0){
			// A nonzero drop count brings the eat popup back; with both counts at 0 it stays as it
			// is.
			eatPopUpScreen.transform.localScale=Vector3.one;
		}
		if(gameManagerRef.isInTutorialMode){
			// In the tutorial only step 3 is handled, and only the equipment page needs closing.
			if(gameManagerRef.tutorialStep==3){
				// Only the equipment page slides away here; in this tutorial branch the other
				// pages are not moved.
				Vector3 pos_0 = new Vector3(1500, gymequipmentsPage.transform.localPosition.y, gymequipmentsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            gymequipmentsPage.transform,
	                            0.3f,
	                            gymequipmentsPage.transform.localPosition,
	                            pos_0
	                    )
	                );
				
				
				// Set directly instead of slid, so the shop background jumps while the equipment
				// page is still moving.
				gymShopBgPage.transform.localPosition = new Vector3(0, 1000, -620);
			}
		}
		else{
			// The targets are the same in all three scene types. A scene type outside 1 to 3 moves
			// no page but still resets the background and the flag below.
			if(gameManagerRef.scenetypeNumber == 1){
				Vector3 pos_0 = new Vector3(1500, decorativeitemsPage.transform.localPosition.y, decorativeitemsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            decorativeitemsPage.transform,
	                            0.3f,
	                            decorativeitemsPage.transform.localPosition,
	                            pos_0
	                    )
	                );
				
				Vector3 pos_1 = new Vector3(1500, foodPage.transform.localPosition.y, foodPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            foodPage.transform,
	                            0.3f,
	                            foodPage.transform.localPosition,
	                            pos_1
	                    )
	                );
				
				Vector3 pos_2 = new Vector3(1500, getmorecreditPage.transform.localPosition.y, getmorecreditPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            getmorecreditPage.transform,
	                            0.3f,
	                            getmorecreditPage.transform.localPosition,
	                            pos_2
	                    )
	                );
				
				Vector3 pos_3 = new Vector3(1500, gymequipmentsPage.transform.localPosition.y, gymequipmentsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            gymequipmentsPage.transform,
	                            0.3f,
	                            gymequipmentsPage.transform.localPosition,
	                            pos_3
	                    )
	                );
				
				Vector3 pos_4 = new Vector3(1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_4
	                    )
	                );
				
				Vector3 pos_5 = new Vector3(1500, extraItemsPage.transform.localPosition.y, extraItemsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            extraItemsPage.transform,
	                            0.3f,
	                            extraItemsPage.transform.localPosition,
	                            pos_5
	                    )
	                );
				
				// Category pages go to x 3000, further out than the x 1500 used for the shop
				// sub-pages.
				Vector3 pos_6 = new Vector3(3000, Male_Chars.transform.localPosition.y, Male_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            Male_Chars.transform,
	                            0.3f,
	                            Male_Chars.transform.localPosition,
	                            pos_6
	                    )
	                );
				
				Vector3 pos_7 = new Vector3(3000, FeMale_Chars.transform.localPosition.y, FeMale_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            FeMale_Chars.transform,
	                            0.3f,
	                            FeMale_Chars.transform.localPosition,
	                            pos_7
	                    )
	                );
				
				Vector3 pos_8 = new Vector3(3000, Atheletic_Chars.transform.localPosition.y, Atheletic_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            Atheletic_Chars.transform,
	                            0.3f,
	                            Atheletic_Chars.transform.localPosition,
	                            pos_8
	                    )
	                );
				
				Vector3 pos_9 = new Vector3(3000, Other_Chars.transform.localPosition.y, Other_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            Other_Chars.transform,
	                            0.3f,
	                            Other_Chars.transform.localPosition,
	                            pos_9
	                    )
	                );
			}
			if(gameManagerRef.scenetypeNumber == 2){
				Vector3 pos_0 = new Vector3(1500, decorativeitemsPage.transform.localPosition.y, decorativeitemsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            decorativeitemsPage.transform,
	                            0.3f,
	                            decorativeitemsPage.transform.localPosition,
	                            pos_0
	                    )
	                );
				
				Vector3 pos_1 = new Vector3(1500, foodPage.transform.localPosition.y, foodPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            foodPage.transform,
	                            0.3f,
	                            foodPage.transform.localPosition,
	                            pos_1
	                    )
	                );
				
				Vector3 pos_2 = new Vector3(1500, getmorecreditPage.transform.localPosition.y, getmorecreditPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            getmorecreditPage.transform,
	                            0.3f,
	                            getmorecreditPage.transform.localPosition,
	                            pos_2
	                    )
	                );
				
				Vector3 pos_3 = new Vector3(1500, gymequipmentsPage.transform.localPosition.y, gymequipmentsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            gymequipmentsPage.transform,
	                            0.3f,
	                            gymequipmentsPage.transform.localPosition,
	                            pos_3
	                    )
	                );
				
				Vector3 pos_4 = new Vector3(1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_4
	                    )
	                );
				
				Vector3 pos_5 = new Vector3(1500, extraItemsPage.transform.localPosition.y, extraItemsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            extraItemsPage.transform,
	                            0.3f,
	                            extraItemsPage.transform.localPosition,
	                            pos_5
	                    )
	                );
				
				Vector3 pos_6 = new Vector3(3000, Male_Chars.transform.localPosition.y, Male_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            Male_Chars.transform,
	                            0.3f,
	                            Male_Chars.transform.localPosition,
	                            pos_6
	                    )
	                );
				
				Vector3 pos_7 = new Vector3(3000, FeMale_Chars.transform.localPosition.y, FeMale_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            FeMale_Chars.transform,
	                            0.3f,
	                            FeMale_Chars.transform.localPosition,
	                            pos_7
	                    )
	                );
				
				Vector3 pos_8 = new Vector3(3000, Atheletic_Chars.transform.localPosition.y, Atheletic_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            Atheletic_Chars.transform,
	                            0.3f,
	                            Atheletic_Chars.transform.localPosition,
	                            pos_8
	                    )
	                );
				
				Vector3 pos_9 = new Vector3(3000, Other_Chars.transform.localPosition.y, Other_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            Other_Chars.transform,
	                            0.3f,
	                            Other_Chars.transform.localPosition,
	                            pos_9
	                    )
	                );
			}
			if(gameManagerRef.scenetypeNumber == 3){
				Vector3 pos_0 = new Vector3(1500, decorativeitemsPage.transform.localPosition.y, decorativeitemsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            decorativeitemsPage.transform,
	                            0.3f,
	                            decorativeitemsPage.transform.localPosition,
	                            pos_0
	                    )
	                );
				
				Vector3 pos_1 = new Vector3(1500, foodPage.transform.localPosition.y, foodPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            foodPage.transform,
	                            0.3f,
	                            foodPage.transform.localPosition,
	                            pos_1
	                    )
	                );
				
				Vector3 pos_2 = new Vector3(1500, getmorecreditPage.transform.localPosition.y, getmorecreditPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            getmorecreditPage.transform,
	                            0.3f,
	                            getmorecreditPage.transform.localPosition,
	                            pos_2
	                    )
	                );
				
				Vector3 pos_3 = new Vector3(1500, gymequipmentsPage.transform.localPosition.y, gymequipmentsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            gymequipmentsPage.transform,
	                            0.3f,
	                            gymequipmentsPage.transform.localPosition,
	                            pos_3
	                    )
	                );
				
				Vector3 pos_4 = new Vector3(1500, avatarSelectionPage.transform.localPosition.y, avatarSelectionPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            avatarSelectionPage.transform,
	                            0.3f,
	                            avatarSelectionPage.transform.localPosition,
	                            pos_4
	                    )
	                );
				
				Vector3 pos_5 = new Vector3(1500, extraItemsPage.transform.localPosition.y, extraItemsPage.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            extraItemsPage.transform,
	                            0.3f,
	                            extraItemsPage.transform.localPosition,
	                            pos_5
	                    )
	                );
				
				Vector3 pos_6 = new Vector3(3000, Male_Chars.transform.localPosition.y, Male_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            Male_Chars.transform,
	                            0.3f,
	                            Male_Chars.transform.localPosition,
	                            pos_6
	                    )
	                );
				
				Vector3 pos_7 = new Vector3(3000, FeMale_Chars.transform.localPosition.y, FeMale_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            FeMale_Chars.transform,
	                            0.3f,
	                            FeMale_Chars.transform.localPosition,
	                            pos_7
	                    )
	                );
				
				Vector3 pos_8 = new Vector3(3000, Atheletic_Chars.transform.localPosition.y, Atheletic_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            Atheletic_Chars.transform,
	                            0.3f,
	                            Atheletic_Chars.transform.localPosition,
	                            pos_8
	                    )
	                );
				
				Vector3 pos_9 = new Vector3(3000, Other_Chars.transform.localPosition.y, Other_Chars.transform.localPosition.z);
					StartCoroutine (
	                    ScreenTransform (
	                            Other_Chars.transform,
	                            0.3f,
	                            Other_Chars.transform.localPosition,
	                            pos_9
	                    )
	                );
			}
			// The shop background jumps to y 1000 at once, while the pages take 0.3 seconds to
			// slide out.
			gymShopBgPage.transform.localPosition = new Vector3(0, 1000, -620);
			// Clearing this lets the next page open. In the tutorial branch it stays set.
			isUIOpened = false;
		}
	}
	
	/// <summary>
	/// Runs the edit buttons in or out one after another with short delays. currentPopupItem
	/// records which set was shown so the close plays the same set.
	/// </summary>
	IEnumerator showButtons(bool val)
	{
		// currentEquipment is read from PlayerController on every call; it must not be null when
		// true is passed, or CompareTag throws.
		GameObject playerObj = GameObject.Find("PlayerObject");
		PlayerController scriptObj = playerObj.GetComponent<PlayerController>();
		
		print("showButtons");
		if(val)
		{
			print("True condition");
			// Ordinary equipment gets all five buttons (set 1), deco items three (set 2), and
			// fridges and beds two (set 3). currentEquipment must be set before true is passed.
			if(!(scriptObj.currentEquipment.transform.CompareTag("Fridge")) && !(scriptObj.currentEquipment.transform.CompareTag("Bed")) && !(scriptObj.currentEquipment.transform.CompareTag("DecoItem")))
			{
				print("Under if statement");
				// Clip names differ from the field names: move plays infopopout, info plays
				// movepopout, delete plays updatepopout and update plays DeletePopout.
				move.animation.Play("infopopout");
				// Delays of 0.05, 0.1, 0.15 and 0.2 seconds add up to 0.5, so the five buttons
				// start over half a second.
				yield return new WaitForSeconds(0.05f);
				rotate.animation.Play("rotatepopout");
				yield return new WaitForSeconds(0.1f);
				delete.animation.Play("updatepopout");
				yield return new WaitForSeconds(0.15f);
				info.animation.Play("movepopout");
				yield return new WaitForSeconds(0.2f);
				update.animation.Play("DeletePopout");
				// The set number is recorded only after the last button starts, so a close begun
				// before then finds 0 and does nothing.
				currentPopupItem = 1;
			}
			else if(scriptObj.currentEquipment.transform.CompareTag("DecoItem"))
			{
				print("Under else if statement");
				move.animation.Play("infopopout");
				yield return new WaitForSeconds(0.05f);
				rotate.animation.Play("rotatepopout");
				yield return new WaitForSeconds(0.1f);
				delete.animation.Play("updatepopout");
				currentPopupItem = 2;
			}
			else if(scriptObj.currentEquipment.transform.CompareTag("Fridge") || scriptObj.currentEquipment.transform.CompareTag("Bed"))
			{
				print("Under else if1 statement");
				move.animation.Play("infopopout");
				yield return new WaitForSeconds(0.05f);
				rotate.animation.Play("rotatepopout");
				
				currentPopupItem = 3;
			}
		}
		else
		{
			print("false condition");
			// With nothing shown, a close does nothing. The value is reset to 0 after the close
			// plays.
			if(currentPopupItem > 0)
			{
				// Closing set 1 waits 0.05, 0.1, 0.15 and 0.1 seconds, 0.4 in all, a tenth faster
				// than opening.
				if(currentPopupItem == 1)
				{
					move.animation.Play("infopopin");
					yield return new WaitForSeconds(0.05f);
					rotate.animation.Play("rotatepopin");
					yield return new WaitForSeconds(0.1f);
					delete.animation.Play("updatepopin");
					yield return new WaitForSeconds(0.15f);
					info.animation.Play("movepopin");
					yield return new WaitForSeconds(0.1f);
					update.animation.Play("DeletePopin");
				}
				else if(currentPopupItem == 2)
				{
					move.animation.Play("infopopin");
					yield return new WaitForSeconds(0.05f);
					rotate.animation.Play("rotatepopin");
					yield return new WaitForSeconds(0.1f);
					delete.animation.Play("updatepopin");
				}
				else if(currentPopupItem == 3)
				{
					move.animation.Play("infopopin");
					yield return new WaitForSeconds(0.05f);
					rotate.animation.Play("rotatepopin");
				}
				
				// Resetting to 0 after the close lets the next true call record a fresh set.
				currentPopupItem = 0;
			}
		}
	}
	
	/// <summary>
	/// Enters the world gym (type 1) only while its paid window is open. Otherwise it records type
	/// 1 and shows the visit popup so the buy methods know which gym to extend.
	/// </summary>
	void worldGym()
	{
		print("world gym ");
		
		// The access window is checked first; only inside it does the tab state matter, and
		// outside it the visit popup opens whatever the tab state.
		if(CheckSavedTimeIsGreaterThanCurrentTime(gameManagerRef.worldGymOpenTime))
		{
			print("world gym 1");
			// Nothing happens here while another tab is active, so the count is not spent.
			if(objTabActive == 0)
			{
				GameObject playerObj = GameObject.Find("PlayerObject");
				PlayerController scriptObj = playerObj.GetComponent<PlayerController>();
				// The player's popup buttons are hidden and the player is reset before the save
				// and the gym load.
				scriptObj.hidePopupButtons();
				scriptObj.Reset();
				
				// The player's own gym is saved to the server only when leaving it. Moving from
				// one world gym to another skips the save.
				if(!gameManagerRef.isVisitingWorldGym)
				{
					_gamesaveload.saveDataToServer(string.Empty);
				}
				// One visit is used per entry. The count is not checked against zero here; only
				// the open time gates entry.
				gameManagerRef.worldGymCount--;
				// Gym type 1 is loaded through _GameSaveLoad; boxingGym and swimmingClub pass 2
				// and 3.
				_gamesaveload.loadGymType(1);
			}
		}
		else
		{
			print("world gym 2");
			// worldType is set before the popup shows, so buyOneVisit and buyThreeVisits extend
			// gym 1.
			worldType = 1;
			visitPopupScreen.transform.localScale=Vector3.one;
		}
	}
	
	/// <summary>
	/// Same flow as worldGym for gym type 2, gated by boxingGymOpenTime.
	/// </summary>
	void boxingGym()
	{
		if(CheckSavedTimeIsGreaterThanCurrentTime(gameManagerRef.boxingGymOpenTime))
		{
			if(objTabActive == 0)
			{
				GameObject playerObj = GameObject.Find("PlayerObject");
				PlayerController scriptObj = playerObj.GetComponent<PlayerController>();
				scriptObj.hidePopupButtons();
				scriptObj.Reset();
				
				if(!gameManagerRef.isVisitingWorldGym)
				{
					_gamesaveload.saveDataToServer(string.Empty);
				}
				gameManagerRef.boxingGymCount--;
				// 2 picks the boxing gym in loadGymType and matches the worldType set below.
				_gamesaveload.loadGymType(2);
			}
		}
		else
		{
			worldType = 2;
			visitPopupScreen.transform.localScale=Vector3.one;
		}
	}
	
	/// <summary>
	/// Same flow as worldGym for gym type 3, gated by swimmingPoolTime.
	/// </summary>
	void swimmingClub()
	{
		if(CheckSavedTimeIsGreaterThanCurrentTime(gameManagerRef.swimmingPoolTime))
		{
			if(objTabActive == 0)
			{
				GameObject playerObj = GameObject.Find("PlayerObject");
				PlayerController scriptObj = playerObj.GetComponent<PlayerController>();
				scriptObj.hidePopupButtons();
				scriptObj.Reset();
				
				if(!gameManagerRef.isVisitingWorldGym)
				{
					_gamesaveload.saveDataToServer(string.Empty);
				}
				gameManagerRef.swimmingPoolCount--;
				// 3 picks the swimming gym in loadGymType and matches the worldType set below.
				_gamesaveload.loadGymType(3);
			}
		}
		else
		{
			worldType = 3;
			visitPopupScreen.transform.localScale=Vector3.one;
		}
	}
	
	/// <summary>
	/// Shows how many cakes and ice creams were dropped. These counts are what eatCakeAndIceCream
	/// will apply.
	/// </summary>
	public void enableEatPopUpScreen(){
		eatPopUpScreen.transform.localScale=Vector3.one;
		// The two drop values are counts and show as plain integers; they are the amounts
		// eatCakeAndIceCream will apply.
		popupCakeCount.text = gameManagerRef.isCakeDropped.ToString();
		popupIcecreamCount.text = gameManagerRef.isIceCreamDropped.ToString();
	}
	
	/// <summary>
	/// Each dropped cake costs 40 XP and adds 50 fat. Each ice cream costs 50 XP and adds 40 fat.
	/// For example, 2 cakes and 1 ice cream give XP −130 and fat +140, so fat is capped at 100.
	/// </summary>
	void eatCakeAndIceCream(){
		
		// The cake cost is subtracted before the ice cream cost, and XP may go below 0 between the
		// two lines.
		gameManagerRef.PlayerXP -= gameManagerRef.isCakeDropped * 40;
		gameManagerRef.PlayerXP -= gameManagerRef.isIceCreamDropped * 50;
		// XP is floored at 0 only after both subtractions.
		if(gameManagerRef.PlayerXP <0){
			gameManagerRef.PlayerXP = 0;
		}
		
		// Fat is only capped above, since it only grows here. For example, fat 30 with one ice
		// cream becomes 70, under the cap.
		gameManagerRef.PlayerFat += gameManagerRef.isCakeDropped * 50;
		gameManagerRef.PlayerFat += gameManagerRef.isIceCreamDropped * 40;
		
		if(gameManagerRef.PlayerFat >100){
			gameManagerRef.PlayerFat = 100;
		}
		// The counts are cleared so the same drops cannot be eaten twice.
		gameManagerRef.isIceCreamDropped = 0;
		gameManagerRef.isCakeDropped = 0;
		// The popup hides after the counts are cleared, so closeallshopPages will not bring it
		// back.
		eatPopUpScreen.transform.localScale=Vector3.zero;
	}
	
	/// <summary>
	/// Paying 100 coins throws the drops away without any stat change. With fewer coins, the credit
	/// page opens instead and the drops stay.
	/// </summary>
	void removeCakeAndIceCream(){
		// Both are hidden before the coin check, so the popup closes either way; if drops remain,
		// closeallshopPages brings the eat popup and the back button back.
		creditsBackButton.transform.localScale=Vector3.zero;
		eatPopUpScreen.transform.localScale=Vector3.zero;
		if(gameManagerRef.PlayerCoins >= 100){
			// Exactly 100 coins is enough. The charge goes through addCoinData, and both drop
			// counts are cleared together.
			_gamesaveload.addCoinData(-100);
			gameManagerRef.isIceCreamDropped = 0;
			gameManagerRef.isCakeDropped = 0;
		}
		else{
			// The credit page is opened outside the normal shop flow, so the UI-open flag is set
			// here to block other pages.
			isUIOpened = true;
			ShowCreditpage ();
		}
	}
	
	/// <summary>
	/// The ids match the worldType and loadGymType numbers, 1 to 3. Any other id changes nothing.
	/// </summary>
	public void unlockWorldGyms(int id)
	{
		switch(id)
		{
		case 1:
			// Each gym's lock overlay is hidden by scale, so scaling it back to one would show it
			// again.
			worldGymLocked.transform.localScale=Vector3.zero;
			break;
		case 2:
			boxingGymLocked.transform.localScale=Vector3.zero;
			break;
		case 3:
			swimmingGymLocked.transform.localScale=Vector3.zero;
			break;
		}
	}
	
	void closeVisitPage()
	{
		// Hides the visit popup by scale; the buy methods call this before applying their
		// purchase.
		visitPopupScreen.transform.localScale=Vector3.zero;
	}
	
	/// <summary>
	/// Buys two hours of access to the gym picked by worldType for 60 coins. worldType is set by
	/// worldGym, boxingGym or swimmingClub just before they open the visit popup.
	/// </summary>
	void buyOneVisit()
	{
		// Exactly 60 coins is enough because the check uses >=.
		if(gameManagerRef.PlayerCoins >= 60)
		{
			// Coins are deducted before the switch, so a worldType outside 1 to 3 takes the coins
			// and grants nothing.
			_gamesaveload.addCoinData(-60);
			print("buying for id "+worldType);
		
			// The popup closes before the purchase is applied, so it is gone even for a worldType
			// outside 1 to 3.
			closeVisitPage();
		
			switch(worldType)
			{
				case 1:
					// If access is still open, the two hours are added to the current expiry
					// rather than to now. For example, expiry 14:00 and now 13:00 gives a new
					// expiry of 16:00, not 15:00.
					if(CheckSavedTimeIsGreaterThanCurrentTime(gameManagerRef.worldGymOpenTime))
					{
						// The stored string is parsed back to a long and rebuilt with FromBinary,
						// which keeps the DateTime kind it was saved with.
						long temp = Convert.ToInt64(gameManagerRef.worldGymOpenTime);
						DateTime tempTime = System.DateTime.FromBinary(temp);
						tempTime = tempTime.AddHours(2);
						// Written back as decimal text of the ToBinary long, the form
						// CheckSavedTimeIsGreaterThanCurrentTime reads.
						gameManagerRef.worldGymOpenTime = tempTime.ToBinary().ToString();
					}
					else
					{
						// Access has already lapsed, so the new window starts from the local
						// clock.
						gameManagerRef.worldGymOpenTime = System.DateTime.Now.AddHours(2).ToBinary().ToString();
					}
					
					// The visit count rises by one per purchase, whether the window was extended
					// or started fresh.
					gameManagerRef.worldGymCount++;
				break;
			
				case 2:
					if(CheckSavedTimeIsGreaterThanCurrentTime(gameManagerRef.boxingGymOpenTime))
					{
						long temp = Convert.ToInt64(gameManagerRef.boxingGymOpenTime);
						DateTime tempTime = System.DateTime.FromBinary(temp);
						tempTime = tempTime.AddHours(2);
						gameManagerRef.boxingGymOpenTime = tempTime.ToBinary().ToString();
					}
					else
					{
						// Lapsed boxing access restarts two hours from the local clock.
						gameManagerRef.boxingGymOpenTime = System.DateTime.Now.AddHours(2).ToBinary().ToString();
					}
					 // One boxing visit is added, matching the one worldGym-style entry spends in
					 // boxingGym.
					 gameManagerRef.boxingGymCount++;
					break;
			
				case 3:
					if(CheckSavedTimeIsGreaterThanCurrentTime(gameManagerRef.swimmingPoolTime))
					{
						long temp = Convert.ToInt64(gameManagerRef.swimmingPoolTime);
						DateTime tempTime = System.DateTime.FromBinary(temp);
						tempTime = tempTime.AddHours(2);
						gameManagerRef.swimmingPoolTime = tempTime.ToBinary().ToString();
					}
					else
					{
						// Lapsed pool access restarts two hours from the local clock.
						gameManagerRef.swimmingPoolTime = System.DateTime.Now.AddHours(2).ToBinary().ToString();
					}
					gameManagerRef.swimmingPoolCount++;
					break;
			}
		}
		else
		{
			// The message gets 1001 and no coins are taken.
			_gamesaveload.CreateNotEnoughCoinsMsg(1001);
		}
	}
	
	/// <summary>
	/// Buys three visits for 120 coins. It adds six hours and three to the count, following the
	/// same rule as buyOneVisit of extending from the current expiry when access is still open.
	/// </summary>
	void buyThreeVisits()
	{
		// Exactly 120 coins is enough, which is twice the single-visit price for three visits.
		if(gameManagerRef.PlayerCoins >= 120)
		{
			// Coins are charged and the popup closed before the switch, so a worldType outside 1
			// to 3 takes the coins and grants nothing.
			_gamesaveload.addCoinData(-120);
			closeVisitPage();
		
			switch(worldType)
			{
				case 1:
					// For example, expiry 14:00 and now 13:00 gives a new expiry of 20:00.
					if(CheckSavedTimeIsGreaterThanCurrentTime(gameManagerRef.worldGymOpenTime))
					{
						long temp = Convert.ToInt64(gameManagerRef.worldGymOpenTime);
						DateTime tempTime = System.DateTime.FromBinary(temp);
						tempTime = tempTime.AddHours(6);
						gameManagerRef.worldGymOpenTime = tempTime.ToBinary().ToString();
					}
					else
					{
						gameManagerRef.worldGymOpenTime = System.DateTime.Now.AddHours(6).ToBinary().ToString();
					}
					// Three visits are added at once, one for each two-hour block bought.
					gameManagerRef.worldGymCount += 3;
				break;
			
				case 2:
					if(CheckSavedTimeIsGreaterThanCurrentTime(gameManagerRef.boxingGymOpenTime))
					{
						long temp = Convert.ToInt64(gameManagerRef.boxingGymOpenTime);
						DateTime tempTime = System.DateTime.FromBinary(temp);
						tempTime = tempTime.AddHours(6);
						gameManagerRef.boxingGymOpenTime = tempTime.ToBinary().ToString();
					}
					else
					{
						// Lapsed boxing access restarts six hours from the local clock.
						gameManagerRef.boxingGymOpenTime = System.DateTime.Now.AddHours(6).ToBinary().ToString();
					}
					 // Three boxing visits are added, the same as for the world gym.
					 gameManagerRef.boxingGymCount += 3;
					break;
			
				case 3:
					if(CheckSavedTimeIsGreaterThanCurrentTime(gameManagerRef.swimmingPoolTime))
					{
						long temp = Convert.ToInt64(gameManagerRef.swimmingPoolTime);
						DateTime tempTime = System.DateTime.FromBinary(temp);
						tempTime = tempTime.AddHours(6);
						gameManagerRef.swimmingPoolTime = tempTime.ToBinary().ToString();
					}
					else
					{
						// Lapsed pool access restarts six hours from the local clock.
						gameManagerRef.swimmingPoolTime = System.DateTime.Now.AddHours(6).ToBinary().ToString();
					}
					// Three pool visits are added to swimmingPoolCount.
					gameManagerRef.swimmingPoolCount += 3;
					break;
			}
		}
		else
		{
			// The message gets 1002 and no coins are taken.
			_gamesaveload.CreateNotEnoughCoinsMsg(1002);
		}
	}
	
	/// <summary>
	/// Returns true only when the stored time is strictly later than now. The string must hold a
	/// long made by DateTime.ToBinary; a non-numeric string throws from Convert.ToInt64. A null
	/// string converts to 0, which reads back as DateTime.MinValue and so always returns false.
	/// </summary>
	bool CheckSavedTimeIsGreaterThanCurrentTime(string previousTime){
		bool isGreater = false;
		// Besides non-numeric text, a number outside the range of long makes Convert.ToInt64
		// throw, and a long that is not a valid ToBinary value makes FromBinary throw.
		long temp = Convert.ToInt64(previousTime);
		DateTime savedTime = System.DateTime.FromBinary(temp);
		// DateTime.Now is local time, so a value saved from local time compares directly, and
		// changing the device clock moves the result.
		DateTime now = System.DateTime.Now; 
		
		// A positive span means the stored time is still ahead. For example, stored 14:00 and now
		// 13:30 gives 1800 seconds, so the result is true.
		TimeSpan span = savedTime - now;
		
		// Equal times give 0 seconds and so return false; access counts as open only while the
		// stored time is still ahead.
		if(span.TotalSeconds> 0)
		{
			isGreater = true;
		}
		return isGreater;
	}
	
	void setMusicState()
	{

	}
	
	void setEffectsState()
	{
		
	}
}
