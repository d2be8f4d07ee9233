/*
 * Draws a Back button at the top left in every level except Gymworld1 to Gymworld3. Pressing it
 * loads the Gymworld for the current scene type, so type 2 loads Gymworld2.
 */
using UnityEngine;

public class BackButtonScript : MonoBehaviour {

	private SingletonClass gameManagerRef = SingletonClass.GetInstance();
		void OnGUI () {

				if (Application.loadedLevelName == "Gymworld1" || Application.loadedLevelName == "Gymworld3" || Application.loadedLevelName == "Gymworld2") {

								} else {
										if (GUI.Button (new Rect (10, 10, 100, 30), "Back")) {
					
												Application.LoadLevel ("Gymworld" + gameManagerRef.scenetypeNumber);
					
										}
								}
		}
}
