/*
 * Shows a square logo centred on screen, fading it in over time, then loads scene 1 once logoTime
 * seconds have run down.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {
	
	// Logo
	public Texture2D logo;
	public float fadeAlpha;
	
	// Time
	public float logoTime = 3;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if ( logoTime < 0 ) {
			Application.LoadLevel(1);
		} else {
			logoTime -= 1*Time.deltaTime;
			// Starting from 0, alpha rises 100 per second, reaching 250 after 2.5 s before being
			// pinned at 255.
			if ( fadeAlpha < 250 ) {
				fadeAlpha = Mathf.Min( fadeAlpha + 100*Time.deltaTime, 255 );
			} else 
				fadeAlpha = 255;
		}
	}
	
	void OnGUI(){
		GUI.color = new Color32( 255, 255, 255, (byte)fadeAlpha );
		GUI.DrawTexture( new Rect( Screen.width/2-(Screen.width*0.15f),Screen.height/2-(Screen.width*0.15f),Screen.width*0.3f,Screen.width*0.3f ), logo );
	}
}
