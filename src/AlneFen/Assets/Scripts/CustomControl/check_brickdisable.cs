/*
 * Sensor that asks its Brick for an item each time a Player hits it. This is skipped while the
 * player is wall-clinging or in HoldBottom, or once x reaches the brick's item count. Both Update
 * and the trigger destroy the sensor and disable the brick when x equals that count.
 */
using UnityEngine;

public class check_brickdisable : MonoBehaviour {
    public int x;
    public Brick brick;
    public bool checkUp;
    public float instantiate;
    // Use this for initialization
    void Start () {
        x = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (this.brick.item.Length == x)
        {
            Destroy(this.gameObject);
            brick.BrickDisable();
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag.Contains("Player") && x <= brick.item.Length - 1 && !collider.gameObject.GetComponent<MainCharacter>().BehaviorState.WallClinging
            && !collider.gameObject.GetComponent<MainCharacter>().BehaviorState.HoldBottom)
        {
            // khởi tạo vị trí sao vàng
            checkUp = true;
            this.brick.InstantiateIem();
        }

        if (this.brick.item.Length == x)
        {
            Destroy(this.gameObject);
            brick.BrickDisable();
        }
    }
}
