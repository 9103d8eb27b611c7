using UnityEngine;

/// <summary>
/// Class to run a rotation script
/// </summary>
public class RotateSprite : MonoBehaviour 
{	
	void Update () 
	{
		// Turns 1 degree clockwise about z on every frame, so the turning speed follows the frame
		// rate.
		transform.Rotate(Vector3.forward*-1);
	}
}
