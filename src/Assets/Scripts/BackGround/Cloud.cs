/*
 * Moves a platform down by Length from its starting height and back up, one round trip each time
 * start is set. Every frame it passes its current Speed to the MovingPlatforms component.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {
    public float posStart;
    public float Length;
    public bool start;
    public bool Up;
    public Vector3 Speed;
    public Vector3 StartSpeed;
    public MovingPlatforms movingplatforms;
    void Start()
    {
        posStart = GetComponent<Transform>().position.y;
        StartSpeed = Speed;
    }
    void Update()
    {
        // This is assigned every frame, including the zeroed vertical speed after a trip ends.
        movingplatforms.SpeedMovingPlatforms = Speed;
        if (start)
        {
            transform.Translate(Speed * Time.deltaTime);
        }
        if (start)
        {
            if (transform.position.y - posStart >= 0 && !Up)
            {
                // Abs makes the direction independent of the sign of StartSpeed.y.
                Speed = new Vector3(StartSpeed.x, -Mathf.Abs(StartSpeed.y), StartSpeed.z);
                Up = false;
            }
            // For example, with posStart 2 and Length 1.5, the platform turns upward once y is 0.5
            // or lower.
            if (posStart - transform.position.y >= Length)
            {
                Speed = new Vector3(StartSpeed.x, Mathf.Abs(StartSpeed.y), StartSpeed.z);
                Up = true;
            }            
        }
        if (Up)
        {
            // Back at the start height, the trip ends, so the next trip needs start to be set
            // again.
            if (GetComponent<Transform>().position.y - posStart >= 0)
            {
                start = false;
                Up = false;
                Speed = new Vector3(StartSpeed.x, 0, StartSpeed.z);
            }
        }
    }
}
