/*
 * Lays out the child sprites named in a comma-separated log string as a half-size row.
 */
using UnityEngine;

public class BattleLogScript : MonoBehaviour {

	public tk2dSprite BenchPress;
	public tk2dSprite Chinups;
	public tk2dSprite Cycle;
	public tk2dSprite DumbellTag;
	public tk2dSprite LegPress;
	public tk2dSprite PunchBag;
	public tk2dSprite ShoulderPress;
	public tk2dSprite Situps;
	public tk2dSprite Squats;
	public tk2dSprite Threadmill;
	private Vector3 initialPosition = new Vector3(24.95573f, -67.80069f, 0);
	private float xDifference = 30f;

	/// <summary>
	/// Names are taken in string order and matched exactly against child sprite names. Only a match
	/// takes a slot, each one 30 units right of the last. So "Cycle,Foo,Dumbell" puts Cycle at x
	/// 24.96 and Dumbell at 54.96. Sprites that are not named keep their place and scale.
	/// </summary>
	void setLogDetailString (string detailString) {
		int count = 0;
		tk2dSprite[] tkSpriteArray = this.gameObject.GetComponentsInChildren<tk2dSprite>();
		string[] names = detailString.Split(',');
		foreach (string item in names)
		{
			foreach(tk2dSprite spriteObj in tkSpriteArray){
				if(spriteObj.name.CompareTo(item) == 0){
				spriteObj.transform.localScale = new Vector3(0.5f,0.5f,1);
					if(count == 0){
						spriteObj.transform.localPosition = initialPosition;
					}
					else{
						spriteObj.transform.localPosition = new Vector3(initialPosition.x+xDifference*count,initialPosition.y,initialPosition.z);
		
					}
					count++;
				}
			}
		
		}
	}
}
