/*
 * Checks the menu scenes through Engine.screen, the text lines drawn in the last frame, and
 * Engine.level, the scene that is loaded. The second argument of Play.Start seeds the prefs file,
 * so saved progress enters as score= and str= lines. Play.Click names a button and runs one frame.
 * GameOverWith builds the object a round hands over, so level 4 can be tested without playing a
 * round.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {

	// Carries a ScoreObject into the game-over scene, the way Gamemaster does.
	static void GameOverWith( int score ) {
		GameObject carried = new GameObject( "ScoreObject" ) { tag = "ScoreObject" };
		carried.AddComponent<ScoreObject>().score = score;
		// Kept alive through Engine.Load(4). The single frame after the load lets the game-over
		// scene start with it present.
		Object.DontDestroyOnLoad( carried );
		Engine.Load( 4 );
		Play.Frames( 1 );
	}

	[Fact]
	public void SplashFadesTheLogoInThenShowsTheMenu() {
		Play.Start( 0 );
		Play.Frames( 30 );
		// After 30 frames the logo is drawn at 19%. It is full by frame 160, but the menu only
		// loads 30 frames later.
		Assert.Equal( "<logo 19%>", Engine.screen[0] );
		Play.Frames( 130 );
		Assert.Equal( "<logo>", Engine.screen[0] );
		Assert.Equal( 0, Engine.level );
		Play.Frames( 30 );
		Assert.Equal( 1, Engine.level );
	}

	[Fact]
	public void MainMenuShowsSavedProgressAndOpensCodenamesAndGame() {
		// A saved best score of 12 and a str with two 1s among ten places.
		Play.Start( 1, "score=12\nstr=1100000000\n" );
		Play.Frames( 1 );
		Assert.Contains( "Highest Score: 12 kills", Engine.screen );
		Assert.Contains( "Codename: Operative", Engine.screen );
		Play.Click( "Codenames" );
		Assert.Equal( 3, Engine.level );
		// Restarted so that the Start button is tried from a fresh menu.
		Play.Start( 1 );
		Play.Click( "Start" );
		Assert.Equal( 2, Engine.level );
	}

	[Fact]
	public void CodenamesListsUnlockedNamesScrollsAndGoesBack() {
		Play.Start( 3, "score=12\nstr=1100000000\n" );
		Play.Frames( 1 );
		Assert.Contains( "Unlocked Codenames: 2/10", Engine.screen );
		// The screen entries after the first five list each codename with its kill threshold.
		// Locked names are masked.
		Assert.Equal( new[] { "Rookie", "1 Kill", "Operative", "10 Kills", "????????", "???????" }, Engine.screen.Skip( 5 ).Take( 6 ) );

		Input.SetTouch( 0, 400, 100 );
		Play.Frames( 1 );
		Input.SetTouch( 0, 400, 160 );
		Play.Frames( 1 );
		Input.Lift( 0 );
		Play.Frames( 1 );
		// A touch dragged 60 pixels down the screen leaves the list scrolled by 60.
		Assert.Contains( "scroll 0 60", Engine.screen );
		// The mouse scrolls by its drag alone: held still it leaves the view where it is.
		Input.SetMouse( true, new Vector3( 400, 100, 0 ) );
		Play.Frames( 1 );
		Input.SetMouse( true, new Vector3( 400, 130, 0 ) );
		Play.Frames( 2 );
		Input.SetMouse( false, Vector3.zero );
		Play.Frames( 1 );
		// The held mouse moved 30 more and then kept still for a second frame adds only 30, so the
		// total reaches 90.
		Assert.Contains( "scroll 0 90", Engine.screen );

		Play.Click( "Back" );
		Assert.Equal( 1, Engine.level );
	}

	[Fact]
	public void GameOverSavesTheScoreAndItsCodenameForTheMenus() {
		Play.Start( 1 );
		GameOverWith( 75 );
		// A first score of 75 becomes the best score, reaches the Snake tier and plays the bonus
		// sound.
		Assert.Contains( "Score: 75 Kills", Engine.screen );
		Assert.Contains( "Codename: Snake", Engine.screen );
		Assert.Contains( "Highest Score: 75 Kills", Engine.screen );
		Assert.Equal( 1, Play.Count( "soundBonus(Clone)" ) );
		Play.Click( "Main Menu" );
		Play.Frames( 1 );
		Assert.Contains( "Highest Score: 75 kills", Engine.screen );
		Assert.Contains( "Codename: Snake", Engine.screen );

		GameOverWith( 1 );
		// A lower score of 1 gives Rookie, keeps 75 as the best and plays the game-over sound
		// instead.
		Assert.Contains( "Score: 1 Kill", Engine.screen );
		Assert.Contains( "Codename: Rookie", Engine.screen );
		Assert.Contains( "Highest Score: 75 Kills", Engine.screen );
		Assert.Equal( 1, Play.Count( "soundGameover(Clone)" ) );
		Play.Click( "Retry?" );
		Assert.Equal( 2, Engine.level );
		// The saved str now has the places of both tiers reached set. The file is read after
		// Retry? has loaded level 2.
		Assert.Contains( "str=1000001000", File.ReadAllLines( Play.prefs ) );
	}

	[Fact]
	public void SaveScoreUnlocksTheHighestTierReachedAndLoadReadsItBack() {
		Play.Start( 1 );
		Play.Frames( 1 );
		Settings settings = Play.One<Settings>();
		// saveScore returns the codename of the highest tier the score reaches, or NONE below the
		// first tier. A lower score afterwards leaves the best codename at Shadow.
		Assert.Equal( "NONE", settings.saveScore( 0 ) );
		Assert.Equal( "NONE", settings.getBestCodename() );
		Assert.Equal( "Shadow", settings.saveScore( 55 ) );
		Assert.Equal( 1, settings.getUnlockedCodenamesTotal() );
		Assert.Equal( "Rookie", settings.saveScore( 1 ) );
		Assert.Equal( "Shadow", settings.getBestCodename() );

		// Reloading the menu gives a new Settings that reads the prefs file, which proves the
		// values were written and not only held in memory.
		Engine.Load( 1 );
		Play.Frames( 1 );
		settings = Play.One<Settings>();
		Assert.Equal( 55, settings.getBestScore() );
		Assert.Equal( 2, settings.getUnlockedCodenamesTotal() );
		Assert.Equal( "Shadow", settings.getBestCodename() );
	}
}
