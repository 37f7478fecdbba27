using UnityEngine;

public class NodeInfo : MonoBehaviour {
	// the world-map nodes this one links to; a bonus node's Node[0] is the main node it branches from
	public GameObject[] Node;
}
