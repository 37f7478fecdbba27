/*
 * Stacks number copies of Ladder under this object and stretches its BoxCollider2D over them.
 */
using UnityEngine;

public class LadderParent : MonoBehaviour {

	public int number;
	public GameObject Ladder;
	// Use this for initialization
	void Start () {
		for (int i = 0; i < number; i ++)
		{
			Vector3 temppos = transform.position;
			
			GameObject obj = Instantiate(Ladder, temppos,Quaternion.identity) as GameObject;
			obj.transform.SetParent(transform);
			obj.transform.localPosition = new Vector3(0,0.79f * (i + 1) ,0);

			// Only the last pass counts. For number 3, segments sit at y 0.79, 1.58 and 2.37, and
			// the collider ends at 0.3 by 3.2 with offset 1.17.
			GetComponent<BoxCollider2D>().size = new Vector2(0.3f,0.8f + 0.8f*(i + 1));
			GetComponent<BoxCollider2D>().offset = new Vector2(0,0.39f*(i + 1));

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
