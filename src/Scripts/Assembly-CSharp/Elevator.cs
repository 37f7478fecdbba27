/*
 * Grows a platform at runtime: each frame until sizeElevator copies of Elevator2 exist, one more
 * is parented here and placed sizeX further along x. The BoxCollider2D is then sized to span them.
 * After timeDelay the platform moves at Speed and passes that speed to the linked MovingPlatforms.
 * It is destroyed timeDestroy seconds after Start.
 */
using UnityEngine;

public class Elevator : MonoBehaviour
{
    public Vector2 Speed;
    public float timeDestroy;
    public float timeDelay;
    public float sizeX;
    public bool startRun;

    public GameObject Elevator2;

    int x;
    public int sizeElevator;

    public MovingPlatforms movingplatform;

    // Use this for initialization
    void Start ()
    {
        x = 0;
        Destroy(gameObject, timeDestroy);
        Invoke("StartRun", timeDelay);
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(startRun)
        {
            transform.Translate(Speed * Time.deltaTime);
            movingplatform.SpeedMovingPlatforms = Speed;
        }

        if(x <= sizeElevator - 1)
        {
            GameObject clone = Instantiate(Elevator2);
            clone.transform.parent = gameObject.transform;
            clone.transform.position = new Vector2(GetComponent<Transform>().position.x + x * sizeX,GetComponent<Transform>().position.y);
            x++;
        }

        if (x == sizeElevator)
        {
            // Width is 0.8 per segment, and offset 0.4*(n-1) centres the box when sizeX is 0.8;
            // for example, n=3 gives a 2.4-wide box centred 0.8 right of the pivot.
            GetComponent<BoxCollider2D>().size = new Vector2(0.8f * sizeElevator,0.5f); 
            GetComponent<BoxCollider2D>().offset = new Vector2(0.4f * (sizeElevator - 1), -0.4f);
        }
    }

    public void StartRun()
    {
        startRun = true;
    }
}
