/*
 * Holds a platform's speed vector; SetSpeed replaces it outright.
 */
using UnityEngine;

public class MovingPlatforms : MonoBehaviour {
	public Vector2 SpeedMovingPlatforms;

	public void SetSpeed(Vector2 vector)
	{
		SpeedMovingPlatforms = vector;
	}
}
