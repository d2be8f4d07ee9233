/*
 * Runs a gym game's session across three scenes. In the mode-selection scene it checks the
 * network, then signs the player in as a Facebook user, a guest or a name-and-email account. It
 * then moves to the loading scene, which loads the gym scene asynchronously. In the gym scene,
 * Start either rebuilds the saved gym from the server's JSON snapshot in two passes (layout, then
 * player data) or resets the shared SingletonClass state to a new game; createSnapshot writes the
 * same shape that prepareEquipments reads, matching field names by reflection. Coroutines poll the
 * crew status, request a push token and settle a raid cut off by a restart, while PlayerPrefs
 * carry the login mode, user id, token and battle values between runs.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public partial class _GameSaveLoad : MonoBehaviour
{
		/// <summary>
		/// Crew screen state. Awake resets it to kNone, and resultForGroupDetails sets it to
		/// kAlreadyInGroup, kInvited or kCanCreateGroup from the server's reply.
		/// </summary>
		enum GroupState
		{
			kNone, kProfile, kEdit_profile, kInvite, kBan, kRemove_crew, kRent_gym, kCreate_group,
			kVisit_a_gym, kLevel_up, kReport_game, kGo_back_to_own_gym, kPlaying_game,
			kCanCreateGroup, kAlreadyInGroup, kInvited
		};

		private GroupState groupState = GroupState.kNone;
	
		bool _ShouldSave;
		bool _ShouldLoad;
		bool _SwitchSave;
		bool _SwitchLoad;
	
		/// <summary>
		/// Chooses the pass prepareEquipments runs: false places the saved equipment and
		/// decorations, true restores the player's values and collections. Callers set it false,
		/// call, set it true and call again, so the layout always exists before the player data is
		/// applied.
		/// </summary>
		bool _isPlayerDetailsTurn;
		string _data = "";
	
		/// <summary>
		/// Start sets this to the data folder, and receiveWritablePath replaces it with the path
		/// the platform reports; LoadXML reads _FileLocation + _FileName, so the value must end in
		/// a slash.
		/// </summary>
		string _FileLocation;
		string _FileName;
	   string gameStatusString="";

		string levelName;
	
		public bool isGameLoaded;
		bool isFBSessionFound;
		bool isFBCancelled;
		bool isFileExist;
		bool isGymLevelLoaded;
		bool shouldFriendListScrollVisible;
		bool shouldShowCreateGroupScroll;
		bool isGoingBackToOwnGymPressed;
		public string userNameStr = "";
		public string emailIDStr = "";
		public string passwordStr = "";
		bool shouldShowChatWindow;
		public bool isGlobalChat=false;
		bool isCallForGettingAllChat;
		bool isSearchingGroup;
		public bool isInChatScreen;
		int opponentUserId;
		bool isVisitingWorldGym;
		string stringToEdit="";
		string opponentPlayerLevel ="0";
		List<object> scrollArray = new List<object>();
		Vector2 friendListScroll = Vector2.zero;
		List<object> searchResultArray = new List<object>();
		List<object> chatDetailsArray = new List<object>();
		List<object> groupDetailsArray = new List<object>();
		List<object> inboxDetailsArray = new List<object>();
		List<string> abusiveWordsList = new List<string>();
		bool shouldCreatePanelVisible;
		bool shouldShowGroupWindow;
		public bool displayOptions;
		public tk2dUITextInput chatText;
		public tk2dUITextInput globalInput;
		public tk2dUITextInput searchgroupInput;
		public tk2dUITextInput groupinput;
		public tk2dUITextInput groupDescriptionInput;
		public tk2dTextMesh globalInputMesh;
		public tk2dUIScrollableArea autoScrollableArea;
		public tk2dUILayout scrollpane;
		public tk2dUIScrollableArea autoScrollableAreajoingrp;
		public tk2dUILayout scrollpaneforgroup;
		public tk2dUIScrollableArea scrollableAreaForJoinCrew;
		public tk2dUILayout scrollPaneForJoinCrew;
		public tk2dUIScrollableArea scrollableAreaForViewCrew;
		public tk2dUILayout crewMemberPanel;
		public tk2dTextMesh crewName;
		public tk2dTextMesh crewMemberCount;
		public tk2dTextMesh crewDescriptionText;
		public tk2dUIItem joinBtn;
		public tk2dSprite joinBtnSpriteInCrewDetail;
		public tk2dSprite loginToFBSprite;
		public tk2dUIScrollableArea AchievementsScrollableArea;
		public tk2dUILayout achievementsprfb2;
		public tk2dUILayout achievementsprfb3;
		public tk2dUILayout achievementsprfb4;
		public tk2dUIScrollableArea TopplayerScrollableArea;
		public tk2dUILayout topplayerprefab;
		public tk2dUIScrollableArea TopcrewScrollableArea;
		public tk2dUILayout topcrewprefab;
		public tk2dUIScrollableArea BattlelogScrollableArea;
		public tk2dUILayout battlelogprefab;
		public tk2dUIItem backFromWorldGymSprite;
		public tk2dUIItem backFromVisitSprite;
		public GameObject GymBase;
		public GameObject poster;
		public GameObject chatPopupObject;
		public GameObject crewPopupObject;
		public GameObject playerPopupObject;
		public int chatPlayerID;
		public int chatCrewID;
		public GameObject completeUIObject;
		int coinsEarned;
		public tk2dUIScrollableArea InboxScrollableArea;
		public tk2dUILayout InboxPrefab;
		tk2dUILayout layout;
		LBUIManager _code;
		ArrayList destroyArraylist;
		tk2dUIScrollableArea listArea;
		Vector3 cameraPosition;
		Quaternion cameraRotation;
		IDictionary crewMemberDetails;
		bool isCheckedOnGroups;
		public GameObject securityGuardObject;
		bool isAutoLoginAsGuest;
		IDictionary opponentPlayerConfig;
		/// <summary>
		/// Maps each achievement name to its detail dictionary, whose "isAchieved" entry is "1"
		/// once earned. createSnapshot saves the names marked "1", and prepareEquipments rebuilds
		/// the defaults and marks the saved names again.
		/// </summary>
		Dictionary<string, object> achievementMainDict = new Dictionary<string, object>();
		IDictionary opponentAchievementDict;
		IDictionary opponentAvailableFoodItemsDict;
		IDictionary opponentAvailableDecorationItemsDict;
		List<object> opponentHiddenObjectsList = new List<object>();
		public Material[] gymBaseMaterials;
		bool isLoadingGame;
		bool isReturningToOwnGym;
		/// <summary>
		/// Functions of the native plugin linked into the player ("__Internal"). Where this code
		/// calls them it first checks for RuntimePlatform.IPhonePlayer, except fetchUserDetails,
		/// which isFacebookLoggedIn calls directly.
		/// </summary>
		[DllImport ("__Internal")]
		private static extern void   getWritablePath ();
		[DllImport ("__Internal")]
		private static extern float   checkFacebookLogin ();
		[DllImport ("__Internal")]
		private static extern void   logOutFromFB ();
		[DllImport ("__Internal")]
		private static extern void   isFacebookSessionOpen ();
		[DllImport ("__Internal")]
		private static extern void   fetchUserDetails ();
		[DllImport ("__Internal")]
		private static extern void   callCreateLocalNotification (int typeNumber);
		[DllImport ("__Internal")]
		private static extern float   cancelNotification ();
		AsyncOperation async;
		public Texture2D emptyProgressBar;
		public Texture2D fullProgressBar;
		public EasyFontTextMesh battleLogMessage;
		public EasyFontTextMesh inboxMessage;
		public EasyFontTextMesh topCrewMessage;
		public GameObject[] characters;
		[DllImport ("__Internal")]
		private static extern float buyProduct (int productID);
		public tk2dUIItem bananaBuyBtn;
		public GameObject bananaBuyDsbBtn;
		int bananaBuyCount;
		public tk2dUIItem securityGuardBuyButton;
		public tk2dUIItem shield1BuyButton;
		public tk2dUIItem shield2BuyButton;
		public tk2dUIItem fridgeUseButton;
		public tk2dUIItem leftArrow;
		public tk2dUIItem rightArrow;
		public GameObject infoScreen;
		[DllImport ("__Internal")]
		private static extern void   setIsInGamePlayMode (int value);
		[DllImport ("__Internal")]
		public static extern void   PurchaseItem (int PurchaseItem);
		[DllImport ("__Internal")]
		public static extern void   setIsInPurchaseMode (int value);
		[DllImport ("__Internal")]
		public static extern void   saveDataToServerInXCode (string data);
		[DllImport ("__Internal")]
		public static extern void   sendPlayerConfigToXCode (string data);
		[DllImport ("__Internal")]
		public static extern void getHexToken();
		/// <summary>
		/// Shared game state that outlives scene loads. Many of its public fields are read and
		/// written by name through reflection, so the names in countValues, equipmentValues and
		/// playerValues must match its fields exactly.
		/// </summary>
		SingletonClass gameManagerRef = SingletonClass.GetInstance ();
		public bool isLoggingAsCustomUser;
		public bool isSignUpMode;
		GameObject androidPurchaseManager;
		float yPosition;
		ECPNManager ecpnManager;
		List<string> currentEquipments = new List<string>();
		bool deviceIdRegistered;
		string currentUserConfig = "";
		GameObject currentLoginScreen;
		bool loginToFacebookPressed;
		bool isOpponentGymLoaded;
		bool isGetRandomUserCalled;
		/// <summary>
		/// "NoPush" stands for "no device token yet". The value is sent as androidPushId on every
		/// sign-in, and ReceiveDeviceHexToken replaces it.
		/// </summary>
		string hexToken = "NoPush";
		bool isJustVisiting;
		int BatleModeTime=60;
		bool isArrowVisible;
		

	
		/// <summary>
		/// musicConfig 1 mutes the AudioSource object, and 0 sets full volume and plays.
		/// PlayerPrefs.GetInt returns 0 for a missing key, so music plays by default; any other
		/// stored number leaves the source untouched.
		/// </summary>
		void Awake ()
		{
			groupState = GroupState.kNone;
			int isMute = PlayerPrefs.GetInt ("musicConfig");
			if (isMute == 1) {
				GameObject.Find ("AudioSource").GetComponent<AudioSource> ().volume = 0;
			} else if (isMute == 0) {
				AudioSource audioSource = GameObject.Find ("AudioSource").GetComponent<AudioSource> ();
				audioSource.volume = 1;
				audioSource.Play ();
			}
		}

		void Start ()
		{
			string sysLang = Application.systemLanguage.ToString ();
			print ("Language is "+sysLang);
			levelName = Application.loadedLevelName;
			print ("levelName "+levelName);
			destroyArraylist = new ArrayList ();
			_isPlayerDetailsTurn = false;
			isGameLoaded = false;
			gameManagerRef.amIGroupOwner = false;
			_FileLocation = Application.dataPath + "/";
			
			_FileName = "GameDetails.json";
			// This local shadows the field. An empty stored token is replaced by "NoPush", and
			// deviceIdRegistered is true only for a real token; the field is then copied from the
			// prefs so it holds "NoPush" rather than an empty string.
			string hexToken = PlayerPrefs.GetString ("HexToken");
			if(string.IsNullOrEmpty(hexToken)){
				PlayerPrefs.SetString ("HexToken","NoPush");
				deviceIdRegistered = false;
			}
			else if(hexToken.CompareTo("NoPush")==0){
				deviceIdRegistered = false;
			}else{
				deviceIdRegistered = true;
			}
			this.hexToken = PlayerPrefs.GetString ("HexToken");
			// IsGuest records how the player signs in: "FirstTimePlay" before any sign-in, "True"
			// for a guest, "False" for Facebook, "Custom" for a name-and-email account.
			// callCheckInternetConnection branches on it.
			string isGuest = PlayerPrefs.GetString ("IsGuest");
			if(string.IsNullOrEmpty(isGuest)){
				PlayerPrefs.SetString ("IsGuest","FirstTimePlay");
				isGuest = PlayerPrefs.GetString ("IsGuest");
			}
			if(GameObject.FindGameObjectWithTag("LoginAsGuestPopup")){ 
				Destroy (GameObject.FindGameObjectWithTag("LoginAsGuestPopup"));
			}
			print ("IsGuestString is "+isGuest);
			// Scene names carry the scene type number as a suffix; with scenetypeNumber 2 this
			// branch runs in "Gymworld2".
			if (this.levelName.CompareTo ("Gymworld"+gameManagerRef.scenetypeNumber) == 0) {
				androidPurchaseManager = GameObject.Find("AndroidPurchaseManager");
				PlayerPrefs.SetString("IsFirstTimePlay","False");
				if (Application.platform == RuntimePlatform.IPhonePlayer)
					setIsInGamePlayMode(1);
				// isDataAvailableInServer comes from the last sign-in reply. With 1 and a
				// non-empty snapshot, the gym is rebuilt: first the layout pass, then the player
				// pass. Otherwise a new game starts with these values.
				if(PlayerPrefs.GetInt("isDataAvailableInServer")==1){
					if(!gameManagerRef.userDetailsString.Equals(string.Empty)){
						gameManagerRef.isStartingNewGame = false;
						print ("prepare equiptments from server data at start");
						_isPlayerDetailsTurn = false;
						prepareEquipments();
						_isPlayerDetailsTurn = true;
						prepareEquipments();
					}else{
						print ("Starting game from here");
						gameManagerRef.PlayerLevel = 1;
						gameManagerRef.PlayerEnergy = 20;
						gameManagerRef.PlayerMuscle = 0;
						gameManagerRef.PlayerFat = 0;
						gameManagerRef.PlayerHealth = 50;
						gameManagerRef.PlayerCoins = 250;
						gameManagerRef.PlayerXP = 10;
						gameManagerRef.PlayerHunger = 100;
						gameManagerRef.PlayerMaxLevel = 1;
						gameManagerRef.isStartingNewGame = true;
						assignInitialValues ();
						createDefaultAchievementDetails();
						// A player who shared on Facebook starts the new game with 80 extra coins.
						if(gameManagerRef.isSharedOnFacebook)
							addCoinData(80);
						unlockWorldGyms();
					}
				}else{
					// No server data: the new game starts here with 10 muscle, 10 fat and 20
					// hunger, unlike the branch above (0, 0 and 100).
					print ("asking to load json in local");
					gameManagerRef.PlayerLevel = 1;
					gameManagerRef.PlayerEnergy = 20;
					gameManagerRef.PlayerMuscle = 10;
					gameManagerRef.PlayerFat = 10;
					gameManagerRef.PlayerHealth = 50;
					gameManagerRef.PlayerCoins = 250;
					gameManagerRef.PlayerXP = 10;
					gameManagerRef.PlayerHunger = 20;
					gameManagerRef.PlayerMaxLevel = 1;
					unlockWorldGyms();
					gameManagerRef.isStartingNewGame = true;
					assignInitialValues ();
					createDefaultAchievementDetails();
					if(!gameManagerRef.isStartingNewGame)
						LoadXML();
					if(gameManagerRef.isSharedOnFacebook)
							addCoinData(80);
				}
			
				// Crew status polling starts 5.2 s after the gym loads and only for a player
				// signed in to the server.
				if(gameManagerRef.isLoggedIntoServer){
					StartCoroutine("RefreshServerDetails",5.2f);
				}
				_code = GameObject.Find ("Code").GetComponent ("LBUIManager") as LBUIManager;
				// Cakes and ice creams dropped in the gym while the player was away are offered to eat.
				if(gameManagerRef.isCakeDropped > 0 || gameManagerRef.isIceCreamDropped > 0)
					_code.enableEatPopUpScreen();
				changeSteteOfCharactersOnStore();
				AddAbusiveWords();
				print ("gameManagerRef.remainingShieldTime is "+gameManagerRef.remainingShieldTime);
				// The shield buttons depend on the shield time left from the saved state.
				StartCoroutine("EnableShieldButtons",gameManagerRef.remainingShieldTime);
				ecpnManager = FindObjectOfType(typeof(ECPNManager)) as ECPNManager;
				StartCoroutine("GetTokenAfterDelay");
				// BattleStarted 1 means a raid was in progress when the game last stopped, so its
				// result is settled before play goes on.
				int isBattleStarted = PlayerPrefs.GetInt("BattleStarted");
				print ("isBattleStarted is "+isBattleStarted);
				if(isBattleStarted == 1){
					saveOpponentConfigurationIntoServerManually(PlayerPrefs.GetInt("OpponentUserId"));
				}
			}else if (this.levelName.CompareTo ("ModeSelectionScene"+gameManagerRef.scenetypeNumber) == 0) {
				// Returning to mode selection drops the server session, so a fresh sign-in must
				// fill isDataAvailableInServer again.
				PlayerPrefs.SetInt("isDataAvailableInServer",0);
				gameManagerRef.isLoggedIntoServer = false;
				StartCoroutine("LoadModeSelectionSceneAfterDelay");
				string isFirstTimePlay = PlayerPrefs.GetString("IsFirstTimePlay");
				if(string.IsNullOrEmpty(isFirstTimePlay)){
					PlayerPrefs.SetString("IsFirstTimePlay","True");
					print ("Setting as true IsFirstTimePlay");
				}
				if(Application.platform == RuntimePlatform.IPhonePlayer){
					// On iOS the native plugin supplies the writable path; elsewhere the data
					// folder is passed straight to receiveWritablePath.
					getWritablePath();
				}else{
					receiveWritablePath(Application.dataPath);
				}
			}else if (this.levelName.CompareTo ("LoadingScene") == 0) {
				// The loading scene loads whatever nextLevelName holds; resultForSignIntoServer
				// sets it to the gym scene before loading this one.
				StartCoroutine(LoadALevel(gameManagerRef.nextLevelName));
			}
	}
	/// <summary>
	/// Fills abusiveWordsList with the words the chat screens check against. It is called once,
	/// from Start in the gym scene, so the list is built once per component.
	/// </summary>
	void AddAbusiveWords(){
		abusiveWordsList.Add("Fucking");
		abusiveWordsList.Add("Fucked");
		abusiveWordsList.Add("Fucker");
		abusiveWordsList.Add("Fuck");
		abusiveWordsList.Add("Sucking");
		abusiveWordsList.Add("Sucker");
		abusiveWordsList.Add("Suck");
		abusiveWordsList.Add("Bastard");
		abusiveWordsList.Add("Motherfucker");
		abusiveWordsList.Add("Cocksucker");
		abusiveWordsList.Add("Cock");
		abusiveWordsList.Add("Asshole");
		abusiveWordsList.Add("Ass");
		abusiveWordsList.Add("Bitches");
		abusiveWordsList.Add("Bitch");
		abusiveWordsList.Add("Sluts");
		abusiveWordsList.Add("Slut");
		abusiveWordsList.Add("Dick");
		abusiveWordsList.Add("Penis");
		abusiveWordsList.Add("Pussy");
		abusiveWordsList.Add("Vagina");
		abusiveWordsList.Add("Cunt");
		abusiveWordsList.Add("Shit");
		abusiveWordsList.Add("Sex");
	}
	/// <summary>
	/// Waits 3 s, then asks ECPNManager for a device token only while the stored token is still
	/// "NoPush"; ecpnManager is found in Start just before this starts.
	/// </summary>
	IEnumerator GetTokenAfterDelay(){
		yield return new WaitForSeconds(3);
		if(PlayerPrefs.GetString("HexToken").CompareTo("NoPush")==0){
			ecpnManager.RequestDeviceToken();
		}
	}

	/// <summary>
	/// The network check runs 3 s after the mode-selection scene opens.
	/// </summary>
	IEnumerator LoadModeSelectionSceneAfterDelay(){
		yield return new WaitForSeconds(3);
		checkInternetConnection();
	}
	
	IEnumerator LoadALevel(string levelName){
		// The operation is kept in the field async; the coroutine resumes when the load completes.
		async = Application.LoadLevelAsync(levelName);
		yield return async;
	}
	GameObject activityIndicator;
	/// <summary>
	/// Any earlier indicator is destroyed first, so at most one spinner exists at a time.
	/// </summary>
	void loadActivityIndicator(Vector3 position){
		stopActivityIndicator();
		activityIndicator = new GameObject("ActivityIndicator");
		activityIndicator.transform.position = position;
		activityIndicator.AddComponent<ActivityIndicator>();
	}
	void stopActivityIndicator(){
		Destroy(activityIndicator);
		activityIndicator = null;
	}
	/// <summary>
	/// Reachability is tested by fetching a public web page; any WWW error counts as no connection
	/// and shows the NetworkError prefab.
	/// </summary>
	void checkInternetConnection(){
		loadActivityIndicator(new Vector3(0,0,-3000.373f));
		getStatus("Checking internet Connection");
		string url = "http://www.google.com";
		WWW www = new WWW(url);
		StartCoroutine(callCheckInternetConnection(www));
	}
	
	/// <summary>
	/// On success, the stored IsGuest mode decides the next step. "False" (Facebook) and "True"
	/// (guest) re-sign in automatically with the stored ServerUserID, though "False" does so only
	/// when that id is not 0. "FirstTimePlay" stops the spinner and shows the Facebook login
	/// button. "Custom" re-signs in with the stored name, email and key. Any other value leaves the
	/// spinner running.
	/// </summary>
	IEnumerator callCheckInternetConnection(WWW www){
		yield return www; // returns when done
		if (www.error == null) {
			print ("done internet connection found");
			getStatus("Internet connection found!");
			string isFirstTimePlay = PlayerPrefs.GetString ("IsFirstTimePlay");
			print ("isFirstTimePlay "+isFirstTimePlay);
			if(isFirstTimePlay.CompareTo("False")==0){
				print ("Is FirstTimePlay is "+isFirstTimePlay);
				// IsFirstTimePlay becomes "False" once the gym scene has started, so this marks a
				// returning player.
				isLoadingGame=true;
			}
			string isGuestString = PlayerPrefs.GetString("IsGuest");
			print ("isguest string is "+isGuestString);
			if(isGuestString.CompareTo("False")==0){
				print ("Asking to auto login");
				if(Application.platform == RuntimePlatform.IPhonePlayer)
					isFacebookSessionOpen();
				gameManagerRef.serverUserID = int.Parse (PlayerPrefs.GetString ("ServerUserID"));
				if(gameManagerRef.serverUserID!=0){
					 gameManagerRef.playerFBID = PlayerPrefs.GetString("FBID");
					 isAutoLoginAsGuest = true;
					 loginAsGuest();
				 }
			}else if(isGuestString.CompareTo("True")==0){
				gameManagerRef.serverUserID = int.Parse (PlayerPrefs.GetString ("ServerUserID"));
				isAutoLoginAsGuest = true;
				loginAsGuest();
			}else if(isGuestString.CompareTo("FirstTimePlay")==0){
				PlayerPrefs.SetString("FBID","0");
				loginToFacebookPressed = false;
				stopActivityIndicator();
				loginToFBSprite.transform.localScale = Vector3.one;
				if(currentLoginScreen){
					Destroy(currentLoginScreen);
				}
			}else if(isGuestString.CompareTo("Custom")==0){
				userNameStr = PlayerPrefs.GetString("UserName");
				emailIDStr = PlayerPrefs.GetString("Email");						
				// No password is kept on the device: the key the server gave at the last sign-in stands for it.
				gameManagerRef.APIKey = PlayerPrefs.GetString("APIKey");
				signingInAsCustomUser(userNameStr,emailIDStr,passwordStr,false);
			}
		} else {
			Instantiate (Resources.Load ("Models/Prefabs/NetworkError"));
			print ("error in internet");
			getStatus("Internet connection failed!");
		}
	}
	
	/// <summary>
	/// Reply to the native login check: "true" goes on to fetch the user's details, "false" clears
	/// the spinner and shows the login button again; any other string is ignored.
	/// </summary>
	public void isFacebookLoggedIn(string isLoggedInFB){
		if(isLoggedInFB.CompareTo("true")==0){
			print ("isFacebook Logged in is true in unity");
			fetchUserDetails();
		}else if(isLoggedInFB.CompareTo("false")==0){
			print ("Stopping 3");
			print ("isFacebook Logged in is false in unity");
			stopActivityIndicator();
			loginToFBSprite.transform.localScale = new Vector3(1,1,1);
		}
	}
	void loginToFacebook(){
		// On iOS only the first press starts the native login check. On Android every press asks
		// the FacebookShare object to log in; the flag is set either way and cleared again in
		// callCheckInternetConnection's first-play branch.
		if(Application.platform == RuntimePlatform.IPhonePlayer && !loginToFacebookPressed){
			checkFacebookLogin();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			GameObject.Find ("FacebookShare").SendMessage ("loginToFacebook");
			loadActivityIndicator(new Vector3(0,0,-3000));
		}
		loginToFacebookPressed = true;
	}
	void logoutFromGame(){
		Instantiate (Resources.Load ("Models/Prefabs/ResetGame"));
	}
	void logoutFromFacebook(){
		print ("Calling logoutFromFacebook");
		print ("Calling logoutFromFacebook 1================================");
		FB.Logout();
	}
	public void getStatus(string statusString){
		gameStatusString = statusString;
	}
	/// <summary>
	/// Sets both the shared storage path and _FileLocation, each with a trailing slash, and after
	/// 0.2 s runs the player pass. That pass reads the snapshot only when isDataAvailableInServer
	/// is 1, which the mode-selection Start has just reset to 0 until a sign-in reply sets it.
	/// </summary>
	public void receiveWritablePath(string data){
		gameManagerRef.fileStoragePath = data + "/";
		_FileLocation = data + "/";
		Debug.Log("receiveWritablePath is received "+ data);
		_isPlayerDetailsTurn = false;
		_FileName = "GameDetails.json";
		StartCoroutine(Wait(0.2f));
	}
	
	/// <summary>
	/// Reschedules itself after each poll, so crew status is refreshed every 5.2 s for as long as
	/// this component lives.
	/// </summary>
	IEnumerator RefreshServerDetails(float seconds){
		yield return new WaitForSeconds(seconds);
		checkServerForGroupDetails();
		StartCoroutine(RefreshServerDetails(5.2f));
	}
	IEnumerator Wait(float seconds){
		yield return new WaitForSeconds(seconds);
		loadPlayerDetails();
	}
	/// <summary>
	/// Runs only the player-data pass, not the layout pass, and leaves the flag false afterwards.
	/// </summary>
	void loadPlayerDetails(){
		_isPlayerDetailsTurn = true;
		_FileName = "GameDetails.json";
		if(PlayerPrefs.GetInt("isDataAvailableInServer")==1){
			prepareEquipments();
		}
		_isPlayerDetailsTurn = false;
	}
	public void changePlayerState(string state){
		// The string must be a whole number, such as "7" for the fat figure; the player object is
		// rebuilt at once.
		gameManagerRef.PlayerState = int.Parse(state);
		WaitAndCreatePlayer();
	}
	// The select screen's figure is the body the new game starts with: 1 thin, 7 fat.
	public void ThinCharacter(){
		gameManagerRef.PlayerState = 1;
	}
	public void FatCharacter(){
		gameManagerRef.PlayerState = 7;
	}
	void WaitAndCreatePlayer(){
		// A state of 0 (never chosen) falls back to 1, the thin figure, before the PlayerObject is
		// asked to create the player.
		if(gameManagerRef.PlayerState == 0)
			gameManagerRef.PlayerState = 1;
		print ("calling createplayer from gamesaveload");
		GameObject playerObject = GameObject.Find("PlayerObject");
		playerObject.SendMessage("createPlayer");
	}
	public void createExternNotification(int typeNumber){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			print ("creating the notification in gamesaveload "+typeNumber);
			callCreateLocalNotification(typeNumber);
		}
	}
	public void cancelExternNotification(){
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			print ("called cancelExternNotification in gamesaveload");
			cancelNotification();
		}
	}
	public void FBSessionFound(string data){
		print ("fb session found");
	}
	public void FBCancelled(string data){
		print ("fb session cancelled");
		// Only recorded here; nothing in this component reads it back.
		isFBCancelled = true;
	}
	public void receiveFBDetails(string data){
		print ("received FB details are "+data);
		loginToFBSprite.transform.localScale = Vector3.zero;
		// Expects "name,id,gender,escapedName": for "Ann,123,female,Ann" the id is "123". Sign-in
		// starts before the prefs are written, but the request is asynchronous, so IsGuest is
		// "False" before the reply arrives.
		string[] fbDetails = data.Split(new char[] { ',' });
		gameManagerRef.playerFBName = fbDetails[0];
		gameManagerRef.playerFBID = fbDetails[1];
		gameManagerRef.playerFBGender = fbDetails[2];
		gameManagerRef.playerEscapedName = fbDetails [3];
		print ("name  "+gameManagerRef.playerFBName +"  id  "+gameManagerRef.playerFBID +"  Gen  "+gameManagerRef.playerFBGender+"  Escaped Name  "+gameManagerRef.playerEscapedName+"  URL is  "+gameManagerRef.playerPicURL);
		signIntoServer ();
		PlayerPrefs.SetString("FBID",gameManagerRef.playerFBID);
		PlayerPrefs.SetString("IsGuest","False");
	}
	/// <summary>
	/// The same sign-in as receiveFBDetails, for when the Facebook fields are already filled.
	/// </summary>
	public void callSignIntoServer(){
		PlayerPrefs.SetString("IsGuest","False");
		PlayerPrefs.SetString("FBID",gameManagerRef.playerFBID);
		loginToFBSprite.transform.localScale = Vector3.zero;
		signIntoServer ();
	}
	void EnterLoginDetails(){
		Debug.Log ("Enter login details method");
		loginToFBSprite.transform.localScale = Vector3.zero;
		Debug.Log ("Enter login details method 2");
		Instantiate (Resources.Load ("Models/Prefabs/EnterName"));
		Debug.Log ("Enter login details method 1");
	}
	void LoadSigningOptions(){
		loginToFBSprite.transform.localScale = Vector3.zero;
		// The page is handed to setCurrentLoginScreenObject; resultForSignIntoServer destroys
		// currentLoginScreen after a successful sign-in.
		GameObject instance = (GameObject)Instantiate(Resources.Load("Models/Prefabs/SigningPage"));
		setCurrentLoginScreenObject(instance);
	}
	void backToLoginOptions(){
		loginToFBSprite.transform.localScale = Vector3.one;
	}
	/// <summary>
	/// A first guest sign-in sends an empty userId, so the server assigns one; an automatic one
	/// resends the stored id, for example "signin?userId=42&amp;facebookId=0&amp;name=...". The
	/// name is URL-escaped here, while gender and facebookThumbnail go with no value. IsGuest
	/// becomes "True" before the reply.
	/// </summary>
	void loginAsGuest(){
		print ("Isautologin "+isAutoLoginAsGuest);
		PlayerPrefs.SetString("IsGuest","True");
		string playerLocalName = PlayerPrefs.GetString("PlayerLocalName");
		playerLocalName = WWW.EscapeURL(playerLocalName);
		gameManagerRef.playerFBID = PlayerPrefs.GetString("FBID");
		string url;
		if(!isAutoLoginAsGuest)
				url= gameManagerRef.baseURL + "signin?userId=&";
		else
				url = gameManagerRef.baseURL + "signin?userId=" + gameManagerRef.serverUserID;
		url += "&facebookId=" + gameManagerRef.playerFBID;
		url += "&name=" + playerLocalName;
		url += "&gender&";
		url += "facebookThumbnail&";
		url += "androidPushId=" + this.hexToken;
		print ("Url is "+url);
		WWW www = new WWW(url);
		StartCoroutine(resultForSignIntoServer(www));
		loadActivityIndicator(new Vector3(0,0,-3000));
	}
		void ReceiveDeviceHexToken(string _hexToken)
		{   
				// The token is stored first, so later sign-ins send it as androidPushId. If
				// already signed in, it is also pushed to the server with the current APIKey.
				PlayerPrefs.SetString("HexToken",_hexToken);
				this.hexToken = _hexToken;
				print ("Registering HexToken is "+hexToken);
				 if(gameManagerRef.isLoggedIntoServer){
					string url = gameManagerRef.baseURL + "updateuserdevice?";
					url += "APIKey="+gameManagerRef.APIKey;
					url += "&deviceId=" + hexToken;
					print ("updateuserdevice url "+gameManagerRef.baseURL + "updateuserdevice?");
					WWW www = new WWW(url);
					StartCoroutine(serverResponseForUpdateDeviceToken(www));
				} 
		}
		IEnumerator serverResponseForUpdateDeviceToken(WWW www){
				// The reply is only logged; failure changes no state.
				yield return www;
				if (www.error == null){
					Debug.Log("WWW serverResponseForUpdateDeviceToken Ok!: " + www.text);
				} else {
					Debug.Log ("WWW Error: "+ www.error);
				}
		}
	public void signingInAsCustomUser(string name, string email, string password, bool register){
		// These flags tell resultForSignIntoServer which error prefab to show and that the name,
		// email and key must be stored. register picks the "register?" endpoint over "login?".
		isLoggingAsCustomUser = true;
		isSignUpMode = register;
		userNameStr = name;
		emailIDStr = email;
		passwordStr = password;
		string url = gameManagerRef.baseURL + (register ? "register?" : "login?");
		url += "name=" + name;
		url += "&email=" + email;
		url += "&password=" + password;
		url += "&APIKey=" + gameManagerRef.APIKey;
		url += "&androidPushId=" + this.hexToken;
		WWW www = new WWW(url);
		StartCoroutine(resultForSignIntoServer(www));
		loadActivityIndicator(new Vector3(0,0,-3000));
	}
	/// <summary>
	/// Shared reply handler for the guest, Facebook and account sign-ins. On error the spinner
	/// stops and the matching error prefab appears, with nothing else changed. On success the
	/// reply's userId, APIKey, userDetails snapshot and isDataAvailable flag are stored. Then the
	/// gym scene is queued through the loading scene, where Start reads them.
	/// </summary>
	IEnumerator resultForSignIntoServer(WWW www){
		yield return www;
		stopActivityIndicator();
		if (www.error != null) {
			print ("sign in failed: "+www.error);
			if(!isLoggingAsCustomUser)
				Instantiate (Resources.Load ("Models/Prefabs/NetworkError"));
			else if(isSignUpMode)
				Instantiate (Resources.Load ("Models/Prefabs/RegistrationError"));
			else
				Instantiate (Resources.Load ("Models/Prefabs/LoginError"));
			yield break;
		}
		IDictionary reply = (IDictionary)MiniJSON.Json.Deserialize(www.text);
		gameManagerRef.serverUserID = Convert.ToInt32(reply["userId"]);
		PlayerPrefs.SetString("ServerUserID", gameManagerRef.serverUserID.ToString());
		gameManagerRef.APIKey = (string)reply["APIKey"];
		gameManagerRef.isLoggedIntoServer = true;
		gameManagerRef.userDetailsString = (string)reply["userDetails"];
		PlayerPrefs.SetInt("isDataAvailableInServer", Convert.ToInt32(reply["isDataAvailable"]));
		// Storing the account and setting IsGuest to "Custom" lets the next launch sign in again
		// without the password, through the stored key.
		if(isLoggingAsCustomUser){
			PlayerPrefs.SetString("UserName", userNameStr);
			PlayerPrefs.SetString("Email", emailIDStr);
			PlayerPrefs.SetString("APIKey", gameManagerRef.APIKey);
			PlayerPrefs.SetString("IsGuest", "Custom");
		}
		print ("signed in as server user "+gameManagerRef.serverUserID);
		if(currentLoginScreen){
			Destroy(currentLoginScreen);
		}
		gameManagerRef.nextLevelName = "Gymworld"+gameManagerRef.scenetypeNumber;
		Application.LoadLevel("LoadingScene");
	}
	void signIntoServer(){
		// The Facebook sign-in sends the name already escaped by the native side, plus gender and
		// a fixed thumbnail address.
		string url = gameManagerRef.baseURL + "signin?userId=&";
		url += "facebookId=" + gameManagerRef.playerFBID + "&";
		url += "name=" + gameManagerRef.playerEscapedName + "&";
		url += "gender=" + gameManagerRef.playerFBGender + "&";
		url += "facebookThumbnail=https://fbcdn-profile-a.akamaihd.net/static-ak/rsrc.php/v2/yo/r/UlIqmHJn-SK.gif&";
		url += "androidPushId=" + this.hexToken;
		print ("Url is "+url);
		WWW www = new WWW(url);
		StartCoroutine(resultForSignIntoServer(www));
	}
	// What a save keeps of the shared state besides the collections: counts, and each equipment's
	// health and level.
	static readonly string[] countValues = {
		"bananaCount", "broccoliCount", "burgerCount", "chickenCount", "energyDrinkCount", "fatBurnerPillCount",
		"muscleBoosterPillCount", "pizzaCount", "proteinShakeCount", "steakCount", "cakeCount", "iceCreamCount",
		"isCakeDropped", "isIceCreamDropped", "DJBooth1Count", "DJBooth2Count", "LightStand1Count", "LightStand2Count",
		"LightStand3Count", "LightStand4Count", "Speaker1Count", "Speaker2Count", "Speaker3Count", "Statue1Count",
		"Statue2Count", "worldGymCount", "boxingGymCount", "swimmingPoolCount", "isSecurityGuardPresent", "remainingShieldTime"
	};
	/// <summary>
	/// assignInitialValues sets each name ending in "Level" to 1 and the rest to 100, so
	/// "equipmentSquatLevel" becomes 1 and "equipmentSquatHealth" 100.
	/// </summary>
	static readonly string[] equipmentValues = {
		"equipmentCycleHealth", "equipmentThreadMillHealth", "equipmentChinupsHealth", "equipmentLegpressHealth",
		"equipmentPunchBagHealth", "equipmentShoulderPressHealth", "equipmentSitupsHealth", "equipmentSquatHealth",
		"equipmentBenchPressHealth", "equipmentDumbellHealth", "equipmentDumbellLevel", "equipmentBenchPressLevel",
		"equipmentSquatLevel", "equipmentSitupsLevel", "equipmentShoulderPressLevel", "equipmentLegpressLevel",
		"equipmentChinupsLevel", "equipmentCycleLevel", "equipmentThreadMillLevel"
	};
	// The player's own values a save keeps, besides the counts and the equipment values.
	static readonly string[] playerValues = {
		"PlayerCoins", "PlayerEnergy", "PlayerFat", "PlayerMuscle", "PlayerXP", "PlayerHunger", "PlayerHealth",
		"PlayerLevel", "PlayerMaxLevel", "PlayerState", "PlayerType", "playerGender", "isTutorialOver",
		"worldGymOpenTime", "boxingGymOpenTime", "swimmingPoolTime", "bananaPurchaseTime"
	};
	// Builds the gym from gameManagerRef.userDetailsString, the snapshot saveDataToServer wrote:
	// first the layout (the equipment and decorations placed), then the player's data.
	void prepareEquipments(){
		// MiniJSON yields dictionaries, lists, strings and longs for whole numbers, so each value
		// is converted where the game expects an int.
		IDictionary details = (IDictionary)MiniJSON.Json.Deserialize(gameManagerRef.userDetailsString);
		// Layout pass: each saved item is loaded from the decorations folder when its key is in
		// decorationKeys, else from the equipment folder, then placed and turned about the
		// vertical axis only; it returns before any player data is read.
		if(!_isPlayerDetailsTurn){
			// Cleared so AddItemToCurrentList rebuilds the list only from the saved gym, without
			// duplicates from an earlier pass.
			currentEquipments.Clear();
			foreach(IDictionary item in (IList)details["gym"]){
				string tag = (string)item["tag"];
				string folder = Array.IndexOf(decorationKeys, tag) >= 0 ? "Models/Decorations/" : "Models/Equipments/";
				GameObject equipment = (GameObject)Instantiate(Resources.Load(folder+tag));
				equipment.transform.position = new Vector3(Convert.ToSingle(item["x"]), Convert.ToSingle(item["y"]), Convert.ToSingle(item["z"]));
				equipment.transform.localEulerAngles = new Vector3(0, Convert.ToSingle(item["rotation"]), 0);
				AddItemToCurrentList(tag);
			}
			return;
		}
		// Each key must name a public SingletonClass field. An int field gets the long converted,
		// so a saved 250 for PlayerCoins becomes the int 250; other fields, such as the open
		// times, take the value as read.
		IDictionary values = (IDictionary)details["values"];
		foreach(string name in values.Keys){
			System.Reflection.FieldInfo field = typeof(SingletonClass).GetField(name);
			field.SetValue(gameManagerRef, field.FieldType == typeof(int) ? Convert.ToInt32(values[name]) : values[name]);
		}
		// The collections are replaced whole, so items missing from the snapshot are dropped.
		copyInto((IDictionary)details["availableEquipments"], gameManagerRef.availableEquipments);
		copyInto((IDictionary)details["availableFoodItems"], gameManagerRef.availableFoodItems);
		copyInto((IDictionary)details["availableDecorations"], gameManagerRef.availableDecorations);
		gameManagerRef.availableCharacters.Clear();
		foreach(object character in (IList)details["availableCharacters"])
			gameManagerRef.availableCharacters.Add((string)character);
		// Achievements are reset to their defaults, then each saved name is marked "1"; a name not
		// among the defaults is skipped.
		createDefaultAchievementDetails();
		foreach(object name in (IList)details["achievements"]){
			if(achievementMainDict.ContainsKey((string)name))
				((Dictionary<string, object>)achievementMainDict[(string)name])["isAchieved"] = "1";
		}
		// With the values restored, the figure, store, food, fridge and decoration states are
		// rebuilt from them.
		WaitAndCreatePlayer();
		assignStateOfEquipmentsInitiallyOnStore();
		activateFoodItem();
		activateFoodItemsOnFridgeInitially();
		foreach(string decoration in gameManagerRef.availableDecorations.Keys)
			changeStateOfDecorationOnStore(decoration);
		// a bought guard stands, its button hidden, while its counter lasts, as buying leaves them
		if(gameManagerRef.isSecurityGuardPresent > 0){
			securityGuardObject.SetActive(true);
			securityGuardBuyButton.gameObject.SetActive(false);
		}
		startTutorial();
	}
	// Whole numbers come back from JSON as long; the game keeps them as int.
	void copyInto(IDictionary saved, Dictionary<string, object> collection){
		// Cleared first so keys absent from the save vanish; a saved whole number such as 3
		// arrives as long and is stored as int 3.
		collection.Clear();
		foreach(string key in saved.Keys)
			collection[key] = saved[key] is long ? (object)Convert.ToInt32(saved[key]) : saved[key];
	}
	// What the player places from the store: the equipment, by its tags, and the decorations.
	List<string> placedTags { get { return new List<string>(equipmentKeys) { "DecoItem" }; } }
	// A placed item's store key: an equipment's tag, a decoration's name (its prefab's).
	public static string placedKey(GameObject item){
		// Unity appends "(Clone)" to instantiated objects, so removing it gives the resource name
		// prepareEquipments loads.
		return item.CompareTag("DecoItem") ? item.name.Replace("(Clone)", "") : item.tag;
	}
	// The snapshot of the player's own state and gym, as prepareEquipments reads it.
	string createSnapshot(){
		// The values are read by reflection from the three name arrays, so the keys match what
		// prepareEquipments writes back.
		Dictionary<string, object> values = new Dictionary<string, object>();
		foreach(string[] names in new string[][] { playerValues, countValues, equipmentValues })
			foreach(string name in names)
				values[name] = typeof(SingletonClass).GetField(name).GetValue(gameManagerRef);
		List<object> achievements = new List<object>();
		foreach(KeyValuePair<string, object> achievement in achievementMainDict){
			if((string)((Dictionary<string, object>)achievement.Value)["isAchieved"] == "1")
				achievements.Add(achievement.Key);
		}
		// Every object carrying a placed tag is saved with its key, position and vertical
		// rotation; each read of placedTags builds a new list.
		List<object> gym = new List<object>();
		foreach(string tag in placedTags){
			foreach(GameObject equipment in GameObject.FindGameObjectsWithTag(tag)){
				Dictionary<string, object> item = new Dictionary<string, object>();
				item["tag"] = placedKey(equipment);
				item["x"] = equipment.transform.position.x;
				item["y"] = equipment.transform.position.y;
				item["z"] = equipment.transform.position.z;
				item["rotation"] = equipment.transform.localEulerAngles.y;
				gym.Add(item);
			}
		}
		// The collections are stored without copying but serialized at once, so the string
		// reflects their state at this call.
		Dictionary<string, object> details = new Dictionary<string, object>();
		details["values"] = values;
		details["availableEquipments"] = gameManagerRef.availableEquipments;
		details["availableFoodItems"] = gameManagerRef.availableFoodItems;
		details["availableDecorations"] = gameManagerRef.availableDecorations;
		details["availableCharacters"] = gameManagerRef.availableCharacters;
		details["achievements"] = achievements;
		details["gym"] = gym;
		return MiniJSON.Json.Serialize(details);
	}
	// A fresh gym: nothing owned or placed, every count at zero, each equipment at level 1 with full
	// health, the venues never bought. The player's figure is made (the new game's: male, of the
	// select screen's type and body), the store set for the level, and the tutorial starts for a
	// player who has not finished it.
	void assignInitialValues(){
		gameManagerRef.availableEquipments.Clear();
		gameManagerRef.availableFoodItems.Clear();
		gameManagerRef.availableDecorations.Clear();
		gameManagerRef.availableCharacters.Clear();
		gameManagerRef.battleLogList.Clear();
		currentEquipments.Clear();
		// Counts, including the shield time and guard counter, start at zero.
		foreach(string name in countValues)
			typeof(SingletonClass).GetField(name).SetValue(gameManagerRef, 0);
		foreach(string name in equipmentValues)
			typeof(SingletonClass).GetField(name).SetValue(gameManagerRef, name.EndsWith("Level") ? 1 : 100);
		// A null time means the venue was never opened or bought, or no banana purchase was made.
		gameManagerRef.worldGymOpenTime = null;
		gameManagerRef.boxingGymOpenTime = null;
		gameManagerRef.swimmingPoolTime = null;
		gameManagerRef.bananaPurchaseTime = null;
		gameManagerRef.playerGender = "Male";
		WaitAndCreatePlayer();
		checkEquipmentsForPlayerLevel();
		startTutorial();
	}
	void startTutorial(){
		// isTutorialOver 0 means the tutorial is unfinished; both the new game and a restored game
		// check it.
		if(gameManagerRef.isTutorialOver == 0)
			Instantiate(Resources.Load("Models/Prefabs/Tutorial"));
	}
	void createDefaultAchievementDetails(){
		// Cleared first, so the defaults replace any earlier achievement state.
		achievementMainDict.Clear();
		createDefaultAchievementForOldUsers();
	}
	// The three venues are open to every player: their lock sprites on the HUD go.
	void unlockWorldGyms(){
		LBUIManager code = GameObject.Find ("Code").GetComponent<LBUIManager>();
		// Venue ids run from 1 to 3.
		for(int id = 1; id <= 3; id++)
			code.unlockWorldGyms(id);
	}
	void LoadXML(){
		// Reads the local GameDetails.json into the shared snapshot and rebuilds it in the same
		// two passes as Start; without the file nothing changes.
		if(!System.IO.File.Exists(_FileLocation + _FileName))
			return;
		gameManagerRef.userDetailsString = System.IO.File.ReadAllText(_FileLocation + _FileName);
		_isPlayerDetailsTurn = false;
		prepareEquipments();
		_isPlayerDetailsTurn = true;
		prepareEquipments();
	}
	// A raid cut off by a restart: what it left is delivered now, and its coins credited once the server
	// has it; of a raid that ended, only the coins.
	void saveOpponentConfigurationIntoServerManually(int opponentUserId){
		// An empty OpponentConfig means the raid's result was already delivered, so only the
		// earned coins are credited and the battle prefs cleared.
		if(PlayerPrefs.GetString("OpponentConfig") == ""){
			addCoinData(PlayerPrefs.GetInt("CoinsEarned"));
			clearBattlePrefs();
			return;
		}
		// sendOpponentConfiguration starts the upload and returns its request; the reply is
		// awaited below.
		StartCoroutine(resultForSaveOpponentConfigurationManually(sendOpponentConfiguration(opponentUserId)));
	}
	IEnumerator resultForSaveOpponentConfigurationManually(WWW www){
		yield return www;
		// Coins are credited only once the server accepted the result; on error nothing is
		// cleared, so the stored battle values remain for a later Start to read.
		if (www.error == null) {
			addCoinData(PlayerPrefs.GetInt("CoinsEarned"));
			clearBattlePrefs();
		} else {
			Debug.Log ("WWW Error: "+ www.error);
		}
	}
	void checkServerForGroupDetails(){
		// Each poll also reloads the chat window, so chat refreshes on the same 5.2 s cycle.
		WWW www = new WWW(gameManagerRef.baseURL + "crewstatus?APIKey=" + gameManagerRef.APIKey);
		StartCoroutine(resultForGroupDetails(www));
		reloadChatWindow();
	}
	// The player's crew state; for an owner, a row from scrollpaneforgroup for each application
	// waiting, named "Applicant"+id, each below the last, whose ApplyButton accepts or rejects it.
	IEnumerator resultForGroupDetails(WWW www){
		yield return www;
		if (www.error != null) {
			print ("crew state not read: "+www.error);
			yield break;
		}
		IDictionary reply = (IDictionary)MiniJSON.Json.Deserialize(www.text);
		// isOwner must be a JSON boolean, since it is cast rather than converted.
		gameManagerRef.amIGroupOwner = (bool)reply["isOwner"];
		// Membership wins over an application: crewId 0 with appliedCrewId 5 gives kInvited, while
		// any non-zero crewId gives kAlreadyInGroup.
		if(Convert.ToInt32(reply["crewId"]) != 0)
			groupState = GroupState.kAlreadyInGroup;
		else if(Convert.ToInt32(reply["appliedCrewId"]) != 0)
			groupState = GroupState.kInvited;
		else
			groupState = GroupState.kCanCreateGroup;
		isCheckedOnGroups = true;
		// The previous poll's rows are destroyed first, so repeated polls do not stack duplicates.
		foreach(ApplyButton old in autoScrollableAreajoingrp.GetComponentsInChildren<ApplyButton>())
			Destroy(old.prefabObj);
		List<object> applicants = (List<object>)reply["applications"];
		for(int i = 0; i < applicants.Count; i++){
			IDictionary applicant = (IDictionary)applicants[i];
			tk2dUILayout row = Instantiate(scrollpaneforgroup) as tk2dUILayout;
			row.name = "Applicant" + applicant["userId"];
			row.transform.parent = autoScrollableAreajoingrp.transform;
			// Rows stack downwards from the top: the third applicant, i = 2, sits at y = -2 ×
			// crewRowSpacing.
			row.transform.localPosition = new Vector3(0, -crewRowSpacing * i, 0);
			// The first text mesh in the row shows the applicant's name, and ApplyButton keeps the
			// user id for accepting or rejecting.
			row.GetComponentsInChildren<tk2dTextMesh>()[0].text = (string)applicant["name"];
			row.GetComponent<ApplyButton>().id = Convert.ToInt32(applicant["userId"]);
		}
	}
}
