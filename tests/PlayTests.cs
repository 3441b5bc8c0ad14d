/*
 * Play tests start runs through menu calls and drive them with axes and buttons. They check wave
 * order and timing, ship movement and its bounds, gun pools and fire rates, enemies following path
 * markers, and pausing. Time moves only through Wait and Frame, so every position and count is
 * measured against simulated seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void RunsStartFromTheNormalSetOrAValidSubSetAndWavesFollowTheirTime()
	{
		Frame();
		// 5 is not a valid sub, so nothing starts and no player is made.
		Menu.Sub1( 5 );
		Frame();
		Assert.Equal( GameController.GameState.Menu, Game.currentGameState );
		Assert.Empty( Tagged( Tags.player ) );
		Menu.Sub1( 0 );
		Frame();
		Assert.True( Game.isSub );
		Assert.Equal( new[] { "Swimmers" }, Names( Tags.wave ) );
		// The swimmers wave lasts four seconds: at 3.9 it is still the only wave, and at 4.1 the
		// boss has replaced it.
		Wait( 3.9f );
		Assert.Equal( new[] { "Swimmers" }, Names( Tags.wave ) );
		Wait( 0.2f );
		Assert.Equal( new[] { "Boss" }, Names( Tags.wave ) );
		Menu.MainMenu();
		Frame();
		Menu.StartGame();
		Frame();
		Assert.False( Game.isSub );
		// The normal set is the one Scene.Build made, and its first wave may be either of these
		// two.
		Assert.Contains( Names( Tags.wave ).Single(), new[] { "Swimmers", "Circler" } );
	}

	[Fact]
	public void TheAxesFlyTheShipWithinTheBoard()
	{
		Play( scene.swimmers );
		// Holding full right and down, the ship is near (-4, -2) after 0.2 seconds and is held at
		// the board's corner (6.6, -3.75) after 3.2.
		Input.SetAxis( "Horizontal", 1 );
		Input.SetAxis( "Vertical", -1 );
		Wait( 0.2f );
		Assert.InRange( Ship.transform.position.x, -4.2f, -3.8f );
		Assert.InRange( Ship.transform.position.y, -2.2f, -1.8f );
		Wait( 3f );
		Assert.Equal( 6.6f, Ship.transform.position.x, 3 );
		Assert.Equal( -3.75f, Ship.transform.position.y, 3 );
	}

	[Fact]
	public void Fire1TakesAShotFromItsPoolThatTravelsAndGoesBack()
	{
		Pool( Scene.shipShot ).numberToStartWith = 2;
		Play( scene.swimmers );
		Wait( 0.3f );
		Press( "Fire1" );
		// One press gives exactly one active shot named Shot.
		GameObject shot = Assert.Single( Shots( "Shot" ) );
		float x = shot.transform.position.x;
		Wait( 0.1f );
		Assert.True( shot.transform.position.x > x );
		// Within 1.6 seconds the shot has gone back to its pool and is switched off.
		Wait( 1.5f );
		Assert.False( shot.activeSelf );
		// Two more presses 0.3 seconds apart must take that same shot object out again.
		Press( "Fire1" );
		Wait( 0.3f );
		Press( "Fire1" );
		Assert.True( shot.activeSelf );
	}

	[Fact]
	public void GunsKeepTheirFireRateAndGrowTheirPoolAndOnlyUnlockedGunsFire()
	{
		Pool( Scene.shipShot ).numberToStartWith = 2;
		Play( scene.swimmers );
		Wait( 0.3f );
		Press( "Fire1" );
		Wait( 0.1f );
		// A press 0.1 seconds after the first is refused by the fire rate; one 0.25 seconds after
		// it fires.
		Press( "Fire1" );
		Assert.Single( Shots( "Shot" ) );
		Wait( 0.15f );
		Press( "Fire1" );
		Assert.Equal( 2, Shots( "Shot" ).Length );
		// The pool count reads 3 though the pool started with 2.
		Assert.Equal( 3, Pool( Scene.shipShot ).debugeNum );
		Ship.myPowerups.SetPowerup( Powerups.PowerupType.RapidFire, 5f );
		AudioSource.played.Clear();
		Input.Press( "Fire1" );
		Wait( 0.5f );
		Input.Release( "Fire1" );
		Assert.DoesNotContain( "GunSound", AudioSource.played );
		// Holding Fire1 for 0.5 seconds under RapidFire must give 8 to 10 rapid-fire sounds, one
		// every 0.05 to 0.0625 seconds, and none from the locked basic gun.
		Assert.InRange( AudioSource.played.Count( c => c == "RapidFireSound" ), 8, 10 );
	}

	[Fact]
	public void AutoFireGunsFireByThemselvesOnceLeftOfX8()
	{
		Play( scene.swimmers );
		Ship.myPowerups.SetPowerup( Powerups.PowerupType.MinnowGun, 5f );
		foreach( EnemyScript enemy in Enemies() )
		{
			enemy.speed = 0;
		}
		EnemyScript swimmer = Enemies()[ 0 ];
		swimmer.transform.position = new Vector3( 9.2f, 2f, 0 );
		swimmer.GetComponentInChildren<Gun>().autoFire = true;
		// At x 9.2 the swimmer's auto-fire gun stays quiet for 1.5 seconds while the ship's
		// MinnowGun fires 3 to 5 shots unaided; moved to 7.5 the swimmer fires within 1.1 seconds.
		Wait( 1.5f );
		Assert.Empty( Shots( "EnemyShot" ) );
		Assert.InRange( Shots( "MinnowShot" ).Length, 3, 5 );
		swimmer.transform.position = new Vector3( 7.5f, 2f, 0 );
		Wait( 1.1f );
		Assert.Single( Shots( "EnemyShot" ) );
	}

	[Fact]
	public void EnemiesFollowTheirMarkersInPathIDOrderAndLoop()
	{
		//markers 1 and 3 swap places in the order
		PathMarker[] markers = scene.circler.GetComponentsInChildren<PathMarker>();
		markers[ 1 ].pathID = 3;
		markers[ 3 ].pathID = 1;
		Play( scene.circler );
		EnemyScript enemy = Enemies()[ 0 ];
		EnemyPathAI path = enemy.GetComponentInParent<EnemyPathAI>();
		Gun gun = enemy.GetComponentInChildren<Gun>();
		GameObject spikes = enemy.GetComponentsInChildren<Weapon>( true )[ 0 ].gameObject;
		// WaitUntil fails the test if a waypoint is not reached within 600 frames; each check
		// below holds on the stretch after that waypoint.
		WaitUntil( () => path.nextWaypoint == 1 );
		Assert.Equal( 4f, enemy.speed );
		Assert.Equal( new[] { "Circle" }, enemy.GetComponent<Animator>().requests );
		Assert.True( gun.autoFire );
		Assert.False( spikes.activeSelf );
		WaitUntil( () => path.nextWaypoint == 2 );
		Assert.True( enemy.transform.position.y < -1f );
		Assert.False( gun.autoFire );
		WaitUntil( () => path.nextWaypoint == 3 );
		Assert.True( enemy.inviceble );
		// After marker 3 the path loops back to 1, where the spikes and auto-fire come on and
		// invincibility ends.
		WaitUntil( () => path.nextWaypoint == 1 );
		Assert.True( spikes.activeSelf );
		Assert.True( gun.autoFire );
		Assert.False( enemy.inviceble );
	}

	[Fact]
	public void PauseFreezesPlayUntilResumeAndMainMenuEndsTheRunKeepingTheHighScore()
	{
		Play( scene.swimmers, scene.circler, scene.boss );
		Enemies()[ 0 ].health = 0;
		Enemies()[ 1 ].health = 0;
		Wait( 4.1f );
		// Both kills are in the score, 100 each, once the next wave has come.
		Assert.Equal( 200, Game.score );
		Press( "P" );
		Assert.Equal( GameController.GameState.Pause, Game.currentGameState );
		Assert.True( Menu.pauseMenu.activeSelf );
		// Pausing hands the event system's selection to the pause menu's default button.
		Assert.Equal( Menu.defaultPauseButton, Menu.eventObject.GetComponent<EventSystem>().currentSelectedGameObject );
		EnemyScript enemy = Enemies()[ 0 ];
		float x = enemy.transform.position.x;
		// While paused the enemy does not move for a whole second.
		Wait( 1f );
		Assert.Equal( x, enemy.transform.position.x );
		Menu.Resume();
		Wait( 0.2f );
		Assert.Equal( GameController.GameState.Play, Game.currentGameState );
		Assert.False( Menu.pauseMenu.activeSelf );
		Assert.NotEqual( x, enemy.transform.position.x );
		// Escape pauses just as P does.
		Press( "Escape" );
		Assert.Equal( GameController.GameState.Pause, Game.currentGameState );
		Menu.MainMenu();
		Frame();
		Assert.Equal( GameController.GameState.Menu, Game.currentGameState );
		// Leaving for the main menu saves the 200 as the high score and removes the player and
		// every wave.
		Assert.Equal( 200, PlayerPrefs.GetInt( "highScore" ) );
		Assert.True( Menu.mainMenu.activeSelf );
		Assert.False( Menu.pauseMenu.activeSelf );
		Assert.Empty( Tagged( Tags.player ) );
		Assert.Empty( Tagged( Tags.wave ) );
	}
}
