/*
 * Keeps a background quad centred on the main camera's X and scrolls its texture sideways over
 * time, so it seems to move while staying in view. Start sets the draw order from numberLayer and
 * finds the camera, and FindCamera repeats that lookup.
 */
using UnityEngine;
public class BackGround : MonoBehaviour {
	public float rate;
	private float speedMainchar;
	public GameObject _camera;
	public string Layer;
	public int numberLayer;// chinh layer la so tu 1 cho chinh thu tu la
	private float transformPositionY;
    float positionCameraX;
    float sizeCamera;
    void Start()
    {
		GetComponent<MeshRenderer>().sortingOrder = numberLayer;
		_camera = GameObject.FindGameObjectWithTag("MainCamera");
    }
    void Update()
    {
		// Only the "Layer4" background also follows the camera's Y; every other layer keeps its
		// own height.
		if (Layer == "Layer4") {
			transformPositionY = _camera.transform.position.y;
		} else {
			transformPositionY= GetComponent<Transform>().position.y;
		}
		transform.position = new Vector3 (_camera.transform.position.x,transformPositionY,0f);
		// The offset wraps into 0 to 1: with rate 0.2 at Time.time 7, 1.4 % 1 gives 0.4.
		Vector2 position = new Vector2 (Time.time * rate % 1.0f, 0f);
		GetComponent<Renderer>().material.mainTextureOffset = position;
    }
	public void FindCamera()
	{
		_camera= GameObject.FindGameObjectWithTag("MainCamera");
	}
}
