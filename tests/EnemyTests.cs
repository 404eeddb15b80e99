/*
 * Drives the enemy through game scenes and checks its state, its position, the sound and effect
 * objects it spawns, and the player's death. Most tests call Play.QuietGame, which disables the
 * Gamemaster so that no waves spawn. They then place one enemy from the game's prefab with
 * Play.EnemyAt. The other tests start level 2 with its waves running. Each step advances a fixed
 * number of frames, so the frame counts are the timing under test. Spawned sounds and effects are
 * counted by their "(Clone)" names.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests {

	[Fact]
	public void EnemyLandsThenWalksIn() {
		Play.Start( 2 );
		Play.Frames( 10 );
		Enemy enemy = Play.All<Enemy>()[0];
		// Ten frames in, the first wave's enemy is still landing and is held well above its
		// standing height.
		Assert.Equal( Enemy.state.land, enemy._state );
		Assert.True( enemy.transform.position.y > 1.4f );
		Play.Frames( 80 );
		Assert.NotEqual( Enemy.state.land, enemy._state );
		// Once landed, it rests between 1.19 and 1.2, the same height EnemyAt places enemies at.
		Assert.InRange( enemy.transform.position.y, 1.19f, 1.2f );
		Assert.True( enemy.transform.position.x > -12 );
	}

	[Fact]
	public void EnemySeesThePlayerOnlyInRangeInViewAndInTheOpen() {
		Play.QuietGame();
		Enemy enemy = Play.EnemyAt( 3, 0, -1 );
		Play.Frames( 1 );
		Assert.True( enemy.canSeePlayer() );
		// Turned to face +x, away from the player toward -x, the enemy must lose sight of it.
		enemy.transform.rotation = Quaternion.LookRotation( new Vector3( 1, 0, 0 ), Vector3.up );
		Assert.False( enemy.canSeePlayer() );
		// At x = 6 it faces the player again but is too far away.
		enemy.transform.position = new Vector3( 6, 1.2f, 0 );
		enemy.transform.rotation = Quaternion.LookRotation( new Vector3( -1, 0, 0 ), Vector3.up );
		Assert.False( enemy.canSeePlayer() );
		enemy.transform.position = new Vector3( 3, 1.2f, 0 );
		// This box, at the default size of 1 and centred at x 1.5, stands between the enemy at x 3
		// and the player, so it blocks the view.
		BoxCollider wall = new GameObject( "Wall" ) { tag = "Wall" }.AddComponent<BoxCollider>();
		wall.transform.position = new Vector3( 1.5f, 1.5f, 0 );
		Assert.False( enemy.canSeePlayer() );
	}

	[Fact]
	public void EnemyCallsOutThenShootsOnceAndThePlayerDies() {
		Play.QuietGame();
		Enemy enemy = Play.EnemyAt( 3, 0, -1 );
		Play.Frames( 5 );
		// Within five frames the enemy has spotted the player and played exactly one of the three
		// call-out sounds, but it has not fired yet.
		Assert.Equal( Enemy.state.attack, enemy._state );
		Assert.Equal( 1, Play.Count( "soundHuh(Clone)" ) + Play.Count( "soundContact(Clone)" ) + Play.Count( "soundEnemySpotted(Clone)" ) );
		Assert.Equal( 0, Play.Count( "soundMachinegun(Clone)" ) );
		Play.Frames( 50 );
		// Fifty frames later it has fired once: one gun sound and one muzzle effect, and the
		// player is dead.
		Assert.Equal( 1, Play.Count( "soundMachinegun(Clone)" ) );
		Assert.Equal( 1, Play.Count( "muzzleEffect(Clone)" ) );
		Assert.True( Play.One<Player>().died );
	}

	[Fact]
	public void WallContactSendsAPatrollingEnemyToIdle() {
		Play.QuietGame();
		Enemy enemy = Play.EnemyAt( 14.5f, 8, 1 );
		// A long walk-in, so that only the wall can end the patrol.
		enemy.patrolTime = 5000;
		// Two frames let the enemy settle first. The test then switches collision handling on and
		// puts the enemy on patrol directly.
		Play.Frames( 2 );
		enemy.collisionActivated = true;
		enemy._state = Enemy.state.patrol;
		Play.Frames( 30 );
		Assert.Equal( Enemy.state.patrol, enemy._state );
		// Between frames 30 and 40 the enemy reaches the wall, the physics step pushes it back to
		// about x 14.8, and the contact sets it to idle.
		Play.Frames( 10 );
		Assert.Equal( Enemy.state.idle, enemy._state );
		Assert.InRange( enemy.transform.position.x, 14.79f, 14.81f );
	}

	[Fact]
	public void DeathCountsOneKillAndRemovesTheEnemyAfterDieTime() {
		Play.Start( 2 );
		Play.Frames( 80 );
		Gamemaster gamemaster = Play.One<Gamemaster>();
		Enemy enemy = Play.All<Enemy>()[0];
		// Setting dieNow stands in for a shot or a melee hit.
		enemy.dieNow = true;
		Play.Frames( 3 );
		Assert.Equal( 1, gamemaster.playerKillCount );
		Assert.False( enemy.GetComponent<BoxCollider>().enabled );
		Assert.True( enemy.animation.IsPlaying( "die" ) );
		Assert.Equal( 1, Play.Count( "soundDie(Clone)" ) );
		// The dead enemy survives 80 more frames and still counts in enemiesOnMap. Assert.True and
		// Assert.False on it use the engine Object's bool conversion, which turns false once the
		// object is destroyed.
		Play.Frames( 80 );
		Assert.True( enemy );
		Assert.Equal( 5, gamemaster.enemiesOnMap );
		Play.Frames( 20 );
		Assert.False( enemy );
		Assert.Equal( 4, gamemaster.enemiesOnMap );
		Assert.Equal( 1, gamemaster.playerKillCount );
	}

	[Fact]
	public void MuzzleLightFlickersAndItsMeshFacesTheCamera() {
		Play.Start( 2 );
		Play.Frames( 1 );
		// The muzzle effect is taken from the enemy prefab and instantiated directly, facing +z.
		GameObject prefab = Play.One<Gamemaster>().enemyPrefab.GetComponent<Enemy>().muzzleEffect;
		Mesh shared = prefab.GetComponent<ParticleSystemRenderer>().mesh;
		Vector3[] before = shared.vertices;
		GameObject muzzle = (GameObject)Object.Instantiate( prefab, new Vector3( 5, 1.2f, 0 ), Quaternion.LookRotation( new Vector3( 0, 0, 1 ), Vector3.up ) );
		Light light = muzzle.GetComponent<Light>();
		List<bool> lit = new List<bool>();
		for ( int i = 0; i < 12; i++ ) {
			Play.Frames( 1 );
			lit.Add( light.enabled );
		}
		// Switched in Start, then every 0.05 s: three frames.
		Assert.Equal( new[] { false, false, true, true, true, false, false, false, true, true, true, false }, lit );

		Mesh mesh = muzzle.GetComponent<ParticleSystemRenderer>().mesh;
		// The instance owns a separate mesh, and the prefab's shared vertices stay unchanged.
		Assert.NotSame( shared, mesh );
		Assert.Equal( before, shared.vertices );
		Quaternion camera = Play.One<Camera>().transform.rotation;
		// Each instance vertex, rotated by the muzzle's rotation, must match the original vertex
		// rotated by the camera's rotation, so the mesh faces the camera.
		for ( int i = 0; i < before.Length; i++ )
			Assert.True( Vector3.Distance( camera * before[i], muzzle.transform.rotation * mesh.vertices[i] ) < 1e-4f );
	}
}
