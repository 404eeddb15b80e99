// The start: does the engine's part. Loads scene 0, then reads commands, one a line, runs the frames
// that each asks for and prints the screen of the last frame.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	public static void Main() {
		// The builder has to be set before Load, which calls it to make the scene's objects.
		Engine.build = Scenes.Build;
		Engine.Load( 0 );
		string line;
		while ( ( line = Console.ReadLine() ) != null ) {
			string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			if ( words.Length == 0 )
				continue;
			// The words after the command, joined by single spaces: "key Space" gives "Space".
			string rest = string.Join( " ", words, 1, words.Length - 1 );
			// Input commands run one frame; only frames sets a count, and frames 0 runs none and
			// prints the screen the last frame left.
			int frames = 1;
			try {
				switch ( words[0] ) {
				case "frames":
					frames = int.Parse( rest );
					break;
				case "click":
					Engine.click = rest;
					break;
				case "key":
					Input.PressKey( Enum.Parse<KeyCode>( rest ) );
					break;
				case "axis":
					Input.SetAxes( Number( words[1] ), Number( words[2] ) );
					break;
				case "touch":
					Input.SetTouch( int.Parse( words[1] ), Number( words[2] ), Number( words[3] ) );
					break;
				case "lift":
					Input.Lift( int.Parse( words[1] ) );
					break;
				case "mouse":
					// "mouse up" releases the button at its last position; "mouse 10 20" holds it
					// down at (10, 20).
					Input.SetMouse( rest != "up", rest == "up" ? Input.mousePosition : new Vector3( Number( words[1] ), Number( words[2] ), 0 ) );
					break;
				case "objects":
					Objects();
					continue;
				default:
					Console.WriteLine( "unknown command: " + words[0] );
					continue;
				}
			} catch ( Exception ) {
				// A bad number, an unknown key name or a missing word lands here, and no frame
				// runs.
				Console.WriteLine( "cannot read: " + line );
				continue;
			}
			int scene = Engine.level;
			for ( int i = 0; i < frames; i++ ) {
				// Read before each frame, so the scene printed is the one the last frame ran in,
				// even when that frame loads another at its end.
				scene = Engine.level;
				Engine.Frame();
			}
			Console.WriteLine( "scene " + scene + ", frame " + Time.frameCount );
			foreach ( string drawn in Engine.screen )
				Console.WriteLine( drawn );
		}
	}

	static float Number( string word ) {
		// Invariant culture, so "0.5" reads the same in any locale.
		return float.Parse( word, CultureInfo.InvariantCulture );
	}

	// Name, tag, position and components, a disabled one marked -.
	static void Objects() {
		foreach ( GameObject o in Engine.objects ) {
			string line = o.name + " [" + o.tag + "] " + o.transform.position;
			foreach ( Component c in o.GetComponents<Component>() )
				if ( !( c is Transform ) )
					line += ( c is Behaviour && !( (Behaviour)c ).enabled ? " -" : " " ) + c.GetType().Name;
			Console.WriteLine( line );
		}
	}
}
