/*
 * Loops a tk2dSprite's alpha forever, fading from 1 to 0 and then back up, each half taking 0.6
 * seconds. StartFade and StartAppear each reset the shared currentTime and raise their phase flag.
 */
using UnityEngine;

public class fadein : MonoBehaviour 
{
	private float time = 10.0f;
	private float fadeValue = 0.5f;
	
	const float timeItTakesToFade = 0.6f;
	
	public tk2dSprite temp;
	
	float currentTime = 0f;
	bool isFading = false;
	bool isAppearing = false;
	
	// Use this for initialization
	void Start () 
	{
		StartFade();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isFading == true)
		{
			currentTime += Time.deltaTime;
			if(currentTime <= timeItTakesToFade)
			{
				// For example, at 0.3 s the alpha is 1 - 0.3/0.6 = 0.5. Setting RGB to 1 replaces
				// any tint on the sprite.
				fadeValue = 1 - (currentTime / timeItTakesToFade);
				temp.color = new Color(1,1,1,fadeValue);
			}
			else
			{
				isFading = false;
				// The appear block below runs in this same frame, so the new phase advances by one
				// deltaTime at once.
				StartAppear();
			}
		}
		
		if(isAppearing == true)
		{
			currentTime += Time.deltaTime;
			if(currentTime <= timeItTakesToFade)
			{
				fadeValue = 0 + (currentTime / timeItTakesToFade);
				temp.color = new Color(1,1,1,fadeValue);
			}
			else
			{
				isAppearing = false;
				StartFade();
			}
		}
	}
	
	public void StartFade()
	{
		currentTime = 0f;
		isFading = true;
	}
	
	public void StartAppear()
	{
		currentTime = 0f;
		isAppearing = true;
	}
}
