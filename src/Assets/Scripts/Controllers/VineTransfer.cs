/*
 * Stacks sizeVineTransfer child segments sizeY apart, one per frame. Every frame it scrolls each
 * child renderer's texture vertically and, once all segments exist, sizes the collider to cover
 * them.
 */
using UnityEngine;

public class VineTransfer : MonoBehaviour {

	public float rate;
	public float force;
	public int x;
	public int sizeVineTransfer;
	public GameObject vineTransfer;
	public float sizeY;
	public Component[] Vine;
	
	void Start () {

	}

	void Update () {

		if(x <= sizeVineTransfer - 1)
			{
				GameObject obj = Instantiate(vineTransfer) as GameObject;
				obj.transform.parent = gameObject.transform;
				obj.transform.position = new Vector2(GetComponent<Transform>().position.x ,GetComponent<Transform>().position.y + x * sizeY);
				x++;
			}

		// The offset grows with Time.time, so the texture scrolls at rate units per second.
		Vector2 offset = new Vector2 ( 0 , Time.time * rate ) ;

		 Vine = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in Vine)
            r.material.mainTextureOffset = offset;
		
		if(x == sizeVineTransfer)
		{
			// The box is centred at (size-1)*1.2 with a height of 2.4 per segment, and it is
			// reapplied every frame after building ends.
			GetComponent<BoxCollider2D>().offset = new Vector2(0f,(sizeVineTransfer - 1) * 1.2f);
			GetComponent<BoxCollider2D>().size = new Vector2(0.3f,2.4f * sizeVineTransfer);
		}
	}
}
