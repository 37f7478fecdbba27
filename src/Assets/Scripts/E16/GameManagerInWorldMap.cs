/*
 * Drives the world map: a mouse click is turned into a world point and matched against the
 * PointMove path nodes and the PointBonus nodes, and MainChar then walks toward the chosen node. A
 * node matches when it lies within 0.1 units on both x and y, either of the Player-tagged object
 * (its start) or of the click (its target). Plain moves go through MovePlayer, which stores start
 * and end indices and sets checkMove so Update calls MovePlayerPointToPoint each frame. Bonus
 * nodes link to another node through NodeInfo.Node[0], and the check flags sequence the walk
 * between the two.
 */
using UnityEngine;

public class GameManagerInWorldMap : MonoBehaviour {
	private Transform player; 
	int endPoint;
	int startPoint;
	public GameObject MainChar;
	public GameObject[] PointMove;
	public float speed;
	int i;
	public GameObject[] PointBonus;
	bool checkMove;
	Vector3 vector;
	int startPos; 
	int endPos;
	bool checkPointStart; 
	bool checkPointEnd;
	bool checkStartBonus;
	bool checkEndBonus;
	Vector3 StartBonus;
	Vector3 EndBonus;
	bool checkStartPointEndBonus;
	bool checkMoveBonus;
	// Use this for initialization
	void Start () {
		GameObject playerGameObject = GameObject.FindGameObjectWithTag("Player");
		
		if(playerGameObject == null){
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}
		player = playerGameObject.transform; 
	} 
	void SetStart(int u)
	{
		startPos = u;
	}
	void SetEnd(int v)
	{
		endPos = v;
	}
	void Delay()
	{
		// Invoked one second after MovePlayer when start < end. It moves the start index one node
		// on and calls MovePlayer again, which schedules itself again until the indices meet. For
		// example, 2 to 5 sets startPos to 3 and then 4, and the call with 5 returns without
		// change. Delay2 mirrors this downward.
		int u = startPos + 1;
		int v = endPos;
		 MovePlayer (u, v);
	}
	void Delay2()
	{
		int u = startPos - 1;
		int v = endPos;
		MovePlayer (u, v);
	}
	void SetEndBonus(Vector3 x)
	{
		EndBonus = x;
	}
	void SetStartBonus(Vector3 x)
	{
		StartBonus = x;
	}
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Vector3 touchPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			StartEndPointMove (touchPos);
			StartEndPointBonus (touchPos);

			// A plain move starts only when both the player's node and a clicked node tagged Test
			// were found and no move is already running.
			if(checkPointStart && checkPointEnd && !checkMove)
			{
				Debug.Log("1");
				MovePlayer(startPoint , endPoint);
			}
			// When the click hit a bonus node, the node search is run again with StartBonus as the
			// clicked point.
			if(checkPointStart && checkEndBonus)
			{
				StartEndPointMove(StartBonus);
			}
		}
		// After leaving from a bonus node, the character walks toward EndBonus. Within 0.1 units,
		// it clears checkStartBonus and re-runs the node search with the stored end node's
		// position.
		if (checkPointEnd && checkStartBonus) {
			if(Mathf.Abs(MainChar.transform.position.x - EndBonus.x) < 0.1f && Mathf.Abs (MainChar.transform.position.y - EndBonus.y) < 0.1f )
			{
				checkStartBonus = false;
				StartEndPointMove(PointMove[endPoint].transform.position);

				Debug.Log("???????????????????");

			}
			else{
				MoveStartPointEndBonus(StartBonus , EndBonus);
			}
		}
		if (checkPointStart && checkEndBonus) {
			// Reaching StartBonus clears checkPointEnd and sets checkMoveBonus, so
			// MoveStartPointEndBonus runs every frame from then on.
			if(Mathf.Abs(MainChar.transform.position.x - StartBonus.x) < 0.1f && Mathf.Abs (MainChar.transform.position.y - StartBonus.y) < 0.1f )
			{
				checkPointEnd = false;
				checkMoveBonus = true;
			}
		}
		if (checkMoveBonus) {
			MoveStartPointEndBonus(StartBonus , EndBonus);
		}
		if (checkMove) {
			MovePlayerPointToPoint(startPos , endPos);
		}

	}
	void StartEndPointMove(Vector3 touchPos)
	{
		// The loop uses the field i. A node matching the player's position sets startPoint and
		// skips the click test, so that node cannot also become the end. Later matches overwrite
		// earlier ones, and a miss does not reset the flags here.
		for (i=0; i<PointMove.Length; i++) {
			if (Mathf.Abs (PointMove [i].transform.position.x - player.position.x) < 0.1f) {
				if (Mathf.Abs (PointMove [i].transform.position.y - player.position.y) < 0.1f) {
					this.startPoint = i;
					checkPointStart = true;
					continue;
				}
			}
			if (Mathf.Abs (PointMove [i].transform.position.x - touchPos.x) < 0.1f) {
				if (Mathf.Abs (PointMove [i].transform.position.y - touchPos.y) < 0.1f && PointMove[i].gameObject.tag == "Test") {
					this.endPoint = i;
					checkPointEnd = true;
					Debug.Log("end point  " + endPoint);
				}
			}
		}	
	}
	void StartEndPointBonus(Vector3 touchPos)
	{
		for(int j = 0 ; j < PointBonus.Length ; j ++)
		{
			if(Mathf.Abs(PointBonus[j].transform.position.x - player.position.x) < 0.1f)
			{
				if(Mathf.Abs(PointBonus[j].transform.position.y - player.position.y) < 0.1f)
				{
					int u = j;
					checkPointStart = false;
					Debug.Log("start bonus  " + j);
					SetStartBonus(PointBonus[u].transform.position);
					// Node[0] of the bonus node's NodeInfo is its linked destination; an empty
					// Node array would throw IndexOutOfRangeException here.
					SetEndBonus(PointBonus[u].GetComponent<NodeInfo>().Node[0].transform.position);
					checkStartBonus = true;
					continue;
				}
			}
			if(Mathf.Abs(PointBonus[j].transform.position.x - touchPos.x) < 0.1f)
			{
				if(Mathf.Abs(PointBonus[j].transform.position.y - touchPos.y) < 0.1f)
				{
					int v = j;
					Debug.Log("end Bonus  " + j);					
					checkPointEnd=false;
					StartEndPointMove(PointBonus[j].GetComponent<NodeInfo>().Node[0].transform.position);
					checkEndBonus = true;
					SetEndBonus(PointBonus[v].transform.position);
					SetStartBonus(PointBonus[v].GetComponent<NodeInfo>().Node[0].transform.position);
				}
			}
		}
	}
	void MovePlayer(int u , int v)
	{
		// Only unequal indices start a move; equal ones return and leave checkMove as it was.
		if (u < v) {
			SetStart(u);
			SetEnd(v);
			checkMove = true;
			Invoke ("Delay", 1f);
		}
		else if(u > v){
			SetStart(u);
			SetEnd(v);
			checkMove = true;
			Invoke ("Delay2", 1);
			}
		else if(u == v){
			return;
		}
	}
	void MovePlayerPointToPoint(int startPos , int endPos)
	{
			// Reaching the end node within 0.1 units stops the move and clears checkPointEnd, so a
			// new click is needed.
			if (Mathf.Abs (MainChar.transform.position.x - PointMove [endPos].transform.position.x) < 0.1f
			    && Mathf.Abs (MainChar.transform.position.y - PointMove [endPos].transform.position.y) < 0.1f) {
					MainChar.transform.Translate (Vector3.zero);
					checkMove = false;
					checkPointEnd = false;
			} else {
				if (startPos < endPos) {
					if (Mathf.Abs (MainChar.transform.position.x - PointMove [startPos + 1].transform.position.x) < 0.05f
					    && Mathf.Abs (MainChar.transform.position.y - PointMove [startPos + 1].transform.position.y) < 0.05f) {
							vector = Vector3.zero;
					} else {
						// Speed is the full vector between adjacent nodes per second, so a 2-unit
						// segment takes about one second, matching the one-second Delay step.
						// Within 0.05 of the next node the character waits until startPos
						// advances.
						vector = new Vector3 (PointMove [startPos + 1].transform.position.x - PointMove [startPos].transform.position.x, 
				                      PointMove [startPos + 1].transform.position.y - PointMove [startPos].transform.position.y, 
				                      PointMove [startPos + 1].transform.position.z - PointMove [startPos].transform.position.z);
					}
				} else if (startPos > endPos) {
					if (Mathf.Abs (MainChar.transform.position.x - PointMove [startPos - 1].transform.position.x) < 0.05f
					    && Mathf.Abs (MainChar.transform.position.y - PointMove [startPos - 1].transform.position.y) < 0.05f) {
							vector = Vector3.zero;
					} else {
						vector = new Vector3 (PointMove [startPos - 1].transform.position.x - PointMove [startPos].transform.position.x, PointMove [startPos - 1].transform.position.y - PointMove [startPos].transform.position.y, PointMove [startPos - 1].transform.position.z - PointMove [startPos].transform.position.z);
					}
				}
				MainChar.transform.Translate (vector * Time.deltaTime);
			}
		}
	void MoveStartPointEndBonus(Vector3 u , Vector3 v)
	{
			if(Mathf.Abs(MainChar.transform.position.x - v.x) < 0.1f)
			{
				if(Mathf.Abs(MainChar.transform.position.y - v.y) < 0.1f)
				{
					vector = Vector3.zero;
					checkStartPointEndBonus = false;
					checkEndBonus = false;
					Debug.Log("bonus -> point end");
				MainChar.transform.Translate(Vector3.zero);
				checkMoveBonus = false;
				return ;
				}
			}
				Debug.Log ("bonus -> point");
				// Moves at (v - u) per second in x and y only, until it is within 0.1 of v. At
				// that point checkEndBonus and checkMoveBonus are cleared.
				vector = new Vector3(v.x - u.x, v.y-u.y , 0);
				MainChar.transform.Translate(vector*Time.deltaTime);
		
	}
}
