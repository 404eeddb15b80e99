/*
 * Runs one enemy as a per-frame state machine on _state. It descends to the ground, walks in, then
 * alternates between idling with a random turn and patrolling forward. While roaming, it checks
 * for the player and switches to attack, which faces the player, plays one random callout and,
 * after a frame delay, fires once and sets the Player's dieNow. Setting dieNow from outside sends
 * any roaming or attack state to die. The die state updates the Gamemaster's counts and destroys
 * the object after dieTime seconds. Idle, patrol and attack timers count frames, while turn and
 * death timers count seconds.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {	
	public enum state : int
	{
		land = 0, enterMap = 1 , chooseDirection = 2 , idle = 3, patrol = 4, attack = 5 , die = 6
	}


	public GameObject gamemaster;
	public GameObject player;

	public GameObject soundDie;
	public GameObject soundHuh;
	public GameObject soundEnemySpotted;
	public GameObject soundContact;
	public GameObject soundMachinegun;
	public GameObject muzzleEffect;
	public Transform muzzleFrom;
	public bool turnChoosen = false;
	public bool dieNow = false;
	public bool died = false;
	public bool playerSpotted = false;
	public int spotNAttackTimer = 40;
	public int idleTime = 50;
	public int patrolTime = 1000;
	public bool gunFired = false;
	public bool collisionActivated = false;
	public bool mapEntered = false;



	
	/// <summary>
	/// Working copies of the frame counters. Start loads them from the public values, and the
	/// states reset them as they move on.
	/// </summary>
	private int curIdleTime = 50;
	private int curPatrolTime = 500;
	private int turnTo = 5;
	public float turnTime;
	/// <summary>
	/// The turn and death timers count down by Time.deltaTime and fire once they drop below zero.
	/// </summary>
	private float curTurnTime;
	public float turnBackTime;
	private float curTurnBackTime;
	public float dieTime;
	private float curDieTime;
	public float walkSpeed = 0.5f;
	public float elevationSpeed = 0.25f;
	
	public state _state;
	public float fieldOfViewRange = 68.0f;
	public float rayRange = 5.0f;
	public bool justSpawned = true;

	// Use this for initialization
	void Start () {
		animation ["idle"].wrapMode = WrapMode.Loop;
		animation ["walk"].wrapMode = WrapMode.Loop;
		animation ["run"].wrapMode = WrapMode.Loop;
		animation ["aim"].wrapMode = WrapMode.ClampForever;
		animation ["die"].wrapMode = WrapMode.ClampForever;
		animation ["turnLeft"].wrapMode = WrapMode.ClampForever;
		animation ["turnRight"].wrapMode = WrapMode.ClampForever;
		animation ["turnBack"].wrapMode = WrapMode.ClampForever;

		curIdleTime =idleTime;
		curPatrolTime = patrolTime;
		
		gamemaster = GameObject.FindGameObjectWithTag ("Gamemaster");
		player = GameObject.FindGameObjectWithTag ("Player");

		curDieTime = dieTime;
		curTurnBackTime = turnBackTime;
		curTurnTime = turnTime;



	}
	
	// Update is called once per frame
	void Update () {
		switch (_state) {
		case state.land :
			land();
			break;
		case state.enterMap :
			enterMap();
			break;
		case state.chooseDirection :
			chooseDirection();
			break;
		case state.idle :
			idle();
			break;
		case state.patrol :
			patrol();
			break;
		case state.attack :
			attack();
			break;
		case state.die :
			die();
			break;
		default :
			break;
		}
	}

	void playerDetection() {
		// Only the four roaming states call this, so the check stops once the enemy is in attack
		// or die.
		if ((Vector3.Distance(player.transform.position,transform.position) < rayRange) && (canSeePlayer())){
			_state = state.attack;
		}
	}

	public bool canSeePlayer() {
		Vector3 direction = (player.transform.position - transform.position);

		//if player is in the enemys fieldOfView
		if (Vector3.Angle(direction,transform.forward) < fieldOfViewRange) {
			Debug.Log("in view");
			
			RaycastHit hit;

			//simple raycast
			if (Physics.Raycast(transform.position,direction,out hit, rayRange)){
				if(hit.transform.tag == "Player") {
					Debug.Log("Can see player");
					return true;
				} else {
					Debug.Log("Cant see Player");
					return false;
				}
			}	
		}
		Debug.Log("Cant see player");
		return false;
	}

	void land() {
		if (transform.position.y > 1.2f) {
			transform.Translate (Vector3.down * elevationSpeed * Time.deltaTime);
			
		} else {
			// Integer Random.Range excludes the upper bound, so with patrolTime at 1000 the
			// walk-in lasts 0 to 99 frames.
			curPatrolTime = Random.Range(patrolTime-1000,patrolTime-900);
			_state = state.enterMap;
		}
	}

	void enterMap(){
		if (dieNow) {
			_state = state.die;
		}
		
		playerDetection ();
		transform.Translate (Vector3.forward * walkSpeed * Time.deltaTime);
		animation.Play ("walk");
		if (curPatrolTime <= 0) {
			// With patrolTime at 1000 this new count is negative. After the first direction
			// choice, the next enterMap frame therefore ends at once and, with justSpawned now
			// false, goes to idle.
			if(justSpawned){
				curPatrolTime = Random.Range(patrolTime-1200,patrolTime-1100);
				_state = state.chooseDirection;
				justSpawned = false;
			} else {
			curPatrolTime = patrolTime;
			// From this point, hits on walls or other enemies send the enemy back to idle.
			collisionActivated = true;
			_state = state.idle;
			}
			mapEntered = true;
			
		} else {
			curPatrolTime--;
		}
	}

	void chooseDirection() {
		Debug.DrawRay (transform.position, transform.forward);
		if (dieNow) {
			_state = state.die;
		}
		playerDetection ();
		if (curIdleTime <= 0) {
			if(!turnChoosen) {
				// Returns 1 or 2, choosing a right or left turn.
				turnTo = Random.Range(1,3);
				turnChoosen = true;
			}
			
			if(turnTo == 1){
				animation.Play("turnRight");
				// The 90-degree rotation is applied in one step after turnTime seconds of the turn
				// animation.
				if(curTurnTime < 0) {
					transform.Rotate(Vector3.up * 90.0f);
					curIdleTime = idleTime;
					turnChoosen = false;
					curTurnTime = turnTime;
					_state = state.enterMap;
					
				} else {
					curTurnTime -= 1.0f*Time.deltaTime;
					
				}
			} else if(turnTo == 2) {
				animation.Play("turnLeft");
				if(curTurnTime < 0) {
					transform.Rotate(Vector3.up * -90.0f);
					curIdleTime = idleTime;
					turnChoosen = false;
					curTurnTime = turnTime;
					_state = state.enterMap;
					
				} else {
					curTurnTime -= 1.0f*Time.deltaTime;
					
				}
				
			} else {
				curIdleTime = idleTime;
				turnChoosen = false;
				_state = state.enterMap;
			}
		} else {
			animation.Play("idle");
			curIdleTime--;
		}

	}

	void idle(){	
		if (collisionActivated == false) {
			collisionActivated = true;
		}
		Debug.DrawRay (transform.position, transform.forward);
		if (dieNow) {
			_state = state.die;
		}

		playerDetection ();
		if (curIdleTime <= 0) {
			if(!turnChoosen) {
				// Returns 1, 2 or 3: right, left, or a 180-degree turn back timed by its own
				// turnBackTime counter.
				turnTo = Random.Range(1,4);
				turnChoosen = true;
			}

			if(turnTo == 1){
				animation.Play("turnRight");
				if(curTurnTime < 0) {
					transform.Rotate(Vector3.up * 90.0f);
					curIdleTime = idleTime;
					turnChoosen = false;
					curTurnTime = turnTime;
					_state = state.patrol;

				} else {
					curTurnTime -= 1.0f*Time.deltaTime;

				}
			} else if(turnTo == 2) {
				animation.Play("turnLeft");
				if(curTurnTime < 0) {
					transform.Rotate(Vector3.up * -90.0f);
					curIdleTime = idleTime;
					turnChoosen = false;
					curTurnTime = turnTime;
					_state = state.patrol;
					
				} else {
					curTurnTime -= 1.0f*Time.deltaTime;
					
				}
				
			} else {

				animation.Play("turnBack");
				if(curTurnBackTime < 0) {
					transform.Rotate(Vector3.up * 180.0f);
					curIdleTime = idleTime;
					turnChoosen = false;
					curTurnBackTime = turnBackTime;
					_state = state.patrol;
				} else {
					curTurnBackTime -= 1.0f*Time.deltaTime;
				}
				
			}
		} else {
			curIdleTime--;
			animation.Play("idle");
		}
	}

	void patrol(){
		if (dieNow) {
			_state = state.die;
		}

		playerDetection ();
		transform.Translate (Vector3.forward * walkSpeed * Time.deltaTime);
		animation.Play ("walk");
		// Walks forward for patrolTime frames, then idles and picks a new turn.
		if (curPatrolTime <= 0) {
			curPatrolTime = patrolTime;
			_state = state.idle;
		} else {
			curPatrolTime--;
		}
	}

	void attack(){
		if (dieNow) {
			_state = state.die;
		}

		transform.LookAt (player.transform);
		animation.Play ("aim");
		if (playerSpotted == false) {
			// Each of the three callouts has an equal chance, and playerSpotted keeps this to one
			// callout per enemy.
			int callout = Random.Range(0,3);
			if (callout == 0) {
				Instantiate (soundHuh, transform.position, Quaternion.identity);
			} else if (callout == 1) {
				Instantiate (soundContact, transform.position, Quaternion.identity);
			} else {
				Instantiate (soundEnemySpotted, transform.position, Quaternion.identity);
			}
			playerSpotted = true;
		}
		if (spotNAttackTimer <= 0) {
			// gunFired limits the enemy to one shot, and it keeps aiming at the player afterwards.
			if(gunFired == false) {
				Instantiate(soundMachinegun,transform.position,Quaternion.identity);
				Instantiate(muzzleEffect,muzzleFrom.position,muzzleFrom.rotation);
				player.GetComponent<Player>().dieNow = true;
				gunFired = true;
			}
			
		} else {
			spotNAttackTimer--;
		}
	}

	void die() {
		// The died flag makes these run once, so the kill counts a single time and the collider
		// stays off during the death animation.
		if (died == false) {
						gamemaster.GetComponent<Gamemaster>().playerKillCount++;
						GetComponent<BoxCollider> ().enabled = false;
						Instantiate (soundDie, transform.position, Quaternion.identity);
						died = true;
				}
		animation.Play ("die");
		if (curDieTime < 0) {
				// enemiesOnMap drops only in the frame the object is destroyed.
				gamemaster.GetComponent<Gamemaster> ().enemiesOnMap--;
				Destroy (gameObject);
		} else {
			curDieTime -= 1.0f*Time.deltaTime;
		}
	}

	void OnCollisionEnter (Collision collision){
		// Before collisionActivated is set, only wall hits after mapEntered count, and they send
		// the enemy to chooseDirection rather than idle.
		if (collisionActivated == true )
		{
			if (collision.gameObject.transform.tag == "Wall" ||
			    collision.gameObject.transform.tag == "Enemy" ) {
				curPatrolTime = patrolTime;
				_state = state.idle;
			}
		} else if (mapEntered == true && collision.gameObject.transform.tag == "Wall"){
			curPatrolTime = patrolTime;
			_state = state.chooseDirection;
		}
	}
}
