// Stand-in for the engine's input (Input, Touch, TouchPhase, KeyCode): not the engine. play/ and the
// tests set the fingers, mouse, keys and axes for the next frame.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Space }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input {
		static readonly List<Touch> fingers = new List<Touch>();
		static KeyCode? keyDown;
		static float horizontal, vertical;
		static bool mouseDown;

		public static int touchCount { get { return fingers.Count; } }
		public static Touch[] touches { get { return fingers.ToArray(); } }
		public static Vector3 mousePosition { get; private set; }

		public static Touch GetTouch( int index ) {
			return fingers[index];
		}
		public static bool GetMouseButton( int button ) {
			return button == 0 && mouseDown;
		}
		public static bool GetKeyDown( KeyCode key ) {
			return keyDown == key;
		}
		public static float GetAxis( string axisName ) {
			return axisName == "Horizontal" ? horizontal : axisName == "Vertical" ? vertical : 0;
		}

		// Host call: the finger comes down on, or moves to, a screen point (origin bottom left).
		public static void SetTouch( int fingerId, float x, float y ) {
			Vector2 point = new Vector2( x, y );
			int i = fingers.FindIndex( t => t.fingerId == fingerId );
			if ( i < 0 ) {
				fingers.Add( new Touch { fingerId = fingerId, position = point, phase = TouchPhase.Began, tapCount = 1 } );
				return;
			}
			Touch touch = fingers[i];
			touch.deltaPosition = point - touch.position;
			touch.phase = touch.deltaPosition.x != 0 || touch.deltaPosition.y != 0 ? TouchPhase.Moved : TouchPhase.Stationary;
			touch.position = point;
			fingers[i] = touch;
		}
		// Host call: the finger leaves the screen in the next frame.
		public static void Lift( int fingerId ) {
			int i = fingers.FindIndex( t => t.fingerId == fingerId );
			if ( i >= 0 ) {
				Touch touch = fingers[i];
				touch.phase = TouchPhase.Ended;
				touch.deltaPosition = Vector2.zero;
				fingers[i] = touch;
			}
		}
		// Host calls: the mouse's left button, a key pressed in the next frame, the held axes.
		public static void SetMouse( bool down, Vector3 position ) {
			mouseDown = down;
			mousePosition = position;
		}
		public static void PressKey( KeyCode key ) {
			keyDown = key;
		}
		public static void SetAxes( float h, float v ) {
			horizontal = h;
			vertical = v;
		}

		internal static void EndFrame() {
			keyDown = null;
			fingers.RemoveAll( t => t.phase == TouchPhase.Ended );
			for ( int i = 0; i < fingers.Count; i++ ) {
				Touch touch = fingers[i];
				touch.phase = TouchPhase.Stationary;
				touch.deltaPosition = Vector2.zero;
				fingers[i] = touch;
			}
		}
	}
}
