// Stand-in for Corgi Engine's CameraController: while FollowsPlayer is on, the camera's x and y follow the object tagged "Player"; its z stays.
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public bool FollowsPlayer = true;

	private Transform _player;

	void LateUpdate()
	{
		if (!FollowsPlayer)
		{
			return;
		}
		if (_player == null)
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player == null)
			{
				return;
			}
			_player = player.transform;
		}
		Vector3 target = _player.position;
		transform.position = new Vector3(target.x, target.y, transform.position.z);
	}
}
