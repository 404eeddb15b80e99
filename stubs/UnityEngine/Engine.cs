// Stand-in for the engine's host loop (Engine) and its small services (Time, Screen, Application,
// Debug, PlayerPrefs): not the engine. play/ hands in the scene builder and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// Host call: builds scene N's objects, as the engine's scene files would.
		public static Action<int> build;
		public static int level;
		public static readonly List<GameObject> objects = new List<GameObject>();
		// What the last frame drew: a label's text, a [button], a <texture>.
		public static readonly List<string> screen = new List<string>();
		// The text of the button that is clicked in the next frame.
		public static string click;
		internal static int levelToLoad = -1;
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		// Every object but the DontDestroyOnLoad ones goes, then the scene is built.
		public static void Load( int index ) {
			foreach ( GameObject o in objects.ToArray() )
				if ( !o.kept )
					Object.Destroy( o );
			level = index;
			build( index );
		}

		public static void Frame() {
			Time.frameCount++;
			// Objects made during this frame take part from the next one.
			List<MonoBehaviour> behaviours = Components<MonoBehaviour>();
			foreach ( MonoBehaviour b in behaviours )
				if ( !b.awoken && b.gameObject.active ) {
					b.awoken = true;
					Send( b, "Awake" );
				}
			foreach ( MonoBehaviour b in behaviours )
				if ( !b.started && b.enabled && b.gameObject.active ) {
					b.started = true;
					Send( b, "Start" );
				}
			Send( behaviours, "Update" );
			Physics.Step();
			foreach ( Animation a in Components<Animation>() )
				if ( a.enabled )
					a.Step( Time.deltaTime );
			foreach ( MonoBehaviour b in behaviours )
				if ( b.coroutines != null && b && b.gameObject.active )
					b.coroutines.RemoveAll( routine => !routine.MoveNext() );
			foreach ( Camera camera in Components<Camera>() )
				if ( camera.enabled ) {
					Camera.current = camera;
					Send( behaviours, "OnWillRenderObject" );
				}
			Camera.current = null;
			screen.Clear();
			foreach ( GUITexture texture in Components<GUITexture>() )
				if ( texture.enabled )
					screen.Add( "<" + texture.texture.name + ">" );
			Send( behaviours, "OnGUI" );
			Input.EndFrame();
			click = null;
			if ( levelToLoad >= 0 ) {
				int index = levelToLoad;
				levelToLoad = -1;
				Load( index );
			}
		}

		// The components of type T on the active scene objects.
		internal static List<T> Components<T>() where T : Component {
			return objects.Where( o => o.active ).SelectMany( o => o.GetComponents<T>() ).ToList();
		}

		static void Send( List<MonoBehaviour> behaviours, string message ) {
			foreach ( MonoBehaviour b in behaviours )
				if ( b.started && b.enabled ) {
					GUI.color = Color.white;
					Send( b, message );
				}
		}

		// Calls the message's method if the behaviour has one; an exception is logged, as the engine does.
		internal static void Send( MonoBehaviour b, string message, params object[] args ) {
			if ( !b || !b.gameObject.active )
				return;
			string key = b.GetType().FullName + "." + message;
			if ( !messages.ContainsKey( key ) )
				messages[key] = b.GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			try {
				if ( messages[key] != null )
					messages[key].Invoke( b, args.Length == 0 ? null : args );
			} catch ( TargetInvocationException e ) {
				Debug.LogError( e.InnerException );
			}
		}
	}

	public static class Time {
		public const float deltaTime = 1f / 60;
		public static int frameCount;
	}

	public static class Screen {
		public const int width = 800;
		public const int height = 480;
	}

	public static class Application {
		// The level is loaded at the end of the frame.
		public static void LoadLevel( int index ) {
			Engine.levelToLoad = index;
		}
	}

	public static class Debug {
		public static void Log( object message ) {
			Console.Error.WriteLine( message );
		}
		public static void LogError( object message ) {
			Console.Error.WriteLine( message );
		}
		// There is no renderer, so nothing is drawn.
		public static void DrawRay( Vector3 start, Vector3 dir ) {
		}
	}

	// One text file of key=value lines, at the path in PLAYERPREFS, else playerprefs.txt.
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values() {
			string path = Environment.GetEnvironmentVariable( "PLAYERPREFS" ) ?? "playerprefs.txt";
			if ( path != loadedFrom ) {
				loadedFrom = path;
				values = new Dictionary<string, string>();
				if ( File.Exists( path ) )
					foreach ( string line in File.ReadAllLines( path ) )
						values[line.Substring( 0, line.IndexOf( '=' ) )] = line.Substring( line.IndexOf( '=' ) + 1 );
			}
			return values;
		}
		public static int GetInt( string key ) {
			string value;
			int number;
			Values().TryGetValue( key, out value );
			int.TryParse( value, out number );
			return number;
		}
		public static string GetString( string key ) {
			string value;
			return Values().TryGetValue( key, out value ) ? value : "";
		}
		public static void SetInt( string key, int value ) {
			Values()[key] = value.ToString();
		}
		public static void SetString( string key, string value ) {
			Values()[key] = value;
		}
		public static void Save() {
			string[] lines = Values().Select( pair => pair.Key + "=" + pair.Value ).ToArray();
			File.WriteAllLines( loadedFrom, lines );
		}
	}
}
