/*
 * Handlers for login, registration, chat and popup prefabs, many of which act and then remove
 * their own GameObject. They pass work to the _GameSaveLoad script on BaseFloor, either directly
 * or through SendMessage, and read input from the assigned text fields. resetTheGame clears the
 * shared SingletonClass data and saved PlayerPrefs, then reloads through LoadingScene.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour
{
		public int type;
		public tk2dTextMesh nameText;
		public tk2dTextMesh emailIdText;
		public tk2dUITextInput passwordTextInput;
		public tk2dUITextInput reEnterPasswordTextInput;
		
		_GameSaveLoad gameSaveLoadScript;
		SingletonClass gameManagerRef = SingletonClass.GetInstance ();

		// Use this for initialization
		void Start ()
		{
				GameObject baseFloor = GameObject.Find ("BaseFloor");
				// gameSaveLoadScript is assigned only here, so loginAsCustomUser, registerUser,
				// reloadGame and destroyObjectAndCreateLoginOptions rely on Start having run.
				gameSaveLoadScript = baseFloor.GetComponent<_GameSaveLoad> ();
		}

		// Update is called once per frame
		void Update ()
		{
	
		}

		void DestroyObject ()
		{
				Destroy (gameObject);
		}

		void destroyEquipment ()
		{
				GameObject player = GameObject.Find ("PlayerObject");   
				PlayerController script = player.GetComponent<PlayerController> ();
				 // The player deletes its equipment and hides its popup buttons before this popup
				 // is removed.
				 script.deleteEquipment ();
				 script.hidePopupButtons ();
				 Destroy (gameObject);
		}

		void loginAsGuestButton ()
		{
				string txt = nameText.text;
				if (!string.IsNullOrEmpty (txt)) {
						// Save the local name to login as guest player
						txt = WWW.EscapeURL (txt);
						PlayerPrefs.SetString ("PlayerLocalName", txt);
						GameObject baseFloor = GameObject.Find ("BaseFloor");
						baseFloor.SendMessage ("loginAsGuest");
						Destroy (gameObject);
				}
		}

		void backToLoginOptions ()
		{
				GameObject baseFloor = GameObject.Find ("BaseFloor");
				baseFloor.SendMessage ("backToLoginOptions");
				Destroy (gameObject);
		}

		void sendInboxMessage ()
		{
				string txt = nameText.text;
				// An empty message is not sent, and the popup stays open.
				if (!string.IsNullOrEmpty (txt)) {
						GameObject baseFloor = GameObject.Find ("BaseFloor");
						baseFloor.SendMessage ("sendInboxMessage", txt);
						Destroy (gameObject);
				}
		}
  

		void resetTheGame ()
		{
				print("Reset the game pressed");
				GameObject baseFloor = GameObject.Find ("BaseFloor");
				// Logs out through BaseFloor, then resets the singleton's tutorial state, visit
				// flags and cached lists. It also blanks the saved account, battle and key values,
				// leaving ServerUserID "0" and IsFirstTimePlay "True".
				baseFloor.SendMessage ("logoutFromFacebook");
				gameManagerRef.isTutorialOver = 0;
				gameManagerRef.isVisitingOthersGym = false;
				gameManagerRef.isVisitingWorldGym = false;
				gameManagerRef.availableFoodItems.Clear ();
				gameManagerRef.availableEquipments.Clear ();
				gameManagerRef.availableCharacters.Clear ();
                gameManagerRef.availableDecorations.Clear();
                gameManagerRef.battleLogList.Clear();
				PlayerPrefs.SetString ("IsGuest", string.Empty);
				PlayerPrefs.SetString ("IsFirstTimePlay", "True");
				PlayerPrefs.SetInt ("isDataAvailableInServer", 0);
				PlayerPrefs.SetString ("ServerUserID", "0");
				PlayerPrefs.SetString ("FBID", string.Empty);
                PlayerPrefs.SetString ("CurrentUserConfig", string.Empty);
                PlayerPrefs.SetInt("BattleStarted", 0);
                PlayerPrefs.SetString ("OpponentConfig", string.Empty);
                PlayerPrefs.SetInt ("CoinsEarned", 0);
                PlayerPrefs.SetInt ("OpponentUserId", 0);
				PlayerPrefs.SetString ("APIKey", string.Empty);
				gameManagerRef.playerFBID = string.Empty;
				gameManagerRef.APIKey = string.Empty;
				// The next scene name is ModeSelectionScene plus the scene type number, e.g. 1
				// gives ModeSelectionScene1. LoadingScene is loaded only after all state is
				// cleared.
				gameManagerRef.nextLevelName = "ModeSelectionScene" + gameManagerRef.scenetypeNumber;

				Application.LoadLevel ("LoadingScene");
		}

		void leaveGroup ()
		{
				GameObject baseFloor = GameObject.Find ("BaseFloor");
				// Passes the local server user ID to BaseFloor's rejectInvitation.
				baseFloor.SendMessage ("rejectInvitation", gameManagerRef.serverUserID);
				Destroy (gameObject);
		}

		void EnterSignInDetails ()
		{
				// Destroy takes effect at the end of the frame, so the following lines still run
				// and register the new Login prefab with BaseFloor as the current login screen.
				Destroy (gameObject);
				GameObject login = (GameObject)Instantiate (Resources.Load ("Models/Prefabs/Login"));
				GameObject baseFloor = GameObject.Find ("BaseFloor");
				baseFloor.SendMessage ("setCurrentLoginScreenObject", login);
		}

		void EnterSignUpDetails ()
		{
				Destroy (gameObject);
				GameObject registration = null;
				// Scene type 1 uses the Registration1x prefab; any other value uses the standard
				// one.
				if (gameManagerRef.scenetypeNumber == 1) {
						registration = (GameObject)Instantiate (Resources.Load ("Models/Prefabs/Registration1x"));
				} else {
						registration = (GameObject)Instantiate (Resources.Load ("Models/Prefabs/Registration"));
				}
				GameObject baseFloor = GameObject.Find ("BaseFloor");
				baseFloor.SendMessage ("setCurrentLoginScreenObject", registration);
		}

		void backToSigningOptions ()
		{
				Destroy (gameObject);
				GameObject signingPage = (GameObject)Instantiate (Resources.Load ("Models/Prefabs/SigningPage"));
				GameObject baseFloor = GameObject.Find ("BaseFloor");
				baseFloor.SendMessage ("setCurrentLoginScreenObject", signingPage);
		}

		void loginAsCustomUser ()
		{
				if (!string.IsNullOrEmpty (emailIdText.text) && !string.IsNullOrEmpty (passwordTextInput.completeString)) {
						string email = WWW.EscapeURL (emailIdText.text);
						string password = WWW.EscapeURL (passwordTextInput.completeString);
						// An empty name and false mark a sign-in, while registerUser passes the
						// name and true. The email and password are URL-escaped first.
						gameSaveLoadScript.signingInAsCustomUser (string.Empty, email, password, false);
				} else {
						Instantiate (Resources.Load ("Models/Prefabs/LoginError"));
				} 
		}

		void registerUser ()
		{
				if (!string.IsNullOrEmpty (nameText.text) && !string.IsNullOrEmpty (emailIdText.text) && !string.IsNullOrEmpty (passwordTextInput.completeString) && !string.IsNullOrEmpty (reEnterPasswordTextInput.completeString)) {
						string name = WWW.EscapeURL (nameText.text);
						string email = WWW.EscapeURL (emailIdText.text);
						string password = WWW.EscapeURL (passwordTextInput.completeString);
						string reEnterPassword = WWW.EscapeURL (reEnterPasswordTextInput.completeString);
						// The escaped forms are compared; a mismatch shows RegistrationError, as
						// does any empty field.
						if (reEnterPassword.CompareTo (password) != 0) {
								Instantiate (Resources.Load ("Models/Prefabs/RegistrationError"));
						} else {
								gameSaveLoadScript.signingInAsCustomUser (name, email, password, true);
						}
				} else {
						Instantiate (Resources.Load ("Models/Prefabs/RegistrationError"));
				}
		}
		void reloadGame(){
			gameSaveLoadScript.changePlayerState ("1");
		}

		void destroyObjectAndCreateLoginOptions ()
		{
				// Only resets the BaseFloor login sprite's scale to one.
				gameSaveLoadScript.loginToFBSprite.transform.localScale = Vector3.one;
		}
}
