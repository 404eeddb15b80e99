// Stand-in for the engine's immediate-mode GUI (GUI, GUIStyle, GUITexture): not the engine. Nothing is
// rendered; what a frame draws is kept as lines in Engine.screen.
namespace UnityEngine {
	public static class GUI {
		public delegate void WindowFunction( int id );
		public static Color color = Color.white;

		public static void Label( Rect position, string text, GUIStyle style ) {
			Engine.screen.Add( text );
		}
		// True in the frame that a click names its text.
		public static bool Button( Rect position, string text, GUIStyle style ) {
			Engine.screen.Add( "[" + text + "]" );
			return text == Engine.click;
		}
		public static void DrawTexture( Rect position, Texture image ) {
			Engine.screen.Add( color.a < 1 ? "<" + image.name + " " + (int)( color.a * 100 ) + "%>" : "<" + image.name + ">" );
		}
		public static Rect Window( int id, Rect clientRect, WindowFunction func, string text, GUIStyle style ) {
			func( id );
			return clientRect;
		}
		// The position is kept within the content.
		public static Vector2 BeginScrollView( Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar ) {
			scrollPosition = new Vector2(
				Mathf.Clamp( scrollPosition.x, 0, Mathf.Max( 0, viewRect.width - position.width ) ),
				Mathf.Clamp( scrollPosition.y, 0, Mathf.Max( 0, viewRect.height - position.height ) ) );
			Engine.screen.Add( "scroll " + scrollPosition.x + " " + scrollPosition.y );
			return scrollPosition;
		}
		public static void EndScrollView() {
		}
	}

	public class GUIStyle {
		public int fontSize;
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	// Placed by its transform's x and y as fractions of the screen plus pixelInset, in pixels.
	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
		public Color color;

		public bool HitTest( Vector2 screenPosition ) {
			return new Rect( transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height ).Contains( screenPosition );
		}
	}
}
