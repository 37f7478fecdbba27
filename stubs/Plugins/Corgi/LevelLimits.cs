// Stand-in for Corgi Engine's LevelLimits: the level's bounds in world units, set in the scene.
using UnityEngine;

public class LevelLimits : MonoBehaviour
{
	public float LeftLimit;
	public float RightLimit;
	public float TopLimit;
	public float BottomLimit;
}
