/*
 * Draws the title screen on every GUI pass: a full-screen background, the title, the best score
 * and best codename read from a Settings component, and two buttons that load scene 2 or scene 3.
 * Start must call load on Settings before OnGUI reads those values. Font sizes are recomputed from
 * screen width on each pass, so text scales with resolution.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public Settings settings;

	//Texture
	public Texture2D background;
	
	//GUIStyle
	public GUIStyle btnStyle;
	public GUIStyle titleTextStyle;
	public GUIStyle textStyle;
	public GUIStyle copyStyle;
	
	private bool loading;
	public GUIStyle loadingStyle;

	// Use this for initialization
	void Start () {
		// Settings is fetched from this same GameObject, replacing whatever was assigned to the
		// public field in the inspector.
		settings = GetComponent<Settings>();
		settings.load();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
	
		//Background
		GUI.DrawTexture( new Rect(0,0,Screen.width, Screen.height), background );
	
		//Title "Stealth Kill"
		titleTextStyle.fontSize = (int)Mathf.Floor( Screen.width*0.07f );
		GUI.Label( 
			new Rect( Screen.width/2-50, Screen.height*0.07f, 100, 50 ),
			"Stealth Kill",
			titleTextStyle
		);
		
		//Info
		textStyle.fontSize = (int)Mathf.Floor( Screen.width*0.026f );
		GUI.Label(
			new Rect( Screen.width/2-50-(Screen.width*0.35f), Screen.height*0.07f+titleTextStyle.fontSize, 100, 50 ),
			"Highest Score: "+settings.getBestScore()+" kills",
			textStyle
		);
		GUI.Label(
			new Rect( Screen.width/2+(Screen.width*0.1f), Screen.height*0.07f+titleTextStyle.fontSize, 100, 50 ),
			"Codename: "+settings.getBestCodename(),
			textStyle
		);
		
		//Start game button
		btnStyle.fontSize = (int)Mathf.Floor( Screen.width*0.06f );
		// The left button's x works out to 10 and its width to half the screen minus 20. Example:
		// at width 800 it spans 10 to 390, and the right button starts at 410, leaving a 20 px gap
		// around the centre.
		if( GUI.Button(
			new Rect( Screen.width/2-(Screen.width/2-20)-10, (Screen.height/2)-(Screen.height*0.25f/2), Screen.width/2-20, (Screen.height*0.25f) ),
			"Start",
			btnStyle
		) ) {
			// The flag is set before LoadLevel, and the loading label is checked further down in
			// this same pass, so the label appears as soon as a button is pressed.
			loading = true;
			Application.LoadLevel( 2 );
		}
		if( GUI.Button(
			new Rect( Screen.width/2+10, (Screen.height/2)-(Screen.height*0.25f/2), Screen.width/2-20, (Screen.height*0.25f) ),
			"Codenames",
			btnStyle
		) ) {
			loading = true;
			Application.LoadLevel( 3 );
		}
		
		//Copy Rights.
		copyStyle.fontSize = (int)Mathf.Floor( Screen.width*0.025f );
		GUI.Label( 
			new Rect( Screen.width/2-50, Screen.height-(Screen.height*0.35f), 100, 50 ),
			"Blue Harbor Studio - 2014",
			copyStyle
		);
		
		
		if( loading ) {
			loadingStyle.fontSize = (int)Mathf.Floor( Screen.width*0.03f );
			GUI.Label( 
				new Rect( Screen.width/2-(Screen.width*0.1f), Screen.height/2-25, Screen.width*0.2f, 50 ),
				"loading...",
				loadingStyle
			);
		}
	}
}
