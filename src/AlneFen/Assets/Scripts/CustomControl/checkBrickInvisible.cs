/*
 * Turns this hidden marker into a real brick when the player hits it while rising.
 * OnTriggerEnter2D sets check when the player is neither falling nor grounded, and OnTriggerExit2D
 * clears it. Each frame, Update casts rays left and right against the Player layer; while either
 * ray hits, raycast stays true and the spawn is held back. When check is set and no ray has hit
 * for a second, BrickInvisible is spawned here and this object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class checkBrickInvisible : MonoBehaviour {

    public GameObject BrickInvisible;
    public bool check;
    public RaycastHit2D rayCheckRight;
    public RaycastHit2D rayCheckLeft;
    public float RayLength;
    private bool raycast;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
      
        this.CheckLeftandRight();
        if (rayCheckLeft || rayCheckRight)
        {
            raycast = true;
            // Coroutines resume after Update, and the next Update sets the flag again before the
            // spawn check, so raycast stays true for as long as a ray keeps hitting.
            StartCoroutine("WaitForRayCast");
        }
        if (check == true && raycast == false)
        {
            Instantiate(this.BrickInvisible, this.GetComponent<Transform>().position, Quaternion.identity);
            // Cleared so the brick is spawned only once during the 0.1 s before destruction.
            check = false;
            Destroy(this.gameObject, 0.1f);
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player" && collider.gameObject != null && !collider.gameObject.GetComponent<MainCharacter>()._controller.State.IsFalling && !collider.gameObject.GetComponent<MainCharacter>()._controller.State.IsGrounded)
        {
            check = true;
        }
    }
    void OnTriggerExit2D(Collider2D collider)
    {
        // Any collider leaving clears check, not only the player.
        check = false;
    }

    /// <summary>
    /// Draws the ray in the scene view and returns the Physics2D hit. A RaycastHit2D converts to
    /// true only when something was hit, which Update relies on.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }
    /// <summary>
    /// The rays start one unit to each side of centre and 0.4 below it. They reach RayLength and
    /// only test the Player layer.
    /// </summary>
    public void CheckLeftandRight()
    {
        // ray check qua Phải
        Vector2 startCheckRight = new Vector2(this.transform.position.x + 1, this.transform.position.y - 0.4f);
        // ray check qua Trái
        Vector2 startCheckLeft = new Vector2(this.transform.position.x - 1, this.transform.position.y - 0.4f);
        // bắn tia ray bên phải
        rayCheckRight = checkBrickInvisible.CorgiRayCast(startCheckRight, Vector2.right, this.RayLength, 1 << LayerMask.NameToLayer("Player"), true, Color.yellow);
        // bắn tia ray bên trái
        rayCheckLeft = checkBrickInvisible.CorgiRayCast(startCheckLeft, Vector2.left, this.RayLength, 1 << LayerMask.NameToLayer("Player"), true, Color.yellow);
    }
    IEnumerator WaitForRayCast()
    {
        yield return new WaitForSeconds(1);
        raycast = false;
    }
}
