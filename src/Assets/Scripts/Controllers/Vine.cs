/*
 * A vine that grows by moving itself by speed each frame. Each time it has travelled 0.775*i from
 * its starting height, it drops a segment at that height and enlarges its collider, stopping after
 * Length segments.
 */
using UnityEngine;

public class Vine : MonoBehaviour {
	public GameObject vine;
	int i;
	float positionVineY;
	public Vector2 speed;
	public int Length;

	void Start () {
		i = 1;
		positionVineY = GetComponent<Transform>().position.y;
		
	}
	
	void Update () {
		if(i <= Length)
		{
			// For example, with i=1 the first segment appears after 0.775 of travel. The box then
			// gets offset 0 and height 0.78; after the second segment, offset -0.395 and height
			// 1.56.
			if(Mathf.Abs(GetComponent<Transform>().position.y - positionVineY) >= 0.775f * i)
		{
			GameObject obj = Instantiate(vine) as GameObject;
			obj.transform.parent = gameObject.transform;
			obj.transform.position = new Vector2(GetComponent<Transform>().position.x,positionVineY);
			i++;
			GetComponent<BoxCollider2D>().offset = new Vector2(0f,(2-i) * 0.395f);
			GetComponent<BoxCollider2D>().size = new Vector2(0.8f,0.78f * (i-1));	
		}
		}

		if(i <= Length)
			{
				transform.Translate(speed * Time.deltaTime);  
			}
		else
		{
			transform.Translate(Vector2.zero);  
		}
		// Once growth ends, the final box values are reapplied every frame.
		if(i > Length)
		{			
			GetComponent<BoxCollider2D>().offset = new Vector2(0f,(2-i) * 0.395f);
			GetComponent<BoxCollider2D>().size = new Vector2(0.8f,0.78f * (i-1));	
		}
	}
}
