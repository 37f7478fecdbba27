/*
 * Assembles a rotating bar: one fireBar element is instantiated per frame, parented here and
 * spaced sizeX apart along x. Once all exist, the object turns speedRotate degrees about z every
 * frame, plus a one-time extra turn of Rotate degrees.
 */
using UnityEngine;

public class FireBar : MonoBehaviour
{
    public GameObject[] fireBar;

    int x;
    public float sizeX;
    public float speedRotate;

    public bool checkRotate;
    public float Rotate;

    void Start ()
    {
        x = 0;
    }

    // Update is called once per frame
    void Update ()
    {
        if(x <= fireBar.Length - 1)
        {
            GameObject clone = Instantiate(fireBar[x]);
            clone.transform.parent = gameObject.transform;
            clone.transform.position = new Vector2(GetComponent<Transform>().position.x + x * sizeX, GetComponent<Transform>().position.y);
            x++;
        }

        if(x > fireBar.Length - 1)
        {
          // The step is per frame and is not scaled by Time.deltaTime.
          transform.Rotate(Vector3.forward * speedRotate);  
        }

        if(x > fireBar.Length - 1 && checkRotate == false)
        {
            transform.Rotate(0,0,Rotate);
            checkRotate = true;
        }
    }
}
