/*
 * Gives out GoldBrick's items in array order, one per Player hit, each spawned 1.7 units above
 * this sensor. When x reaches the item count after the last hit, the sensor destroys itself and
 * calls BrickDisable to play the brick's disabled animation.
 */
using UnityEngine;

public class check_GoldBrick : MonoBehaviour {

    public GameObject[] BrickDisable;
    int x;
    public GoldBrick brick;
    // Use this for initialization
    void Start () {
        x = 0;
    }
	
	// Update is called once per frame
	void Update () {

    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        Debug.Log("va cham");
        if (collider.tag.Contains("Player") && x <= brick.item.Length - 1)
        {
            // khởi tạo vị trí sao vàng
           
            GameObject clone = Instantiate(brick.item[x]) as GameObject;
            clone.transform.position = new Vector3(this.GetComponent<Transform>().position.x, this.GetComponent<Transform>().position.y + 1.7f, 0.0f);
            x++;
        }

        if (brick.item.Length == x)
        {
            Destroy(this.gameObject);
            brick.BrickDisable();
        }
    }
}
