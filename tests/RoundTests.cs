/*
 * Runs level 2 with its Gamemaster active and checks the waves, the kill counter on screen, the
 * enemy indicators and the hand-over to game over. Enemies are killed by setting dieNow, and most
 * tests first run 80 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests {

	[Fact]
	public void FirstWaveIsFiveEnemiesAtTheSpawnPointsInTurn() {
		Play.Start( 2 );
		Play.Frames( 10 );
		Enemy[] enemies = Play.All<Enemy>().ToArray();
		GameObject[] points = GameObject.FindGameObjectsWithTag( "Spawnpoint" );
		Assert.Equal( 5, enemies.Length );
		for ( int i = 0; i < enemies.Length; i++ ) {
			// Enemies are matched to spawn points in order, on x and z only, because they land
			// from above.
			Assert.Equal( points[i].transform.position.x, enemies[i].transform.position.x );
			Assert.Equal( points[i].transform.position.z, enemies[i].transform.position.z );
			Assert.Same( enemies[i].transform, enemies[i].muzzleFrom );
		}
		Assert.Contains( "Kills: 0", Engine.screen );
	}

	[Fact]
	public void NextWaveStartsOnceAllEnemiesAreGone() {
		Play.Start( 2 );
		Play.Frames( 80 );
		foreach ( Enemy enemy in Play.All<Enemy>() )
			enemy.dieNow = true;
		// 105 frames after all five die, the kills are counted and wave 2 has begun. Twelve frames
		// later it has spawned ten enemies.
		Play.Frames( 105 );
		Assert.Contains( "Kills: 5", Engine.screen );
		Assert.Equal( 2, Play.One<Gamemaster>().wave );
		Play.Frames( 12 );
		Assert.Equal( 10, Play.All<Enemy>().Count );
	}

	[Fact]
	public void IndicatorsShowTheLastThreeEnemiesAndGoOffForADestroyedOne() {
		Play.Start( 2 );
		Play.Frames( 80 );
		Enemy[] enemies = Play.All<Enemy>().ToArray();
		GUITexture[] indicators = Play.One<Gamemaster>().enemyIndicators.Select( o => o.GetComponent<GUITexture>() ).ToArray();
		// With all five enemies alive, no indicator shows.
		Assert.All( indicators, indicator => Assert.False( indicator.enabled ) );
		enemies[0].dieNow = true;
		enemies[1].dieNow = true;
		// With three enemies left, every indicator shows and stays between 0.05 and 0.95 on both
		// axes.
		Play.Frames( 105 );
		Assert.All( indicators, indicator => Assert.True( indicator.enabled ) );
		Assert.All( indicators, indicator => Assert.InRange( indicator.transform.position.x, 0.05f, 0.95f ) );
		Assert.All( indicators, indicator => Assert.InRange( indicator.transform.position.y, 0.05f, 0.95f ) );

		// Destroying an enemy outright, not through dieNow, turns the first indicator off at once
		// while the second stays on.
		Object.Destroy( enemies[2].gameObject );
		Play.Frames( 1 );
		Assert.False( indicators[0].enabled );
		Assert.True( indicators[1].enabled );
	}

	[Fact]
	public void PlayersDeathFadesOutAndCarriesTheKillsToGameOver() {
		Play.Start( 2 );
		Play.Frames( 80 );
		Play.All<Enemy>()[0].dieNow = true;
		Play.Frames( 2 );
		Play.One<Player>().dieNow = true;
		// 120 frames after the player's death, level 2 is still loaded and drawing a fadeout
		// texture. By 240 frames the game-over scene shows the one kill.
		Play.Frames( 120 );
		Assert.Equal( 2, Engine.level );
		Assert.Contains( Engine.screen, line => line.StartsWith( "<fadeoutTexture " ) );
		Play.Frames( 120 );
		Assert.Equal( 4, Engine.level );
		Play.Frames( 1 );
		Assert.Contains( "Score: 1 Kill", Engine.screen );
	}
}
