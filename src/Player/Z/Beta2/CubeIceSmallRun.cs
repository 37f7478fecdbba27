/*
 * Small ice block that watches for the player above its corners and, once told to die, plays a
 * death clip before removal. Each frame it casts two upward rays, and a hit on layerCheckPlayer
 * moves the object to layer 17.
 */
using UnityEngine;

public class CubeIceSmallRun : MonoBehaviour {
	public float rayLenght = 0.6f;
	public GameObject sprite;
	private bool playClip;
	private RaycastHit2D rayCheckPlayerL;
	private RaycastHit2D rayCheckPlayerR;
	public LayerMask layerCheckPlayer;
	private bool die;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		RayCheckPlayer();
		if (rayCheckPlayerL || rayCheckPlayerR) {
			gameObject.layer = 17;
		}
		if ( die ) {
			sprite.GetComponent<tk2dSpriteAnimator>().Play ( "SmallCubeDie" );
			// The clip is requested every frame, but playClip makes sure the 0.6 second
			// destruction is scheduled only once.
			if ( !playClip ){
				playClip = true;
				Destroy(gameObject,0.6f);
			}
		}

	}

	void RayCheckPlayer (){
		// For a block at (2, 3) the rays start at (1.3, 2.4) and (2.7, 2.4), and with the default
		// length they reach y 3.0.
		Vector2 rayOriginL = new Vector2(transform.position.x-0.7f,transform.position.y-0.6f);
		Vector2 rayOriginR = new Vector2(transform.position.x+0.7f,transform.position.y-0.6f);
		rayCheckPlayerL = CorgiRayCast(rayOriginL,Vector2.up,rayLenght,layerCheckPlayer, true,Color.red);
		rayCheckPlayerR = CorgiRayCast(rayOriginR,Vector2.up,rayLenght,layerCheckPlayer, true,Color.red);

	}
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask,bool debug, Color color)
	{
		Debug.DrawRay (rayOriginPoint, rayDirection * rayDistance, color);
		
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}
	public void SetActiveDie ( bool x ) {
		die = x;
	}
}
