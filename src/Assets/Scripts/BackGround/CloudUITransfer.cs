using UnityEngine;
using UnityEngine.UI;
public class CloudUITransfer : MonoBehaviour {
    public float rate;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Unlike BackGround, the offset is not wrapped; it grows with Time.time.
        Vector2 xOff = new Vector2(Time.time * rate, 0.0f);
        GetComponent<Image>().material.mainTextureOffset = xOff;
    }
}
