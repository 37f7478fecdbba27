/*
 * Raises a checkpoint flag when the player touches it. The trigger sets check, disables the
 * sibling CheckPoint component, tells the game manager a checkpoint was reached and destroys the
 * linked checkPoint object if one is set. Update then moves the Flag child by speedFlag per second
 * while it is below the height recorded in Start, 2.3 units over its starting y.
 */
using UnityEngine;

public class EnableCheckPoint : MonoBehaviour
{
    public float positionEndY;
    public Vector2 speedFlag;
    public bool check;
    public GameObject checkPoint;
    // Use this for initialization
    void Start () {
        positionEndY = this.transform.FindChild("Flag").position.y + 2.3f;
    }

    // Update is called once per frame
    void Update () {
        if (check)
        {
            if (this.transform.FindChild("Flag").position.y - positionEndY < 0)
            {
                this.transform.FindChild("Flag").Translate(speedFlag * Time.deltaTime);
            }
            else
            {
                this.transform.FindChild("Flag").Translate(Vector2.zero);
            }
        }
     }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Player")
        {
            check = true;
            GetComponent<CheckPoint>().enabled = false;
            GameManager.Instance._checkCheckPoint = true;
            if (checkPoint != null)
            {
                Destroy(checkPoint);
            }
        }
    }

}
