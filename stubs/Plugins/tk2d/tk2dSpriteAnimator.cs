// Stand-in for 2D Toolkit's sprite animator: nothing is drawn; it keeps the name of the clip it was last told to play.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	// the clip last played (null until one is); a scene may set it as the clip playing from the start
	public string CurrentClip;

	public bool Playing
	{
		get { return CurrentClip != null; }
	}

	public void Play(string clipName)
	{
		CurrentClip = clipName;
	}

	public bool IsPlaying(string clipName)
	{
		return Playing && CurrentClip == clipName;
	}
}
