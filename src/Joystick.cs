using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// On-screen stick or touchpad. Every instance is tagged "Joystick" and listed in one static list,
/// so a finger that latches onto one stick can be released by the others.
/// </summary>
[RequireComponent(typeof( GUITexture) )]
public class Joystick : MonoBehaviour {
	public Vector2	deadZone		= Vector2.zero;
	public bool		touchPad		= false;
	public bool		fadeGUI			= false;
	public bool		normalize		= false;
	public int		tapCount		= -1;

	private static string		joysticksTag	= "Joystick";
	private static float		tapTimeDelta	= 0.3f;

	private Rect				touchZone;
	private float				tapTimeWindow;
	private Vector2				fingerDownPos;
	private int					lastFingerId	= -1;			//which finger is doing what with this joystick (-1 = none)
	private float				firstDeltaTime;
	private GUITexture			gui;
	private Rect				defaultRect;
	private Boundary			guiBoundary		= new Boundary();
	private Vector2				guiTouchOffset;					//centralized touch position for joystick image
	private Vector2				guiCenter;						//centralized position for joystick image centered at 0,0
 private static List<Joystick> joysticks;            //A list of all the joysticks in your scene
	/// <summary>
	/// Filled by whichever joystick runs Awake first. A destroyed stick clears it, so the sticks of a
	/// scene loaded later are listed anew.
	/// </summary>
	private static bool			enumeratedJoysticks = false;	//are all the joysticks enumerated?

#region Joystick properties
	public bool isFingerDown {
		get {
			return ( lastFingerId != -1 );
		}
	}
	/// <summary>
	/// Restarts only when the given finger is the one this stick already holds, so a finger moving
	/// to another stick frees this one.
	/// </summary>
	public int latchedFinger {
		set {
			//If this is a new finger, restart this joystick
			if( lastFingerId == value )
				Restart();
		}
	}
	//Return stick movement
	public Vector2 position {
		get;
		private set;
	}
#endregion
	
	/// <summary>
	/// Assigning a tag that is not defined in the Tag Manager throws. The error is logged and then
	/// rethrown so adding the component fails visibly.
	/// </summary>
	void Reset() {
		try {
			this.gameObject.tag = joysticksTag;
		} catch( Exception ) {
			Debug.LogError( "The \"" + joysticksTag + "\" tag has not yet been defined in the Tag Manager." );
			throw;
		}
	}
	void Awake() {
		gui = this.GetComponent<GUITexture>();
		if( gui.texture == null ) {
			Debug.LogError( "Joystick object requires a valid texture!" );
			this.gameObject.active = false;
			return;
		}

		//Move the texture rect from -0.5,-0.5 to 0.5,0.5 to 0,0 to 1,1 for easier touch testing
		//Assumes (0.0,0.0) is the center of the screen and (1.0,1.0) is one full screen width/height more to the right and up.
		if( touchPad ) {
			//pixelInset has origin in lower-left corner. [UL] means upper-left corner.
			//i.e. if( pixelInset.x == 0 ) then it's far away from upper-lefthand corner [UL] when used as a touchpad.
			gui.pixelInset = new Rect( Screen.width - gui.pixelInset.x - gui.pixelInset.width, gui.pixelInset.y, gui.pixelInset.width, gui.pixelInset.height );//move [UL] to lower-righthand corner
		}
		
		//Assemble a list of all the joysticks
		if( !enumeratedJoysticks ) {
			try {
				GameObject[] joystickObjects = GameObject.FindGameObjectsWithTag( joysticksTag );
				joysticks = new List<Joystick>( joystickObjects.Length );
				Joystick curJoystick;
				foreach( GameObject joystickObject in joystickObjects ) {
					curJoystick = joystickObject.GetComponent<Joystick>();
					
					// Throwing here stops Awake, so the list never holds a null that the latch
					// loop would later dereference.
					if( curJoystick == null )
						throw new NullReferenceException( "Joystick gameObject found without a suitable Joystick component." );
					
					joysticks.Add( curJoystick );
				}
				enumeratedJoysticks = true;
			} catch( Exception e ) {
				Debug.LogError( "Error collecting Joystick objects: " + e.Message );
				throw;
			}
		}

		// transform.position is read as a fraction of the screen. For example, inset x = -64 with
		// position x = 0.1 on a 1000 px screen gives defaultRect.x = 36.
		defaultRect = gui.pixelInset;
		defaultRect.x	+= transform.position.x * Screen.width;		//Feed the position in as a percentage of total screen space. Convert to real pixel position. REMEMBER: This assumes (0.0,0.0) is the center of the screen & (1.0,1.0) is one full screen width/height more to the right and up
		defaultRect.y	+= transform.position.y * Screen.height;

		//Reset gameobject position. Unimportant if using pixel inset since we're working directly on that.
		transform.position = new Vector3( 0.0f, 0.0f, transform.position.z );
		
		//If this is a touchpad, make the entire zone active
		if( touchPad ) {
			touchZone = defaultRect;
		} else {//we're using a floating joystick. Setup testing area stuff.
			//Find the touch offset. Translate the gui rect to its center.
			guiTouchOffset.x = defaultRect.width * 0.5f;
			guiTouchOffset.y = defaultRect.height * 0.5f;
			//Find the gui center. This is used for deadzone and stuff.
			guiCenter.x = defaultRect.x + guiTouchOffset.x;
			guiCenter.y = defaultRect.y + guiTouchOffset.y;
			
			//Define the boundary. This is basically just the joystick gui rect.
			guiBoundary.min.x = defaultRect.x - guiTouchOffset.x;
			guiBoundary.max.x = defaultRect.x + guiTouchOffset.x;
			guiBoundary.min.y = defaultRect.y - guiTouchOffset.y;
			guiBoundary.max.y = defaultRect.y + guiTouchOffset.y;
		}
	}
	void OnDestroy() {
		enumeratedJoysticks = false;
	}
	public void Enable() {
		enabled = true;
	}
	public void Disable() {
		enabled = false;
	}
 
	//Reset due to death or something.
	public void Restart() {
		gui.pixelInset		= defaultRect;	//return joystick to default pos
		lastFingerId		= -1;			//let us know that the finger is no longer down, because the joystick is expired.
		position			= Vector2.zero;	//set the position to zero since we're back at the start position
		fingerDownPos		= Vector2.zero;	//start counting distance away from this touchpad
		if( touchPad && fadeGUI )
			gui.color = new Color( gui.color.r, gui.color.g, gui.color.b, 0.025f );	//make fade interface very transparent
	}
 
    void Update ()
	{
		int count = Input.touchCount;

		//Update tap count
		if( tapTimeWindow > 0 )
			tapTimeWindow -= Time.deltaTime;
		else
			tapCount = 0;
		
		// With no touches the stick is restarted every frame, so position reads zero.
		if( count == 0 ) {//If no touches, just reset
			Restart();
		} else {
			for( int i = 0; i < count; i++ ) {//Check through all touches to see if they hit this joystick
				Touch curTouch = Input.GetTouch(i);
				Vector2 guiTouchPos = curTouch.position - guiTouchOffset;//Adjust for the touch offset
				bool touchHit = false;
				
				//If the touch hit touchzone and isn't already registered as a hit, register it as a new touch.
				//Joysticks on other parts of the screen will aslo check to see if they're touched (but not if they're already being used).
				//This way touches can migrate around the screen without having to lift your finger from the screen.
				if( touchPad && touchZone.Contains( curTouch.position ) ) {
					//touchZone has estalable (0,0) and screen true size in points (with origin in lower-left corner)
					touchHit = true;
				} else if( gui.HitTest( curTouch.position ) ) {
					//Check to see if the joystick gui element has been hit.
					touchHit = true;
				}
	
				//Otherwise, register a touch if the finger has moved, if a touch hit this joystick, was just touched,
				//	or if this is the first pass (or any pass since ) and the finger didn't move.
				if( touchHit ) {
					// The second test lets a different finger take over a stick that already holds
					// one.
					if( lastFingerId == -1 || lastFingerId != curTouch.fingerId )
					{
						if( touchPad )  {
							if( fadeGUI )
								gui.color = new Color( gui.color.r, gui.color.g, gui.color.b, 0.15f );//make semi-transparent

							lastFingerId	= curTouch.fingerId;//register new finger, because we are a new touchpad
							fingerDownPos	= curTouch.position;//set new finger position, since we're based on deltas of where the finger is moving.
						}
						
						//Register the finger, if this stick doesn't already have one
						lastFingerId = curTouch.fingerId;

						//Handle tap counts over all joysticks
						if( tapTimeWindow > 0 )
							tapCount++;
						else {
							tapCount = 1;
							tapTimeWindow = tapTimeDelta;
						}

						//Tell all the other joysticks that this finger has latched on to another stick.
						//	Allows for throwing a finger from one stick to another.
						foreach( Joystick j in joysticks )
						{
							if( j == this )	//Ignore ourself
								continue;

							// Every other stick restarts if it was holding this finger.
							j.latchedFinger	= curTouch.fingerId;
						}
					} 

				}
	
				//This is basically the process loop for a registered input touch
				if( lastFingerId == curTouch.fingerId ) {
					// Keeps the larger of the stick's own count and the count the touch reports.
					if( curTouch.tapCount > tapCount )//Save context of taps to account for multitouch input stealing
						tapCount = curTouch.tapCount;

					if( touchPad ) {//constrain touchpad position
						// Drag distance over half the zone size, clamped to [-1,1]. A 400 px wide
						// zone with the finger 100 px right of its start gives x = 0.5.
						position = new Vector2(
							Mathf.Clamp( ( curTouch.position.x - fingerDownPos.x ) / ( touchZone.width / 2 ), -1, 1 ),//TouchPosition - WhereTheFingerFirstTouchedTheScreen
							Mathf.Clamp( ( curTouch.position.y - fingerDownPos.y ) / ( touchZone.height / 2 ), -1, 1 )
						);
					} else {//constrain floating joystick image position within bounds
						Vector2 constrained	= new Vector2(
							Mathf.Clamp( guiTouchPos.x, guiBoundary.min.x, guiBoundary.max.x ),//GuiPositionCenteredAroundTouch
							Mathf.Clamp( guiTouchPos.y, guiBoundary.min.y, guiBoundary.max.y )
						);
							gui.pixelInset = new Rect( constrained.x, constrained.y, gui.pixelInset.width, gui.pixelInset.height );//move joystick image
					}
					
					//Detect the finger end
					if( curTouch.phase == TouchPhase.Ended || curTouch.phase == TouchPhase.Canceled ) {
						//The finger has been released, so restart this joystick instance
						Restart();
					}
				}
			}
		}
	
		if( !touchPad ) {//do floating joystick math
			// Offset of the image from its start, divided by the half-size. At the boundary edges
			// this gives exactly -1 and 1.
			position = new Vector2(
				( gui.pixelInset.x + guiTouchOffset.x - guiCenter.x ) / guiTouchOffset.x,
				( gui.pixelInset.y + guiTouchOffset.y - guiCenter.y ) / guiTouchOffset.y
			);
		}
	
		//Now manage the deadzone details of the output
		float absoluteX	= Mathf.Abs( position.x );
		float absoluteY	= Mathf.Abs( position.y );
		// Both absolute values are taken before either axis changes. Normalizing maps [deadZone,1]
		// to [0,1]; deadZone 0.2 and 0.6 give (0.6-0.2)/0.8 = 0.5.
		if( absoluteX < deadZone.x ) {//In x deadzone
			//Report the joystick as being at the center if it is within the dead zone
			position = new Vector2( 0, position.y );
		} else if( normalize ) {//Otherwise, normalize it if needed
			//This maps the position onto the deadzone min and max.
			position = new Vector2( Mathf.Sign( position.x ) * ( absoluteX - deadZone.x ) / ( 1f - deadZone.x ), position.y );
		}
		//Same for the y position as above.
		if( absoluteY < deadZone.y ) {
			//In Y deadZone
			position = new Vector2( position.x, 0 );
		} else if( normalize ) {
			//Normalize!
			position = new Vector2( position.x, Mathf.Sign( position.y ) * ( absoluteY - deadZone.y ) / ( 1f - deadZone.y ) );
		}
    }
}
