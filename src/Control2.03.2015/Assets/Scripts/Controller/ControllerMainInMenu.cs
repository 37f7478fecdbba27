/*
 * Plays a looping demo of the player character: run right then left, jump, walk with vertical
 * input -0.5 right then left, then shoot or spin in place, then run again. Each phase is a flag
 * checked in Update. A phase's coroutine is started once, guarded by a check flag; it waits a
 * fixed time, changes the move values and raises the next phase's flag. Nothing runs while _player
 * is null.
 */
using UnityEngine;
using System.Collections;

public class ControllerMainInMenu : MonoBehaviour {
	public GameObject _player;
	private bool end ;
	bool running;
	bool jumping ;
	bool shotting;
	bool crouching;
	bool checkRun1;
	/// <summary>
	/// Starts true so the first frame of a run phase starts only WaitForRun1; WaitForRun1 clears it
	/// to allow the second half.
	/// </summary>
	bool checkRun2 = true;
	bool checkJump;
	bool checkCrouch1;
	/// <summary>
	/// Starts true for the same reason in the crouch phase.
	/// </summary>
	bool checkCrouch2 = true;
	bool checkShotting1;
	bool checkShotting2;
	bool checkShotting3;



	/// <summary>
	/// Value passed to SetHorizontalMove; its sign flips between the two halves of a phase.
	/// </summary>
	float _horizontalMove = 0.5f;
	float _verticalMove = -1f;
	/// <summary>
	/// Each loop iteration makes two calls 0.5 s apart, so 4 gives 8 calls over 4 s, which ends
	/// before the 4.25 s Invoke closes the phase.
	/// </summary>
	public int numberShortORSpin = 4;

	// Use this for initialization
	void Start () {
		running = true;	
	}

	void Update(){
		if (_player == null) {
			return;
		}
		RunStart ();
		Jump ();
		Shot ();
		Crouching();
	}

	/// <summary>
	/// Sends movement every frame while running. The first frame starts a 1 s timer that reverses
	/// direction; the next frame then starts a second timer that moves on to the jump.
	/// </summary>
	void RunStart(){
		if (running) {
			_player.GetComponent<MainCharacter>().SetHorizontalMove(_horizontalMove);
			_player.GetComponent<MainCharacter>().SetVerticalMove(0f);
			_player.GetComponent<MainCharacter>().RunStart();
			if(checkRun1 == false){
				checkRun1 = true;
				StartCoroutine ("WaitForRun1");
			} else if (checkRun2 == false){
				checkRun2 = true;
				StartCoroutine ("WaitForRun2");
			}
		}

	}

	IEnumerator WaitForRun1(){
		yield return new WaitForSeconds (1);	
		checkRun2 = false;
		_horizontalMove = -0.5f;
	}

	IEnumerator WaitForRun2(){
		yield return new WaitForSeconds (1);	
		checkRun1 = false;
		running = false;
		_horizontalMove = 0.5f;
		jumping = true;
	}
	void Jump(){
		if (jumping) {
			// checkJump makes JumpStart fire once per jump phase.
			if (checkJump == false) {
				checkJump = true;
				_player.GetComponent<MainCharacter>().JumpStart();
				StartCoroutine ("WaitForJump");
			} 
		}
	}

	IEnumerator WaitForJump(){
		yield return new WaitForSeconds (0.35f);	
		jumping = false;
		checkJump = false;
		crouching = true;
		_verticalMove = -0.5f;
	}

	void Crouching(){		
		if (crouching) {
			_player.GetComponent<MainCharacter>().SetHorizontalMove(_horizontalMove);
			_player.GetComponent<MainCharacter>().SetVerticalMove(_verticalMove);
			_player.GetComponent<MainCharacter>().RunStart();
			if (checkCrouch1 == false) {
				checkCrouch1 = true;
				StartCoroutine ("WaitForCrouch1");
			} else if (checkCrouch2 == false) {
				checkCrouch2 = true;
				StartCoroutine ("WaitForCrouch2");
			} 
		}
	}

	IEnumerator WaitForCrouch1(){
		yield return new WaitForSeconds (2);	
		checkCrouch2 = false;
		_horizontalMove = -0.5f;

	}

	IEnumerator WaitForCrouch2(){
		yield return new WaitForSeconds (3);	
		checkCrouch1 = false;
		crouching = false;
		_verticalMove = 0f;
		_horizontalMove = 0.5f;
		shotting = true;
	
	}
	void Shot(){
		if (shotting) {
			// A status at or below Normal skips this phase and goes straight back to running.
			if (_player.GetComponent<MainCharacter>().status <= (int)MainCharacterStatus.Normal) {
				shotting = false;
				running = true;
				return;
			}
			if (_player.GetComponent<MainCharacter>()._controller.State.IsGrounded){
				_player.GetComponent<MainCharacter>().SetHorizontalMove(0f);
				_player.GetComponent<MainCharacter>().SetVerticalMove(0f);
			}
			if(_player.GetComponent<MainCharacter>().status != (int)MainCharacterStatus.Spin){
				if(checkShotting1 == false){
					checkShotting1 = true;
					StartCoroutine("WaitShotting");
					// Invoke ends the phase on its own schedule, independent of the coroutine's
					// progress.
					Invoke ("WaitForShotting", 4.25f);
				}
			} else {
				if(checkShotting2 == false){
					checkShotting2 = true;
					StartCoroutine("WaitSpin");
					Invoke ("WaitForSpin", 4.25f);
				}
			}
		}
	}

	IEnumerator WaitShotting(){

		for(int i=0; i< numberShortORSpin; i++){	
			_player.GetComponent<MainCharacter>().Shotting();
			yield return new WaitForSeconds (0.5f);	
			_player.GetComponent<MainCharacter>().Shotting();
			yield return new WaitForSeconds (0.5f);	
		}
	}

	IEnumerator WaitSpin(){
		for(int i=0; i< numberShortORSpin; i++){	
			_player.GetComponent<MainCharacter>().Spin();
			yield return new WaitForSeconds (0.5f);	
			_player.GetComponent<MainCharacter>().Spin();
			yield return new WaitForSeconds (0.5f);	
		}

	}

	void WaitForShotting(){
		checkShotting1 = false;
		shotting = false;
		running = true;
	}

	void WaitForSpin(){
		checkShotting2 = false;
		shotting = false;
		running = true;
	}

}
