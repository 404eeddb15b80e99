/*
 * Shows the end-of-round screen. Start loads settings, reads the score from the object tagged
 * ScoreObject, and hands it to settings.saveScore, whose returned string becomes the codename. It
 * then reads the best score and plays a sound chosen by that codename. OnGUI redraws every frame
 * with sizes scaled from the screen. Both buttons destroy the carried score object before loading
 * another scene by build index.
 */
using UnityEngine;
using System;

public class GameOver : MonoBehaviour
{

    private const string adID = "YOUR_AD_UNIT_ID";

    private int score;
    private int bestScore;
    public Settings settings;
    public GUIStyle gameOverStyle;
    public GUIStyle textStyle;
    public GUIStyle btnStyle;
    private bool loading = false;
    public GUIStyle loadingStyle;
	public GameObject soundGameover;
	public GameObject soundBonus;

    /// <summary>
    /// Shows "NONE" only until Start replaces it with the string saveScore returns.
    /// </summary>
    private string codename = "NONE";

    void Start()
    {
        settings = GetComponent<Settings>();
        settings.load();

        // FindGameObjectWithTag returns null when no object has the tag, so reaching this scene
        // without a score object throws here.
        score = GameObject.FindGameObjectWithTag("ScoreObject").GetComponent<ScoreObject>().score;
        codename = settings.saveScore(score);

        bestScore = settings.getBestScore();

		//Play Sound-Effect!
		if( codename.Equals("Snake") ) {
			// Only the exact codename "Snake" plays the bonus sound; any other value plays the
			// game-over sound.
			Instantiate(soundBonus, transform.position, Quaternion.identity);
		} else {
			Instantiate(soundGameover, transform.position, Quaternion.identity);
		}
	}

    void Update()
    {

    }

    void OnGUI()
    {

        //#####################
        //Headline
        //#####################
        gameOverStyle.fontSize = (int)Mathf.Floor(Screen.width * 0.12f);
        // Rows below are offset by the headline font size, which is 12% of the width floored. On
        // an 800-pixel-wide screen it is 96, so the buttons sit at 0.07 × height + 96.
        GUI.Label(new Rect(Screen.width / 2 - 50, Screen.height * 0.15f, 100, 50), "Game Over", gameOverStyle);

        GUI.Label(new Rect(Screen.width / 2 - 250, Screen.height * 0.0501f + gameOverStyle.fontSize, 500, 50), "--------------------------------------------------------------------", btnStyle);

        //#####################
        //Navigation
        //#####################
        btnStyle.fontSize = (int)Mathf.Floor(Screen.width * 0.03f);

        if (GUI.Button(new Rect(Screen.width / 2 - Screen.width * 0.35f, Screen.height * 0.07f + gameOverStyle.fontSize, 100, 50), "Retry?", btnStyle))
        {
            // Turns on the "loading..." label drawn at the end of OnGUI.
            loading = true;
            // The score object outlives scene loads, so it is removed before leaving; otherwise it
            // would remain in the next scene.
            Destroy(GameObject.FindGameObjectWithTag("ScoreObject"));

            Application.LoadLevel(2);
        }

        if (GUI.Button(new Rect(Screen.width / 2 + Screen.width * 0.16f, Screen.height * 0.07f + gameOverStyle.fontSize, 100, 50), "Main Menu", btnStyle))

        {
            loading = true;
            Destroy(GameObject.FindGameObjectWithTag("ScoreObject"));

            Application.LoadLevel(1);
        }

        GUI.Label(new Rect(Screen.width / 2 - 250, Screen.height * 0.09f + gameOverStyle.fontSize, 500, 50), "--------------------------------------------------------------------", btnStyle);

        //#####################
        //Stats
        //#####################
        textStyle.fontSize = (int)Mathf.Floor(Screen.width * 0.03f);
        string kills = "Kills";

        // Singular only for exactly one; zero and larger scores read "Kills".
        if (score.Equals(1)) {
            kills = "Kill";
        }

        GUI.Label(new Rect(Screen.width / 2 - 50 - Screen.width * 0.35f, Screen.height * 0.2f + gameOverStyle.fontSize, 100, 50), "Score: " + score + " " + kills + "", textStyle);
        GUI.Label(new Rect(Screen.width / 2 - 50 - Screen.width * 0.35f, Screen.height * 0.25f + gameOverStyle.fontSize, 100, 50), "Codename: " + codename + "", textStyle);

        GUI.Label(new Rect(Screen.width / 2, Screen.height * 0.2f + gameOverStyle.fontSize, 100, 50), "Highest Score: " + bestScore + " Kills", textStyle);

        //#####################
        //Loading-Screen
        //#####################
        if (loading)
        {
            // Centred box, 20% of the width wide, starting 10% of the width left of the middle.
            loadingStyle.fontSize = (int)Mathf.Floor(Screen.width * 0.03f);
            GUI.Label(new Rect(Screen.width / 2 - Screen.width * 0.1f, Screen.height / 2 - 25, Screen.width * 0.2f, 50), "loading...", loadingStyle);
        }
    }
}
