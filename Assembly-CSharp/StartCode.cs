/*
 * Runs a start-up screen and then a character chooser. Start shows a background sprite built from
 * raw image bytes, and a coroutine swaps it three seconds later for the selection background and
 * spawns the thin model. Button callbacks then switch between thin and fat models of the chosen
 * gender: each destroys the old model through clearArray, points the camera's SwipeDrag at the new
 * one and keeps the two tk2d toggles in step. The shared isopen flag records which build is
 * showing, so pressing the button for the build already shown does not rebuild it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartCode : MonoBehaviour {
	
	public GameObject charactertypeThinMale;
	public GameObject charactertypeFatMale;
	public GameObject charactertypeThinFemale;
	public GameObject charactertypeFatFemale;
    public GameObject point;
	/// <summary>
	/// Model currently on show; Update animates its tagged children and SwipeDrag moves it.
	/// </summary>
	GameObject clone;
	GameObject background;
	
    public GameObject prefab;
	public ArrayList currentObjectsArr;
	public ArrayList destroyArraylist;
	/// <summary>
	/// True while the thin model is shown, false while the fat one is or before any spawn; each
	/// open method rebuilds only when the flag is on the opposite side.
	/// </summary>
	bool isopen = false;
	bool isFemale = false;
	public tk2dUIItem thinButton, fatButton;
	
     public Camera camera;
	 SingletonClass gameManagerRef = SingletonClass.GetInstance();
	
	void Start(){
		currentObjectsArr = new ArrayList();
		// Both lists must exist before the coroutine calls OpenThinCharacter.
		destroyArraylist = new ArrayList();
		LoadByteImageWithNamePosition("ByteBackgrounds/Logo.png"+gameManagerRef.scenetypeNumber,new Vector3(0 , 0 , -1411.351f));
		StartCoroutine("ShowModeSelectionScreen");
	}
	void LoadByteImageWithNamePosition(string inImageName, Vector3 inImagePosition ){
		
		TextAsset asset = Resources.Load(inImageName) as TextAsset;
		// The 32x32 size is only a start, as LoadImage resizes the texture to the decoded image.
		Texture2D texture = new Texture2D(32, 32, TextureFormat.RGBA32, false);
		texture.LoadImage(asset.bytes);
		tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.Explicit(texture.width, texture.height);
		size.pixelsPerMeter = 1f;
		size.orthoSize = (texture.height/2);
		// The anchor is the texture centre, so the given position places the middle of the image.
		GameObject go = tk2dSprite.CreateFromTexture(texture, size, new Rect(0,0, texture.width, texture.height), new Vector2(texture.width/2, texture.height/2));
		go.transform.localPosition = inImagePosition;
		go.name = inImageName;
		// Kept so the coroutine can destroy the logo before loading the next background.
		background = go;
	}
	IEnumerator ShowModeSelectionScreen(){
		yield return new WaitForSeconds(3f);
		Destroy(background);
		LoadByteImageWithNamePosition("ByteBackgrounds/select_ch_bg.png"+gameManagerRef.scenetypeNumber,new Vector3(0 , 0 , -1411.351f));
        prefab.transform.localScale=Vector3.one;
        OpenThinCharacter();
	}
	void Update(){
		if(clone){
			foreach (Transform child in clone.transform) {
				if(child.gameObject.CompareTag("Player")){
					child.animation.Play("Relaxing");
				}
			}
		}
	}
	
	void OpencharactertypeMale(){
		isFemale = false;
		isopen = false;
		// Clearing isopen forces OpenThinCharacter to rebuild even when a thin model is already
		// shown, so the gender change takes effect.
		OpenThinCharacter();
	}
	void OpencharactertypePageFemale(){
		isFemale = true;
		isopen = false;
		OpenThinCharacter();
	}
	
	//-------------------------------------------------------- ButtonCallback
	void OpenThinCharacter(){
        // PlayerState is set even when no rebuild happens.
        gameManagerRef.PlayerState = 1;
		if(!isopen){
			gameManagerRef.PlayerType = 1; // the first character; thin or fat is PlayerState, 1 or 7
			_GameSaveLoad gScript   = (GameObject.Find("BaseFloor").GetComponent("_GameSaveLoad") as _GameSaveLoad);
			gScript.ThinCharacter();
			if(currentObjectsArr.Count >= 1){
				clearArray();
			}
			if(isFemale){
				clone = Instantiate(charactertypeThinFemale,point.transform.position,point.transform.rotation) as GameObject;
				currentObjectsArr.Add(clone);
				SwipeDrag swipeDrag = camera.GetComponent<SwipeDrag>();
				swipeDrag.target = clone;
			}else{
				clone = Instantiate(charactertypeThinMale,point.transform.position,point.transform.rotation) as GameObject;
				// The thin male ignores the spawn point's x and z and sits at x 0 at a fixed
				// depth.
				clone.transform.position = new Vector3(0,clone.transform.position.y,-1491.057f);
				currentObjectsArr.Add(clone);
				SwipeDrag swipeDrag = camera.GetComponent<SwipeDrag>();
				swipeDrag.target = clone;
			}
			tk2dUIToggleButton fatToggle = fatButton.GetComponent<tk2dUIToggleButton>();
			fatToggle.IsOn = false;
			isopen = true;
		}
		// Turned on at every call, so pressing thin while thin is shown only re-asserts the
		// button.
		tk2dUIToggleButton toggleButton = thinButton.GetComponent<tk2dUIToggleButton>();
		toggleButton.IsOn = true;
	}
	
	void OpenFatCharacter(){
        gameManagerRef.PlayerState = 7;
		// After a rebuild isopen is false, so a second fat press skips straight to setting the
		// toggle.
		if(isopen){
			gameManagerRef.PlayerType = 1; // the first character; thin or fat is PlayerState, 1 or 7
			_GameSaveLoad gScript   = (GameObject.Find("BaseFloor").GetComponent("_GameSaveLoad") as _GameSaveLoad);
			gScript.FatCharacter();
			if(currentObjectsArr.Count >= 1){
				clearArray();
			}
			if(isFemale){
				clone = Instantiate(charactertypeFatFemale,point.transform.position,point.transform.rotation) as GameObject;
				currentObjectsArr.Add(clone);
				SwipeDrag swipeDrag = camera.GetComponent<SwipeDrag>();
				swipeDrag.target = clone;
			}else{
				clone = Instantiate(charactertypeFatMale,point.transform.position,point.transform.rotation) as GameObject;
				currentObjectsArr.Add(clone);
				clone.transform.position = new Vector3(0,clone.transform.position.y,-1469.359f);
				SwipeDrag swipeDrag = camera.GetComponent<SwipeDrag>();
				swipeDrag.target = clone;
			}
			tk2dUIToggleButton thinToggle = thinButton.GetComponent<tk2dUIToggleButton>();
			thinToggle.IsOn = false;
			isopen = false;
		}
		tk2dUIToggleButton toggleButton = fatButton.GetComponent<tk2dUIToggleButton>();
		toggleButton.IsOn = true;
	}
	
	
	void clearArray(){
		// Copied to a second list first, since removing from currentObjectsArr inside its own
		// foreach would throw.
		foreach( GameObject go in currentObjectsArr ){
			destroyArraylist.Add(go);
		}
		foreach( GameObject go in destroyArraylist ){
			currentObjectsArr.Remove(go);
			Destroy(go);
		}
		// Both lists end empty, ready for the next model.
		destroyArraylist.Clear();
		currentObjectsArr.Clear();
	}
}
