/*
 * Bobs the object up and down, shrinking it while rising and growing it while falling, and spins
 * it.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
	public  bool isMoveUP ;
	public float movementSpeed = 0.8f;
	/// <summary>
	/// Counts frames, not distance: it moves by 1 each frame.
	/// </summary>
	public float movementDistance = 15;
	void Update()
	{
		if(isMoveUP){
		transform.Translate(Vector3.up * movementSpeed * Time.deltaTime);
			// Checked before stepping, so at 31 it flips yet still rises to 32.
			if(movementDistance>30)
			{
				isMoveUP = !isMoveUP;
			}
			movementDistance+=1;
			transform.localScale-=new Vector3(0.005f,0.005f,0.005f);
		}
		else {
			transform.Translate(-Vector3.up * movementSpeed * Time.deltaTime);
			if(movementDistance<0)
			{
				isMoveUP = !isMoveUP;
			}
			movementDistance-=1;
			transform.localScale+=new Vector3(0.005f,0.005f,0.005f);
		}

		transform.RotateAround(transform.position,Vector3.up,20 * Time.deltaTime);
	}
}
