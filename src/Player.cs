/*
 * Drives the player as a three-state machine (run, attack, die) that Update steps once per frame.
 * In run, a movement Joystick or the keyboard axes turn and move the character, and a second
 * Joystick used as a button, or Space, switches to attack. Attack plays the melee clip,
 * sphere-casts forward and sets dieNow on a tagged Enemy within killDistance. Setting dieNow from
 * outside moves run or attack into die, which has no way out.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	private Transform myTransform;
	public int moveSpeed = 10;
	private GameObject target;
	public float killDistance = 0.5f;
	
	// Audio Sound
	public GameObject soundDie;
	
	// Player health status
	public bool dieNow = false;
	public bool died = false;
	public bool dieAnimePlayed = false;
	
	public enum state {run, attack, die};
	public state _state;
	
	//Joysticks
	public Joystick joystick;
	public Joystick attackBtn;
	 
	void Start () {
		
		myTransform = transform;
		
		//Animation Wrap Mode
		animation["idle"].wrapMode  = WrapMode.Loop;
		animation["walk"].wrapMode  = WrapMode.Loop;
		animation["run"].wrapMode   = WrapMode.Loop;
		animation["die"].wrapMode   = WrapMode.Once;
		animation["melee"].wrapMode = WrapMode.Once;
	}
	
	// Update is called once per frame
	void Update () {
		
		switch ( _state ) {
		case state.run:
			run();
			break;
		
		case state.attack:
			attack();
			break;
		
		case state.die:
			die();
			break;
		
		}
	}
	
	void run(){
		
		if ( dieNow == true ) {
			_state = state.die;
			return;
		}
		
		// If attack button pressed
		if ( attackBtn.isFingerDown ) {
			_state = state.attack;
		}
		
		// Touch
		else if ( joystick.position.x != 0 || joystick.position.y != 0 )
		{
			// Stick y maps to world +x and stick x to world -z, so LookAt turns the body toward
			// the pushed direction. Example: stick (0.5, 0) puts the target 0.5 along -z.
			var target = new Vector3( myTransform.position.x+joystick.position.y, myTransform.position.y, myTransform.position.z+(-joystick.position.x) );
			myTransform.LookAt(target);
			
			// The dominant stick axis sets both speed and animation, with walk thresholds of 0.3
			// on y and 0.45 on x. Example: stick (0.2, 0.6) moves at 0.6 × moveSpeed and plays run
			// at speed 0.6.
			if ( Mathf.Abs(joystick.position.y) > Mathf.Abs(joystick.position.x) ) {
				myTransform.Translate(Vector3.forward * moveSpeed * Mathf.Abs(joystick.position.y) * Time.deltaTime);
				if ( Mathf.Abs(joystick.position.y) < 0.3f ) {
					animation.Play("walk");
				} else {
					animation["run"].speed = Mathf.Abs(joystick.position.y);
					animation.Play("run");
				}
			} else {
				myTransform.Translate(Vector3.forward * moveSpeed * Mathf.Abs(joystick.position.x) * Time.deltaTime);
				if ( Mathf.Abs(joystick.position.x) < 0.45f ) {
					animation.Play("walk");
				} else {
					animation["run"].speed = Mathf.Abs(joystick.position.x);
					animation.Play("run");
				}
			}
		}

		else 
		{
			animation.CrossFade("idle");
        }
		
		// Hotkeys
		if ( Input.GetKeyDown (KeyCode.Space) )
		{
			_state = state.attack;
		} 
		else if ( Input.GetAxis("Horizontal")!=0 || Input.GetAxis("Vertical")!=0 )
		{
			// Uses the same axis mapping as the stick, but moves at full moveSpeed, and the run
			// cross-fade here can override the stick's animation in the same frame.
			Vector3 tar = new Vector3( myTransform.position.x+Input.GetAxis("Vertical"), myTransform.position.y, myTransform.position.z-Input.GetAxis("Horizontal") );
			myTransform.LookAt(tar);
			myTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
			animation.CrossFade("run");
		}
		else if ( joystick.position.x == 0 && joystick.position.y == 0 )
		{
			animation.CrossFade("idle");
		}
	}
	
	void attack(){
		if ( dieNow == true ) {
			_state = state.die;
			return;
		}
		
		// Play Anim
		animation.Play("melee");
		
		RaycastHit hit;
		
		// The cast reaches 50 units, but a kill also needs the hit to be nearer than killDistance
		// and tagged Enemy. It repeats on every frame spent in attack.
		if ( Physics.SphereCast(transform.position, 0.1f, transform.TransformDirection(Vector3.forward), out hit, 50.0f) )
		{
			Debug.Log(hit);
			
			if( Vector3.Distance( transform.position, hit.transform.position ) < killDistance && hit.transform.tag == "Enemy" )
			{
					Debug.Log("hit");
					transform.LookAt( hit.transform );
					
					target = hit.transform.gameObject;
					
					target.GetComponent<Enemy>().dieNow = true;
			}
		}
		
		// Debugging Ray
		Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward));
		
		// Returns to run once melee playback is within 0.05 s of the clip's length.
		if ( animation["melee"].time > animation["melee"].length - 0.05f ) {
			_state = state.run;
		}
	}
	
	void die(){
		
		// When started to die, play sound
		if ( !died ) {
			// The died flag makes the death sound spawn only on the first frame in this state.
			Instantiate(soundDie, transform.position, Quaternion.identity);
			died = true;
		}
		
		animation["die"].speed = 0.75f;
		
		if ( !dieAnimePlayed ) {
			animation.Play("die");
		}
		
		// Once the die clip nears its end, Play is no longer called, so the clip is not restarted.
		if ( animation["die"].time > animation["die"].length - 0.05 ) {
			dieAnimePlayed = true;
		}
	}
	
}
