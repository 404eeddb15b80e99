/*
 * Shows a scrollable codename screen. Start loads saved settings and caches the unlocked count.
 * Update turns touch or mouse drags into a vertical scroll offset. OnGUI draws the background, a
 * Back button, the title and counter, then a window of ten codename slots inside a scroll view,
 * with locked slots masked by question marks.
 */
using UnityEngine;

public class CodenameMenu : MonoBehaviour {

	public Settings settings;

	/// <summary>
	/// Set once in Start, so the counter stays the same while this screen is open.
	/// </summary>
	private int unlockedCodenames;
	
	public Texture2D background;
	
	public GUIStyle titleTextStyle;
	public GUIStyle btnStyle;
	public GUIStyle textStyle;
	public GUIStyle windowStyle;
	public GUIStyle codenameStyle;
	public GUIStyle descStyle;
	private bool loading = false;
	public GUIStyle loadingStyle;
	
	/// <summary>
	/// Update adds drag distance to this offset, and OnGUI passes it to the scroll view and keeps
	/// the value it returns.
	/// </summary>
	private Vector2 scrollPosition = new Vector2(0f,0f);
	private Touch touch;
	/// <summary>
	/// Holds the button state from the previous frame, so the first held frame only records
	/// lastMouseY and a new click does not jump by the distance since the last drag.
	/// </summary>
	private bool mouseHeld = false;
	private float lastMouseY;

	void Start(){
		// load must run before getUnlockedCodenamesTotal so the count reflects saved progress.
		settings = GetComponent<Settings>();
		settings.load();
		unlockedCodenames = settings.getUnlockedCodenamesTotal ();
	}

	void Update(){
		//touch inputs
		if (Input.touchCount > 0)
        {
            touch = Input.touches[0];
            if (touch.phase == TouchPhase.Moved)
            {
                // Only the first touch scrolls, and deltaPosition is its movement since the last
                // frame.
                scrollPosition.y += touch.deltaPosition.y; 
            }
        }
		//mouse input
		if (Input.GetMouseButton(0)) {
			// Adds the cursor's vertical drag since the last frame the button was held.
			if (mouseHeld)
				scrollPosition.y += Input.mousePosition.y - lastMouseY;
			lastMouseY = Input.mousePosition.y;
		}
		mouseHeld = Input.GetMouseButton(0);
	}
	

	void OnGUI(){
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
		
		// Font sizes scale with screen width, so at 800 pixels wide this gives floor(48) = 48.
		btnStyle.fontSize = (int)Mathf.Floor(Screen.width*0.06f);
		if(GUI.Button(new Rect(5, Screen.height*0.07f, Screen.width*0.22f,Screen.width*0.07f),"Back",btnStyle)){
			// Set before the level load so the loading label at the end of this same pass is
			// drawn.
			loading = true;
			Application.LoadLevel(1);
		}
		
		titleTextStyle.fontSize = (int)Mathf.Floor(Screen.width*0.07f);
		GUI.Label(new Rect(Screen.width/2 - 50,Screen.height * 0.07f ,100,50),"Codenames",titleTextStyle);
		textStyle.fontSize = (int)Mathf.Floor(Screen.width*0.026f);
		// The total of 10 matches the ten slots drawn in codenameWindow.
		GUI.Label(new Rect(Screen.width/2 - 50,Screen.height * 0.07f + titleTextStyle.fontSize,100,50),"Unlocked Codenames: " + unlockedCodenames + "/10",textStyle);

			// The view clips to a fixed 130 by 150 area at (110, 50) over 560 units of content and
			// shows no scrollbars, so scrolling comes only from the drags gathered in Update.
			scrollPosition = GUI.BeginScrollView(new Rect(110f,50f,130f,150f),scrollPosition,new Rect(110f,50f,130f,560f),GUIStyle.none,GUIStyle.none);
			// The window starts below the title, at 12% of screen height plus the title font size,
			// and fills the rest of the screen. codenameWindow draws its contents.
			GUI.Window (1, new Rect(0.0f, Screen.height * 0.12f + titleTextStyle.fontSize, Screen.width, Screen.height-(Screen.height * 0.12f + titleTextStyle.fontSize)), codenameWindow, string.Empty,windowStyle);
			GUI.EndScrollView(); 

		
		// Loading
		if (loading) {
			loadingStyle.fontSize = (int)Mathf.Floor (Screen.width * 0.03f);
			GUI.Label (new Rect (Screen.width / 2 - Screen.width * 0.1f, Screen.height / 2 - 25, Screen.width * 0.2f, 50), "loading...", loadingStyle);
		}
	}

	private void codenameWindow(int windowID)
	{
		codenameStyle.fontSize = (int)Mathf.Floor (Screen.width * 0.03f);
		descStyle.fontSize = (int)Mathf.Floor (Screen.width * 0.024f);

		// ROW ONE
		// FIRST CODENAME
		GUI.Label (new Rect(Screen.width * 0.125f - 50, Screen.height * 0.1f  ,100,25),settings.codenames[0].isEnabled()?settings.codenames[0].getName():"????????",codenameStyle);
		// Each description sits one name-font size below its name. Slots read indexes 0 to 9 of
		// settings.codenames, and a slot that is not enabled shows question marks instead of its
		// name and kill count.
		GUI.Label (new Rect(Screen.width * 0.125f - 50, Screen.height * 0.1f +  codenameStyle.fontSize ,100,25),settings.codenames[0].isEnabled()?""+settings.codenames[0].getMinKill()+" Kill":"???????",descStyle);
		// SECOND CODENAME
		GUI.Label (new Rect(Screen.width * 0.375f - 50, Screen.height * 0.1f  ,100,25),settings.codenames[1].isEnabled()?settings.codenames[1].getName():"????????",codenameStyle);
		// Columns are centred at 12.5%, 37.5%, 62.5% and 87.5% of screen width, with the minus 50
		// centring each 100-wide label. Only the first slot says Kill rather than Kills.
		GUI.Label (new Rect(Screen.width * 0.375f - 50, Screen.height * 0.1f +  codenameStyle.fontSize ,100,25),settings.codenames[1].isEnabled()?""+settings.codenames[1].getMinKill()+" Kills":"???????",descStyle);
		// THIRD CODENAME
		GUI.Label (new Rect(Screen.width * 0.625f - 50, Screen.height * 0.1f  ,100,25),settings.codenames[2].isEnabled()?settings.codenames[2].getName():"????????" ,codenameStyle);
		GUI.Label (new Rect(Screen.width * 0.625f - 50, Screen.height * 0.1f + codenameStyle.fontSize  ,100,25),settings.codenames[2].isEnabled()?""+settings.codenames[2].getMinKill()+" Kills":"???????",descStyle);
		// FOURTH CODENAME
		GUI.Label (new Rect(Screen.width * 0.875f - 50, Screen.height * 0.1f  ,100,25),settings.codenames[3].isEnabled()?settings.codenames[3].getName():"????????" ,codenameStyle);
		GUI.Label (new Rect(Screen.width * 0.875f - 50, Screen.height * 0.1f +  codenameStyle.fontSize  ,100,25),settings.codenames[3].isEnabled()?""+settings.codenames[3].getMinKill()+" Kills":"???????",descStyle);

		// ROW TWO
		// FIRST CODENAME
		GUI.Label (new Rect(Screen.width * 0.125f - 50, Screen.height * 0.35f  ,100,25),settings.codenames[4].isEnabled()?settings.codenames[4].getName():"????????",codenameStyle);
		// Row two sits at 35% of screen height, 25 points below row one.
		GUI.Label (new Rect(Screen.width * 0.125f - 50, Screen.height * 0.35f +  codenameStyle.fontSize ,100,25),settings.codenames[4].isEnabled()?""+settings.codenames[4].getMinKill()+" Kills":"???????",descStyle);
		// SECOND CODENAME
		GUI.Label (new Rect(Screen.width * 0.375f - 50, Screen.height * 0.35f  ,100,25),settings.codenames[5].isEnabled()?settings.codenames[5].getName():"????????",codenameStyle);
		GUI.Label (new Rect(Screen.width * 0.375f - 50, Screen.height * 0.35f +  codenameStyle.fontSize ,100,25),settings.codenames[5].isEnabled()?""+settings.codenames[5].getMinKill()+" Kills":"???????",descStyle);
		// THIRD CODENAME
		GUI.Label (new Rect(Screen.width * 0.625f - 50, Screen.height * 0.35f  ,100,25),settings.codenames[6].isEnabled()?settings.codenames[6].getName():"????????" ,codenameStyle);
		GUI.Label (new Rect(Screen.width * 0.625f - 50, Screen.height * 0.35f + codenameStyle.fontSize  ,100,25),settings.codenames[6].isEnabled()?""+settings.codenames[6].getMinKill()+" Kills":"???????",descStyle);
		// FOURTH CODENAME
		GUI.Label (new Rect(Screen.width * 0.875f - 50, Screen.height * 0.35f  ,100,25),settings.codenames[7].isEnabled()?settings.codenames[7].getName():"????????" ,codenameStyle);
		GUI.Label (new Rect(Screen.width * 0.875f - 50, Screen.height * 0.35f +  codenameStyle.fontSize  ,100,25),settings.codenames[7].isEnabled()?""+settings.codenames[7].getMinKill()+" Kills":"???????",descStyle);

		// ROW THREE
		// FIRST CODENAME
		GUI.Label (new Rect(Screen.width * 0.375f - 50, Screen.height * 0.6f  ,100,25),settings.codenames[8].isEnabled()?settings.codenames[8].getName():"????????",codenameStyle);
		// The last row, at 60%, holds two slots in the middle columns, for ten in all.
		GUI.Label (new Rect(Screen.width * 0.375f - 50, Screen.height * 0.6f +  codenameStyle.fontSize ,100,25),settings.codenames[8].isEnabled()?""+settings.codenames[8].getMinKill()+" Kills":"???????",descStyle);
		// SECOND CODENAME
		GUI.Label (new Rect(Screen.width * 0.625f - 50, Screen.height * 0.6f  ,100,25),settings.codenames[9].isEnabled()?settings.codenames[9].getName():"????????" ,codenameStyle);
		GUI.Label (new Rect(Screen.width * 0.625f - 50, Screen.height * 0.6f + codenameStyle.fontSize  ,100,25),settings.codenames[9].isEnabled()?""+settings.codenames[9].getMinKill()+" Kills":"???????",descStyle);
	}
	

}
