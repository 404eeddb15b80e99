/*
 * Checks the player's touch controls, movement, melee and death in the quiet game scene. Touches
 * are screen pixels at the stick and attack-button positions. Input.SetTouch sets them, Input.Lift
 * releases them, and each is followed by frames so the controls see it. Play.Start resets axes and
 * the mouse but not touches. For that reason the tests capture results, lift the finger and only
 * then assert, so a failure cannot leave a touch held for the next test. Drag follows the same
 * order for its running check.
 */
using UnityEngine;
using Xunit;

public class PlayerTests {

	// The stick's centre on the screen, from Scenes: 15% across, 20% up; the attack button 85% across.
	const float stickX = 120, stickY = 96, attackX = 680;

	/// <summary>
	/// The first frame puts the finger down on the stick's centre, and the later frames hold it at
	/// the given point.
	/// </summary>
	static void Drag( float x, float y, int frames ) {
		Input.SetTouch( 0, stickX, stickY );
		Play.Frames( 1 );
		Input.SetTouch( 0, x, y );
		Play.Frames( frames );
		Animation animation = Play.One<Player>().animation;
		bool running = animation.IsPlaying( "run" ) && !animation.IsPlaying( "idle" );
		Input.Lift( 0 );
		Play.Frames( 1 );
		Assert.True( running );
	}

	[Fact]
	public void StickGivesItsPositionFromATouchAndZeroAfterLift() {
		Play.QuietGame();
		Joystick stick = Play.One<Player>().joystick;
		// A dead zone of 0.2 on both axes, with normalize set, rescales what lies past it to the
		// range 0 to 1.
		stick.deadZone = new Vector2( 0.2f, 0.2f );
		stick.normalize = true;
		Input.SetTouch( 0, stickX, stickY );
		Play.Frames( 1 );
		// 0.6 of the half size to the right, 0.1 up: x maps to (0.6-0.2)/0.8, y is in the dead zone.
		Input.SetTouch( 0, stickX + 24, stickY + 4 );
		Play.Frames( 1 );
		Assert.Equal( 0.5f, stick.position.x, 3 );
		Assert.Equal( 0f, stick.position.y );
		Assert.True( stick.isFingerDown );
		// A touch far outside the stick clamps to -1 on x and 1 on y.
		Input.SetTouch( 0, stickX - 200, stickY + 200 );
		Play.Frames( 1 );
		Assert.Equal( new Vector2( -1, 1 ), stick.position );
		Input.Lift( 0 );
		Play.Frames( 1 );
		Assert.Equal( Vector2.zero, stick.position );
		Assert.False( stick.isFingerDown );
	}

	[Fact]
	public void AFingerMovedFromTheAttackButtonOntoTheStickFreesTheButtonInALaterRound() {
		// A second round: the first round's sticks are gone.
		Play.QuietGame();
		Play.QuietGame();
		Player player = Play.One<Player>();
		// The finger lands on the attack button, then slides onto the stick without lifting. The
		// button must let go and the stick must take the finger.
		Input.SetTouch( 0, attackX, stickY );
		Play.Frames( 1 );
		bool pressed = player.attackBtn.isFingerDown;
		Input.SetTouch( 0, stickX + 30, stickY );
		Play.Frames( 1 );
		bool moved = !player.attackBtn.isFingerDown && player.joystick.isFingerDown;
		Input.Lift( 0 );
		Play.Frames( 1 );
		Assert.True( pressed );
		Assert.True( moved );
	}

	[Fact]
	public void KeyboardAndStickMoveThePlayerTheSameWay() {
		Play.QuietGame();
		Player player = Play.One<Player>();
		// Full right on the keyboard for 30 frames moves the player to z -5 and leaves x at 0.
		Input.SetAxes( 1, 0 );
		Play.Frames( 30 );
		Assert.True( player.animation.IsPlaying( "run" ) );
		Input.SetAxes( 0, 0 );
		Play.Frames( 1 );
		Assert.Equal( 0, player.transform.position.x, 3 );
		Assert.Equal( -5, player.transform.position.z, 1 );

		// Dragging the stick 40 pixels right, a full push, moves the player 5 more along -z, just
		// as the keyboard did. Dragging 40 up moves it 5 along +x.
		Drag( stickX + 40, stickY, 30 );
		Assert.Equal( 0, player.transform.position.x, 3 );
		Assert.Equal( -10, player.transform.position.z, 0 );
		Drag( stickX, stickY + 40, 30 );
		Assert.Equal( 5, player.transform.position.x, 0 );
		Assert.Equal( -10, player.transform.position.z, 0 );
	}

	[Fact]
	public void MeleeKillsOnlyAnEnemyInFrontWithinReach() {
		Play.QuietGame();
		Player player = Play.One<Player>();
		// One enemy stands 0.45 behind the player, and one stands 0.8 ahead, out of reach.
		Enemy behind = Play.EnemyAt( -0.45f, 0, -1 );
		Enemy ahead = Play.EnemyAt( 0.8f, 0, 1 );
		Play.Frames( 1 );
		Input.PressKey( KeyCode.Space );
		// The first swing plays the melee animation but hits neither enemy. Sixty frames later the
		// player is back in the run state.
		Play.Frames( 3 );
		Assert.True( player.animation.IsPlaying( "melee" ) );
		Assert.False( ahead.dieNow );
		Assert.False( behind.dieNow );
		Play.Frames( 60 );
		Assert.Equal( Player.state.run, player._state );

		// Moved to 0.45 ahead, the same distance as the one behind, the enemy in front is killed
		// and the one behind is not.
		ahead.transform.position = new Vector3( 0.45f, 1.2f, 0 );
		Input.PressKey( KeyCode.Space );
		Play.Frames( 2 );
		Assert.True( ahead.dieNow );
		Assert.False( behind.dieNow );
	}

	[Fact]
	public void PlayerDiesOnceWhenShot() {
		Play.QuietGame();
		Player player = Play.One<Player>();
		// Shot while the attack button is held: dying comes first.
		Input.SetTouch( 0, attackX, stickY );
		Play.Frames( 1 );
		player.dieNow = true;
		Play.Frames( 1 );
		// The state is read one frame after dieNow, while the attack button is still held.
		Player.state state = player._state;
		Input.Lift( 0 );
		// Ninety-nine frames later the death animation has played once and stopped, and only one
		// die sound exists.
		Play.Frames( 99 );
		Assert.Equal( Player.state.die, state );
		Assert.True( player.died );
		Assert.True( player.dieAnimePlayed );
		Assert.Equal( Player.state.die, player._state );
		Assert.False( player.animation.IsPlaying( "die" ) );
		Assert.Equal( 1, Play.Count( "soundDie(Clone)" ) );
	}
}
