using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Starts a scene as play/ does, with a prefs file of its own and no input held, and runs frames.
/// </summary>
static class Play {
	public static string prefs;

	public static void Start( int level, string savedPrefs = "" ) {
		if ( prefs != null )
			File.Delete( prefs );
		prefs = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".txt" );
		File.WriteAllText( prefs, savedPrefs );
		Environment.SetEnvironmentVariable( "PLAYERPREFS", prefs );
		Input.SetAxes( 0, 0 );
		Input.SetMouse( false, Vector3.zero );
		foreach ( GameObject o in Engine.objects.ToArray() )
			UnityEngine.Object.Destroy( o );
		Engine.build = Scenes.Build;
		Engine.Load( level );
	}

	public static void Frames( int count ) {
		for ( int i = 0; i < count; i++ )
			Engine.Frame();
	}

	public static void Click( string text ) {
		Engine.click = text;
		Engine.Frame();
	}

	public static List<T> All<T>() where T : Component {
		return Engine.objects.SelectMany( o => o.GetComponents<T>() ).ToList();
	}

	public static T One<T>() where T : Component {
		return All<T>().First();
	}

	public static int Count( string name ) {
		return Engine.objects.Count( o => o.name == name );
	}

	// The game scene without its waves, one frame in.
	public static void QuietGame() {
		Start( 2 );
		One<Gamemaster>().enabled = false;
		Frames( 1 );
	}

	// An enemy made from the game's prefab, standing on the floor, facing along x.
	public static Enemy EnemyAt( float x, float z, float facingX ) {
		GameObject prefab = One<Gamemaster>().enemyPrefab;
		GameObject enemy = (GameObject)UnityEngine.Object.Instantiate( prefab, new Vector3( x, 1.2f, z ), Quaternion.LookRotation( new Vector3( facingX, 0, 0 ), Vector3.up ) );
		return enemy.GetComponent<Enemy>();
	}
}
