/*
 * Item that plays its sound at start and begins probing downward at once. Each Update casts three
 * rays of length RayLengthDown from its center and from 0.3 units to either side. FixedUpdate
 * makes the Rigidbody2D kinematic as soon as any ray hits LayerMask, so the item stops responding
 * to gravity and forces and stays where it landed. A Player touch destroys it without awarding
 * points.
 */
using UnityEngine;

public class ItemCubeIce : MonoBehaviour {
	public string CheckItem;
	public AudioClip Sounds;
	public RaycastHit2D rayCheckDown01;
	public RaycastHit2D rayCheckDown02;
	public RaycastHit2D rayCheckDown03;
	public float RayLengthDown;
	public bool InstantiateRayCast;

	public LayerMask LayerMask;

	void Start() {
		if(Sounds != null)
		{
			PersistentSingleton<SoundsManager>.Instance.PlaySound(Sounds, transform.position);
		}
		StartRayCast();
	}
	void Update() {
		if(InstantiateRayCast)
		{
			CheckRayCast();
		}
	}
	void FixedUpdate()
	{
		if(rayCheckDown01 || rayCheckDown02 || rayCheckDown03)
		{
			// Nothing in this class sets isKinematic back to false, so once grounded the item
			// stays fixed.
			GetComponent<Rigidbody2D>().isKinematic = true;
		}
	}
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{	
		Debug.DrawRay(rayOriginPoint,rayDirection*rayDistance,color);
		return Physics2D.Raycast(rayOriginPoint,rayDirection,rayDistance,mask);
	}
	public void CheckRayCast()
	{
		Vector2 rayOriginPointDown = new Vector2(transform.position.x,transform.position.y);
		Vector2 rayOriginPointDown02 = new Vector2(transform.position.x-0.3f,transform.position.y);
		Vector2 rayOriginPointDown03 = new Vector2(transform.position.x+0.3f,transform.position.y);

		rayCheckDown01 = CorgiRayCast(rayOriginPointDown, -Vector2.up,RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown02 = CorgiRayCast(rayOriginPointDown02,-Vector2.up,RayLengthDown, LayerMask, true, Color.red);
		rayCheckDown03 = CorgiRayCast(rayOriginPointDown03,-Vector2.up,RayLengthDown, LayerMask, true, Color.red);
	}
	public void StartRayCast()
	{
		InstantiateRayCast = true;
	}

	void OnTriggerEnter2D (Collider2D collider) {
        if (collider.tag == "Player") {
			Destroy (gameObject);
		}
	}
}
