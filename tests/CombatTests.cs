/*
 * Combat tests on a real scene. Each one starts a normal run with GameTest.Play on chosen waves,
 * then puts pooled shots on targets with Shoot, sets health or positions directly, and advances
 * simulated time with Wait and Frame. After that it checks health, score, explosions, sounds, HUD
 * values, menu canvases and saved PlayerPrefs. The xUnit runner makes a new instance for each
 * test, so the GameTest constructor gives each test a freshly built scene and its own temporary
 * prefs file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	[Fact]
	public void ShipShotsHurtEnemiesInRangeAndAKillScoresAndExplodes()
	{
		Play( scene.swimmers, scene.circler );
		EnemyScript enemy = Enemies()[ 0 ];
		// Speed 0 keeps the enemy where the test puts it, so only its position decides whether the
		// shots reach it.
		enemy.speed = 0;
		// At x 9.5 the enemy counts as out of range: the shot there must leave its health at 30.
		enemy.transform.position = new Vector3( 9.5f, 2f, 0 );
		Shoot( Scene.shipShot, enemy );
		Assert.Equal( 30, enemy.health );
		enemy.transform.position = new Vector3( 4f, 2f, 0 );
		// At x 4 it is within range, but with inviceble set a shot still does nothing.
		enemy.inviceble = true;
		Shoot( Scene.shipShot, enemy );
		Assert.Equal( 30, enemy.health );
		enemy.inviceble = false;
		// With inviceble cleared, the same shot takes 30 down to 10, so a ship shot is worth 20.
		Shoot( Scene.shipShot, enemy );
		Assert.Equal( 10, enemy.health );
		// The heavy shot finishes it, and the destroyed enemy then compares equal to null through
		// the stub's Object operator.
		Shoot( Scene.heavyShot, enemy );
		Assert.True( enemy == null );
		// The kill's 100 goes to the wave score first, not straight to Game.score.
		Assert.Equal( 100, Game.currentWaveScore );
		// A swimmer's death gives two explosions, a large and a small bubble; sorting the names
		// makes the check independent of spawn order.
		Assert.Equal( new[] { "BubbleLarge", "BubbleSmall" }, Names( Tags.exploson ).OrderBy( n => n ) );
		Assert.Contains( "SwimmerExplode", AudioSource.played );
		Wait( 0.6f );
		Assert.Empty( Tagged( Tags.exploson ) );
		// About 4.3 seconds have now passed, beyond the four-second swimmers wave seen in
		// PlayTests, so the next wave has spawned and the 100 has moved from the wave score into
		// the score.
		Wait( 3.5f );
		Assert.Equal( "100", scene.score.text );
		Assert.Equal( "0", scene.waveScore.text );
	}

	[Fact]
	public void EnemyShotsHurtTheShipUnlessShieldedAndRammingAnEnemyCosts10()
	{
		Play( scene.swimmers );
		Shoot( Scene.enemyShot, Ship );
		Assert.Equal( 980, Ship.health );
		// A poison shot hurts through the powerup system: it makes Poison the ship's current
		// powerup.
		Shoot( Scene.poisonShot, Ship );
		Assert.Equal( Powerups.PowerupType.Poison, Ship.myPowerups.currentPowerup );
		// Under Shield the ship loses nothing, yet the shot that hit is still switched off, as
		// spent pooled shots are.
		Ship.myPowerups.SetPowerup( Powerups.PowerupType.Shield, 5f );
		int health = Ship.health;
		GameObject shot = Shoot( Scene.enemyShot, Ship );
		Assert.Equal( health, Ship.health );
		Assert.False( shot.activeSelf );
		//an explosion id that no pool has falls back to the small bubble
		EnemyScript enemy = Enemies()[ 0 ];
		enemy.explosons = new[] { new ExplosonInfo { explosonID = 42 } };
		// Putting the enemy on the ship is a ram: the enemy dies, the ship loses 10, and the
		// unknown explosion id 42 gives one small bubble.
		enemy.transform.position = Ship.transform.position;
		Wait( 0.05f );
		Assert.True( enemy == null );
		Assert.Equal( health - 10, Ship.health );
		Assert.Equal( new[] { "BubbleSmall" }, Names( Tags.exploson ) );
	}

	[Fact]
	public void APickupIsHeldUntilFire2StartsItForItsTime()
	{
		Play( scene.pickups, scene.circler, scene.circler );
		// Parked at (6, 3), the ship is expected to collect a BeamLaser pickup within WaitUntil's
		// 600 frames; the HUD's hold slot shows it.
		Ship.transform.position = new Vector3( 6f, 3f, 0 );
		WaitUntil( () => Scene.Name( scene.powerupHoldHUD.sprite ) == "BeamLaser" );
		Assert.Equal( 3, Tagged( Tags.powerup ).Length );
		// Collecting only holds the powerup; nothing runs until Fire2.
		Assert.Equal( Powerups.PowerupType.None, Ship.myPowerups.currentPowerup );
		// Press holds Fire2 for a single frame, which is enough to start the held powerup.
		Press( "Fire2" );
		Assert.Equal( Powerups.PowerupType.BeamLaser, Ship.myPowerups.currentPowerup );
		Assert.Equal( "None", Scene.Name( scene.powerupHoldHUD.sprite ) );
		Assert.Equal( "BeamLaser", Scene.Name( scene.powerupHUD.sprite ) );
		Assert.Single( Tagged( Tags.beamLaser ) );
		// The bar shows the time left: 5 seconds into a run of about 10 it is near 0.5, and after
		// 10.1 in all the powerup has ended and the bar reads 0.
		Wait( 5f );
		Assert.InRange( scene.powerupBar.fillAmount, 0.45f, 0.55f );
		Wait( 5.1f );
		Assert.Equal( Powerups.PowerupType.None, Ship.myPowerups.currentPowerup );
		Assert.Equal( "None", Scene.Name( scene.powerupHUD.sprite ) );
		Assert.Empty( Tagged( Tags.beamLaser ) );
		Assert.Equal( 0f, scene.powerupBar.fillAmount );
	}

	[Fact]
	public void EachPowerupDoesItsPartUntilItsTimeEnds()
	{
		Play( scene.swimmers );
		Powerups powerups = Ship.myPowerups;
		// Passing true also finds inactive parts, so the shield and the minnow gun are found while
		// they are switched off.
		Transform[] parts = Ship.GetComponentsInChildren<Transform>( true );
		GameObject shield = parts.Single( t => t.tag == Tags.shield ).gameObject;
		GameObject minnowGun = parts.Single( t => t.tag == Tags.minnowGun ).gameObject;
		Gun gun = parts.Single( t => t.tag == Tags.gun ).GetComponent<Gun>();
		Gun heavyGun = parts.Single( t => t.tag == Tags.heavyGun ).GetComponent<Gun>();
		Gun rapidFire = parts.Single( t => t.tag == Tags.rapidFire ).GetComponent<Gun>();
		Ship.health = 990;
		powerups.SetPowerup( Powerups.PowerupType.HealthRegen, 1f );
		Wait( 0.5f );
		Assert.Equal( 1000, Ship.health );
		powerups.SetPowerup( Powerups.PowerupType.Poison, 1f );
		Wait( 0.5f );
		// Half a second of Poison must cost between 20 and 30 health.
		Assert.InRange( Ship.health, 970, 980 );
		powerups.SetPowerup( Powerups.PowerupType.Shield, 1f );
		Assert.True( Ship.inviceble && shield.activeSelf );
		// Each SetPowerup replaces the one before and undoes its part: RapidFire drops the shield
		// and its invincibility, locks the basic gun and unlocks the rapid-fire gun, and each
		// later powerup does the same to its predecessor.
		powerups.SetPowerup( Powerups.PowerupType.RapidFire, 1f );
		Assert.False( Ship.inviceble || shield.activeSelf );
		Assert.True( gun.lockGun );
		Assert.False( rapidFire.lockGun );
		powerups.SetPowerup( Powerups.PowerupType.HeavyBullet, 1f );
		Assert.True( rapidFire.lockGun );
		Assert.False( heavyGun.lockGun );
		powerups.SetPowerup( Powerups.PowerupType.MinnowGun, 1f );
		Assert.True( heavyGun.lockGun );
		Assert.True( minnowGun.activeSelf );
		// Frozon hides the minnow gun and keeps the basic gun locked, so the ship cannot fire at
		// all.
		powerups.SetPowerup( Powerups.PowerupType.Frozon, 1f );
		Assert.False( minnowGun.activeSelf );
		Assert.True( gun.lockGun );
		Assert.Equal( "Frozon", Scene.Name( scene.powerupHUD.sprite ) );
		// A powerup set for 1 second is over by 1.1: None is current, the basic gun is unlocked
		// and the HUD shows None.
		Wait( 1.1f );
		Assert.Equal( Powerups.PowerupType.None, powerups.currentPowerup );
		Assert.False( gun.lockGun );
		Assert.Equal( "None", Scene.Name( scene.powerupHUD.sprite ) );
	}

	[Fact]
	public void NoWaveSpawnsWhileTheBossLivesAndItsDeathUnlocksASub()
	{
		Play( scene.boss, scene.circler );
		// Three seconds in, the circler, next in the set, has still not spawned: while the boss
		// lives only its wave exists and the boss canvas is shown.
		Wait( 3f );
		Assert.Equal( new[] { "Boss" }, Names( Tags.wave ) );
		Assert.True( Menu.bossCanvas.activeSelf );
		EnemyScript boss = Enemies().Single();
		boss.health = 300;
		// One frame lets the bar catch up: health 300 must show as a half-full boss bar, to three
		// decimals.
		Frame();
		Assert.Equal( 0.5f, scene.bossBar.fillAmount, 3 );
		boss.health = 0;
		Wait( 0.1f );
		//the boss's 10000 moved to the score as the next wave spawned
		Assert.Equal( 10000, Game.score );
		// This boss's death saves sub 0 as unlocked under the key sub0.
		Assert.Equal( 1, PlayerPrefs.GetInt( "sub0" ) );
		Assert.Equal( new[] { "Boss", "Circler" }, Names( Tags.wave ) );
		// The boss was not the last wave, so the run goes on without a win.
		Assert.False( Game.youWin );
		Assert.False( Menu.bossCanvas.activeSelf );
	}

	[Fact]
	public void TheLastBossWinsAndOnlyANormalRunSavesTheHighScore()
	{
		Play( scene.swimmers, scene.boss );
		// The swimmers die and, after their four seconds, the boss comes as the set's last wave.
		Enemies()[ 0 ].health = 0;
		Wait( 4.1f );
		Enemies().Single().health = 0;
		Wait( 0.1f );
		Assert.True( Game.youWin );
		Assert.True( Menu.endgameCanvas.activeSelf );
		Assert.False( Menu.playerIngameCanvas.activeSelf );
		//the boss's 10000 counts though no wave follows it
		Assert.Equal( 10100, PlayerPrefs.GetInt( "highScore" ) );
		// Six seconds after the win, the endgame canvas is gone and the main menu is back.
		Wait( 6f );
		Assert.Equal( GameController.GameState.Menu, Game.currentGameState );
		Assert.False( Menu.endgameCanvas.activeSelf );
		Assert.True( Menu.mainMenu.activeSelf );
		// Sub1(0) starts sub 0, which PlayTests shows as a Swimmers wave followed by the Boss.
		Menu.Sub1( 0 );
		Frame();
		foreach( EnemyScript enemy in Enemies() )
		{
			enemy.health = 0;
		}
		Wait( 4.1f );
		Enemies().Single().health = 0;
		Wait( 0.1f );
		Assert.True( Game.youWin );
		// 10200 is the boss's 10000 plus 200 from the swimmers, but the high score stays at 10100
		// from the normal run.
		Assert.Equal( 10200, Game.score );
		Assert.Equal( 10100, PlayerPrefs.GetInt( "highScore" ) );
	}

	[Fact]
	public void RammingTheBossKillsTheShipAndAfterGameOverTheMenuComesBack()
	{
		Play( scene.swimmers, scene.boss );
		Enemies()[ 0 ].health = 0;
		Enemies()[ 1 ].health = 0;
		Wait( 4.1f );
		EnemyScript boss = Enemies().Single();
		// Waits until the boss is left of x 6, then drops the ship onto it.
		WaitUntil( () => boss.transform.position.x < 6f );
		// Clearing the sound list first means the check sees only sounds from the ram.
		AudioSource.played.Clear();
		Ship.transform.position = boss.transform.position;
		Wait( 0.1f );
		Assert.Equal( GameController.GameState.GameOver, Game.currentGameState );
		Assert.True( Game.player == null );
		Assert.Contains( "HammerheadExplode", AudioSource.played );
		Assert.Contains( "ExplosionLarge", Names( Tags.exploson ) );
		// The 200 from the two swimmers beats an empty high score, so the new-high-score display
		// shows and 200 is saved.
		Assert.True( Menu.newHighScoreDisplay.activeSelf );
		Assert.Equal( 200, PlayerPrefs.GetInt( "highScore" ) );
		// Six seconds after game over the run is torn down: the menu is back, the waves are gone
		// and the score is 0.
		Wait( 6f );
		Assert.Equal( GameController.GameState.Menu, Game.currentGameState );
		Assert.True( Menu.mainMenu.activeSelf );
		Assert.False( Menu.newHighScoreDisplay.activeSelf );
		Assert.False( Menu.playerIngameCanvas.activeSelf );
		Assert.Empty( Tagged( Tags.wave ) );
		Assert.Equal( 0, Game.score );
	}
}
