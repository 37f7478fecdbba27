// Stand-in for 2D Toolkit's sprite base class: a plain renderer that keeps the colour, scale, sprite name and sorting order it is given.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = new Vector3(1, 1, 1);
	public int SortingOrder;
	// the sprite last set by name
	public string CurrentSprite;

	public void SetSprite(string spriteName)
	{
		CurrentSprite = spriteName;
	}
}
