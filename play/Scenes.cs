// Builds the game's five scenes as the engine's scene files would: the objects that each script
// looks up or is handed, with the scripts' own default values, and a blank texture named after its
// field where art is missing. Scenes by build index: 0 splash, 1 main menu, 2 game, 3 codenames,
// 4 game over.
using UnityEngine;

public static class Scenes {

	// The player's and the enemies' box.
	static readonly Vector3 body = new Vector3( 0.4f, 2, 0.4f );

	public static void Build( int level ) {
		switch ( level ) {
		case 0:
			Add<SplashScreen>( "SplashScreen", "Untagged" ).logo = Blank( "logo" );
			break;
		case 1:
			Add<Settings>( "MainMenu", "Untagged" ).gameObject.AddComponent<MainMenu>().background = Blank( "background" );
			break;
		case 2:
			Game();
			break;
		case 3:
			Add<Settings>( "CodenameMenu", "Untagged" ).gameObject.AddComponent<CodenameMenu>().background = Blank( "background" );
			break;
		case 4:
			GameOver gameOver = Add<Settings>( "GameOver", "Untagged" ).gameObject.AddComponent<GameOver>();
			gameOver.soundGameover = Prefab( "soundGameover" );
			gameOver.soundBonus = Prefab( "soundBonus" );
			break;
		}
	}

	static void Game() {
		// A 30 x 30 floor, its top at y 0, walled on four sides.
		Box( "Floor", "Untagged", new Vector3( 0, -0.5f, 0 ), new Vector3( 30, 1, 30 ) );
		Box( "Wall", "Wall", new Vector3( 15.5f, 1.5f, 0 ), new Vector3( 1, 3, 32 ) );
		Box( "Wall", "Wall", new Vector3( -15.5f, 1.5f, 0 ), new Vector3( 1, 3, 32 ) );
		Box( "Wall", "Wall", new Vector3( 0, 1.5f, 15.5f ), new Vector3( 32, 3, 1 ) );
		Box( "Wall", "Wall", new Vector3( 0, 1.5f, -15.5f ), new Vector3( 32, 3, 1 ) );
		// Two spawn points by each wall, above the height that enemies land at, facing inwards.
		foreach ( Vector3 wall in new[] { new Vector3( -1, 0, 0 ), new Vector3( 0, 0, 1 ), new Vector3( 1, 0, 0 ), new Vector3( 0, 0, -1 ) } )
			foreach ( float side in new[] { -5f, 5f } ) {
				Transform point = new GameObject( "Spawnpoint" ) { tag = "Spawnpoint" }.transform;
				point.position = wall * 12 + new Vector3( wall.z * side, 1.5f, wall.x * side );
				point.rotation = Quaternion.LookRotation( wall * -1, Vector3.up );
			}

		GameObject playerObject = Box( "Player", "Player", new Vector3( 0, 1.2f, 0 ), body );
		playerObject.AddComponent<Rigidbody>();
		Clips( playerObject, "idle", "walk", "run", "die", "melee" );
		Player player = playerObject.AddComponent<Player>();
		player.transform.rotation = Quaternion.LookRotation( new Vector3( 1, 0, 0 ), Vector3.up );
		player.soundDie = Prefab( "soundDie" );
		player.joystick = Stick( "Joystick", "joystick", 0.15f );
		player.attackBtn = Stick( "AttackButton", "attackBtn", 0.85f );

		// Behind the player on x and above it, looking down towards +x.
		Camera camera = Add<Camera>( "Main Camera", "MainCamera" );
		camera.gameObject.AddComponent<CameraScript>();
		camera.transform.position = new Vector3( -8, 8.2f, 0 );
		camera.transform.rotation = Quaternion.LookRotation( new Vector3( 8, -7, 0 ), Vector3.up );

		Gamemaster gamemaster = Add<Gamemaster>( "Gamemaster", "Gamemaster" );
		gamemaster.player = playerObject;
		gamemaster.mainCamera = camera;
		gamemaster.scoreObject = Add<ScoreObject>( "ScoreObject", "ScoreObject" ).gameObject;
		gamemaster.fadeoutTexture = Blank( "fadeoutTexture" );
		gamemaster.enemyIndicators = new GameObject[3];
		for ( int i = 0; i < 3; i++ ) {
			GUITexture indicator = Add<GUITexture>( "EnemyIndicator", "Untagged" );
			indicator.texture = Blank( "enemyIndicator" );
			indicator.pixelInset = new Rect( -16, -16, 32, 32 );
			indicator.enabled = false;
			gamemaster.enemyIndicators[i] = indicator.gameObject;
		}
		gamemaster.enemyPrefab = EnemyPrefab();
	}

	static GameObject EnemyPrefab() {
		GameObject enemyObject = Box( "Enemy", "Enemy", Vector3.zero, body ).Prefab();
		enemyObject.AddComponent<Rigidbody>();
		Clips( enemyObject, "idle", "walk", "run", "aim", "die", "turnLeft", "turnRight", "turnBack" );
		Enemy enemy = enemyObject.AddComponent<Enemy>();
		enemy.soundDie = Prefab( "soundDie" );
		enemy.soundHuh = Prefab( "soundHuh" );
		enemy.soundEnemySpotted = Prefab( "soundEnemySpotted" );
		enemy.soundContact = Prefab( "soundContact" );
		enemy.soundMachinegun = Prefab( "soundMachinegun" );
		enemy.turnTime = 0.5f;
		enemy.turnBackTime = 1;
		enemy.dieTime = 1.5f;
		enemy.muzzleFrom = enemy.transform;

		GameObject muzzle = new GameObject( "muzzleEffect" ).Prefab();
		muzzle.AddComponent<WFX_LightFlicker>();
		muzzle.AddComponent<WFX_ParticleMeshBillboard>();
		muzzle.GetComponent<ParticleSystemRenderer>().mesh = new Mesh {
			name = "quad",
			vertices = new[] { new Vector3( -0.1f, -0.1f, 0 ), new Vector3( 0.1f, -0.1f, 0 ), new Vector3( -0.1f, 0.1f, 0 ), new Vector3( 0.1f, 0.1f, 0 ) }
		};
		enemy.muzzleEffect = muzzle;
		return enemyObject;
	}

	static T Add<T>( string name, string tag ) where T : Component {
		return new GameObject( name ) { tag = tag }.AddComponent<T>();
	}

	static GameObject Box( string name, string tag, Vector3 position, Vector3 size ) {
		BoxCollider box = Add<BoxCollider>( name, tag );
		box.transform.position = position;
		box.size = size;
		return box.gameObject;
	}

	// Every clip lasts a second.
	static void Clips( GameObject owner, params string[] names ) {
		Animation animation = owner.AddComponent<Animation>();
		foreach ( string name in names )
			animation.AddClip( name, 1 );
	}

	// An on-screen stick of 80 x 80 pixels, its centre at x (a fraction of the screen width) and 20% up.
	static Joystick Stick( string name, string texture, float x ) {
		Joystick stick = Add<Joystick>( name, "Joystick" );
		GUITexture gui = stick.GetComponent<GUITexture>();
		gui.texture = Blank( texture );
		gui.pixelInset = new Rect( -40, -40, 80, 80 );
		stick.transform.position = new Vector3( x, 0.2f, 0 );
		return stick;
	}

	static Texture2D Blank( string name ) {
		return new Texture2D { name = name };
	}

	// A plain object kept out of the scene; there is no audio, so a sound is only the object made.
	static GameObject Prefab( string name ) {
		return new GameObject( name ).Prefab();
	}
}
