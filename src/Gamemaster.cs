/*
 * Runs the waves of a round as a per-frame state machine. initialize sets how many enemies to
 * spawn, and spawnEnemies places one per frame at the spawnpoints in turn. idle waits for
 * enemiesOnMap to reach zero before raising the wave and starting over. While three or fewer
 * remain, indicators follow a snapshot of the enemies. After the player's died flag is set, a fade
 * rises; past 250 the kill count goes to the score object and scene 4 loads.
 */
using UnityEngine;

public class Gamemaster : MonoBehaviour {

    public int wave = 1;
    public int enemySpawnRate = 5;

    public GameObject scoreObject;

    public Camera mainCamera;
    public GameObject player;

    public int playerKillCount;

    public Texture2D fadeoutTexture;
    public float fadeAlpha;
    public GUIStyle textStyle;

    /// <summary>
    /// Each wave cycles initialize, spawnEnemies, idle, then back to initialize; endGame is entered
    /// only from checkPlayerStatus.
    /// </summary>
    enum state { initialize, spawnEnemies, idle, endGame };
    state _state = state.initialize;

    public GameObject enemyPrefab;
    public GameObject[] spawnpoints;

    public int enemiesToSpawn = 5;
    /// <summary>
    /// Index of the next spawnpoint; it wraps to 0 past the last one, so enemies are spread
    /// round-robin.
    /// </summary>
    private int pointer;

    public int enemiesOnMap;

    /// <summary>
    /// enemyIndicators[i] follows lastEnemies[i], so there must be at least as many indicators as
    /// enemies in the snapshot.
    /// </summary>
    public GameObject[] lastEnemies;
    public GameObject[] enemyIndicators;
    public bool lastEnemiesLoaded;

	void Start () {
        spawnpoints = GameObject.FindGameObjectsWithTag("Spawnpoint");
	}

	void Update () {

        // Runs before the switch so the fade keeps advancing whatever state the wave is in.
        checkPlayerStatus();

        switch (_state) {

            case state.initialize:
                initialize();
                break;

            case state.spawnEnemies:
                spawnEnemies();
                break;

            case state.idle:
                idle();
                break;

            case state.endGame:
                endGame();
                break;

            default:
                break;
        }
	}

    private void initialize() {
        enemiesOnMap = 0;
        // Wave 3 with a rate of 5 gives 15 enemies.
        enemiesToSpawn = wave * enemySpawnRate;

        // Cleared so the next wave takes a new snapshot for its indicators.
        lastEnemiesLoaded = false;

        _state = state.spawnEnemies;
    }

    private void spawnEnemies() {

        //Reset Pointer
        if (pointer >= spawnpoints.Length)
        {
            // With 4 spawnpoints, the fifth enemy goes back to spawnpoint 0.
            pointer = 0;
        }

        //Spawn enemies
        if (enemiesOnMap < enemiesToSpawn)
        {
            // At most one enemy per frame; the state switches to idle on the first frame after the
            // count is reached.
            Instantiate(enemyPrefab, spawnpoints[pointer].transform.position, spawnpoints[pointer].transform.rotation);
            enemiesOnMap++;
            pointer++;
        }
        else {
            //No more enemies to spawn
            _state = state.idle;
        }
    }

    private void idle() {

        //chek enemies left => indicator
        checkEnemiesOnMap();

        //no enemies left => restart
        if (enemiesOnMap <= 0) {
            wave++;
            _state = state.initialize;
        }
    }

    private void endGame() {
        // The state stays endGame, so these lines repeat each frame until the load happens;
        // GameOver reads the score from this object.
        scoreObject.GetComponent<ScoreObject>().score = playerKillCount;
        DontDestroyOnLoad(scoreObject);
        Application.LoadLevel(4);
    }



    private void checkPlayerStatus() {
        if (player.GetComponent<Player>().died) {
            if (fadeAlpha < 250)
            {
                // At 65 per second from 0, the fade passes 250 after about 3.85 seconds.
                fadeAlpha += 65 * Time.deltaTime;
            }
            else
            {
                _state = state.endGame;
            }
        }
    }

    private void checkEnemiesOnMap() {

        // Indicators are handled only once three or fewer enemies remain.
        if (enemiesOnMap <= 3)
        {

            if (!lastEnemiesLoaded)
            {
                // Taken once per wave, on the first frame at three or fewer; indicators are
                // updated from the next frame on.
                lastEnemies = GameObject.FindGameObjectsWithTag("Enemy");
                lastEnemiesLoaded = true;
            }
            else {
                for (int i = 0; i < lastEnemies.Length; i++)
                {

                    // Destroyed enemies test false here, so their indicator is switched off below.
                    if (lastEnemies[i])
                    {

                        //Display Indicator
                        if (enemyIndicators[i].GetComponent<GUITexture>().enabled == false)
                        {
                            enemyIndicators[i].GetComponent<GUITexture>().enabled = true;
                        }

                        // In camera space, depth is raised to at least 1 so enemies behind the
                        // camera still project in front. The point is lifted one unit and turned
                        // into viewport coordinates, then clamped to 0.05–0.95 to stay on screen.
                        Vector3 relativePos = mainCamera.transform.InverseTransformPoint(lastEnemies[i].transform.position);
                        relativePos.z = Mathf.Max(relativePos.z, 1);
                        enemyIndicators[i].transform.position = mainCamera.WorldToViewportPoint(mainCamera.transform.TransformPoint(relativePos + Vector3.up));

                        //Keep Indicator within Screen while possible
                        enemyIndicators[i].transform.position = new Vector3(Mathf.Clamp(enemyIndicators[i].transform.position.x, 0.05f, 0.95f), Mathf.Clamp(enemyIndicators[i].transform.position.y, 0.05f, 0.95f), enemyIndicators[i].transform.position.z);
                    }
                    else if (enemyIndicators[i].GetComponent<GUITexture>().enabled)
                    {
                        //Indicator Off
                        enemyIndicators[i].GetComponent<GUITexture>().enabled = false;
                    }
                }
            }
        }

    }

    void OnGUI() {

        //Fade
        if (player.GetComponent<Player>().died)
        {
            // GUI.color stays set afterwards, so the kill label below is drawn with the same
            // alpha.
            GUI.color = new Color32(255, 255, 255, (byte)fadeAlpha);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeoutTexture);
        }

        // Font is 2.6% of the screen width, floored; for example 26 at 1000 pixels.
        textStyle.fontSize = (int)Mathf.Floor(Screen.width * 0.026f);
        GUI.Label(new Rect(10, 10, 100, 25), "Kills: " + playerKillCount, textStyle);
    }
}
