/*
 * Builds the whole test scene in code and reports it as one text line. Build creates the shot and
 * explosion pools, the GameController with two ship prefabs, the menu and HUD canvases, five wave
 * prefabs arranged into two wave sets, the MenuManager with every link it reads, and the music,
 * then returns a Scene whose fields hold what Status reads. Every object goes through Make, so
 * tag, parent and position are set in one place, and the prefab builders layer components on top
 * of it. Enemies always take one shape: the wave, a path object under it, then the enemy with its
 * gun and spikes, with markers added under the path afterwards. Status clears AudioSource.played
 * each time, so every line lists only the clips played since the one before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code: every object that the scripts look up, with the tags, ids and
/// links that they use. Art is blank: sprites and clips are named placeholders.
/// </summary>
public class Scene
{
	//the ids of the shot pools, the explosion pools use the ExplosonInfoDatabase ids
	public const int shipShot = 10;
	public const int heavyShot = 11;
	public const int rapidShot = 12;
	public const int minnowShot = 13;
	public const int enemyShot = 14;
	public const int poisonShot = 15;
	public const int beamShot = 16;

	public GameController gameController;
	public MenuManager menuManager;
	//the buttons by the name that `click` takes, each on the menu or canvas that shows it, with what it calls
	public Dictionary<string, (GameObject button, Action click)> buttons = new Dictionary<string, (GameObject, Action)>();
	public WaveSet normalSet;
	public GameObject swimmers;
	public GameObject circler;
	public GameObject pickups;
	public GameObject boss;
	/// <summary>
	/// The HUD texts and images made in Build; Status prints the texts, the bars' fillAmount and
	/// the two HUD images by sprite name.
	/// </summary>
	public Text score;
	public Text waveScore;
	public Text highScore;
	public Image healthBar;
	public Image powerupBar;
	public Image bossBar;
	public Image powerupHUD;
	public Image powerupHoldHUD;

	/// <summary>
	/// Objects are made in the order that their Start needs: the pools before those who look them
	/// up, the canvases before MenuManager, which turns some of them off.
	/// </summary>
	public static Scene Build()
	{
		Scene scene = new Scene();
		Pool( ExplosonInfoDatabase.bubbleExploSmall, Exploson( "BubbleSmall" ) );
		Pool( ExplosonInfoDatabase.bubbleExploMeduim, Exploson( "BubbleMedium" ) );
		Pool( ExplosonInfoDatabase.bubbleExploLarge, Exploson( "BubbleLarge" ) );
		Pool( ExplosonInfoDatabase.xplosionLarge, Exploson( "ExplosionLarge" ) );
		// Shot arguments are damage, speed, enemy weapon and poison: only EnemyShot and PoisonShot
		// are marked as enemy weapons, and only PoisonShot as poison.
		Pool( shipShot, Shot( "Shot", 20, 12f, false, false ) );
		Pool( heavyShot, Shot( "HeavyShot", 60, 8f, false, false ) );
		Pool( rapidShot, Shot( "RapidShot", 8, 15f, false, false ) );
		Pool( minnowShot, Shot( "MinnowShot", 10, 10f, false, false ) );
		Pool( enemyShot, Shot( "EnemyShot", 20, 6f, true, false ) );
		Pool( poisonShot, Shot( "PoisonShot", 5, 6f, true, true ) );
		Pool( beamShot, Shot( "BeamShot", 50, 20f, false, false ) );
		// The explosion handler sits on a plain root object, which GameController is given below
		// as explosonManagerGameObject.
		GameObject explosons = Make( "Explosons", null, 0, 0 );
		explosons.AddComponent<ExplosonsHandler>();

		GameObject controller = Make( "GameController", null, 0, 0, Tags.gameController );
		scene.gameController = controller.AddComponent<GameController>();
		// Two ship prefabs, each made at (-5, 0): Hammerhead with speed (5, 10) and Mako with
		// speed (8, 6).
		scene.gameController.sharkList = new[] { Ship( "Hammerhead", 5f, 10f ), Ship( "Mako", 8f, 6f ) };
		scene.gameController.explosonManagerGameObject = explosons;
		scene.gameController.timeToWaitAtGameOver = 6f;
		scene.gameController.endSceneTime = 8f;

		GameObject mainMenu = Make( "MainMenu", null, 0, 0 );
		scene.highScore = Make( "HighScore", mainMenu, 0, 0, Tags.highScore ).AddComponent<Text>();
		// Both buttons are children of the main menu, so Program's click finds them showing only
		// while the main menu is active.
		GameObject startButton = Make( "StartButton", mainMenu, 0, 0 );
		GameObject subButton = Make( "Sub0Button", mainMenu, 0, 0 );
		GameObject pauseMenu = Make( "PauseMenu", null, 0, 0 );
		GameObject resumeButton = Make( "ResumeButton", pauseMenu, 0, 0 );
		GameObject ingame = Make( "IngameCanvas", null, 0, 0 );
		scene.healthBar = Bar<HealthBar>( "HealthBar", ingame );
		scene.powerupBar = Bar<PowerupBar>( "PowerupBar", ingame );
		scene.score = Make( "Score", ingame, 0, 0, Tags.score ).AddComponent<Text>();
		scene.waveScore = Make( "WaveScore", ingame, 0, 0, Tags.waveScore ).AddComponent<Text>();
		scene.powerupHUD = Make( "PowerupHUD", ingame, 0, 0, Tags.powerupHUD ).AddComponent<Image>();
		scene.powerupHoldHUD = Make( "PowerupHoldHUD", ingame, 0, 0, Tags.powerupHoldHUD ).AddComponent<Image>();
		GameObject bossCanvas = Make( "BossCanvas", null, 0, 0 );
		scene.bossBar = Bar<HealthBar>( "BossHealthBar", bossCanvas );
		GameObject events = Make( "EventSystem", null, 0, 0 );
		// The start button is selected from the outset, which Status shows as "selected
		// StartButton".
		events.AddComponent<EventSystem>().SetSelectedGameObject( startButton );

		// The wave prefabs are shared: the circler fills two slots of the normal set, and the
		// swimmers and the boss appear in both sets.
		scene.swimmers = Swimmers();
		scene.circler = Circler();
		scene.pickups = Pickups( "Pickups", Powerups.PowerupType.BeamLaser, Powerups.PowerupType.Shield, Powerups.PowerupType.RapidFire, Powerups.PowerupType.MinnowGun );
		scene.boss = Boss();
		scene.normalSet = Make( "NormalWaveSet", null, 0, 0 ).AddComponent<WaveSet>();
		// Five slots; the first holds two waves and every other slot holds one.
		scene.normalSet.thisWaveSet = new[] { Slot( scene.swimmers, scene.circler ), Slot( scene.pickups ), Slot( scene.circler ),
			Slot( Pickups( "MorePickups", Powerups.PowerupType.HeavyBullet, Powerups.PowerupType.HealthRegen, Powerups.PowerupType.Frozon ) ), Slot( scene.boss ) };
		WaveSet subSet = Make( "SubWaveSet0", null, 0, 0 ).AddComponent<WaveSet>();
		subSet.thisWaveSet = new[] { Slot( scene.swimmers ), Slot( scene.boss ) };

		// MenuManager is made after every canvas and button it is given; the menus made with
		// Hidden start inactive, and the pause menu is turned off further down.
		MenuManager menu = Make( "MenuManager", null, 0, 0 ).AddComponent<MenuManager>();
		scene.menuManager = menu;
		menu.gameControllerGameObject = controller;
		menu.mainMenu = mainMenu;
		menu.newHighScoreDisplay = Hidden( "NewHighScore" );
		menu.optionsMenu = Hidden( "OptionsMenu" );
		menu.enemyList = Hidden( "EnemyList" );
		menu.pauseMenu = pauseMenu;
		menu.quitMenu = Hidden( "QuitMenu" );
		menu.endgameCanvas = Hidden( "EndgameCanvas" );
		menu.playerIngameCanvas = ingame;
		menu.bossCanvas = bossCanvas;
		// One entry each, so index 0 of subs is Sub0Button and index 0 of subWavesets is
		// SubWaveSet0's object.
		menu.subs.Add( subButton );
		menu.subWavesets.Add( subSet.gameObject );
		menu.eventObject = events;
		menu.defaultPauseButton = resumeButton;
		menu.defaultMainButton = startButton;
		menu.normalWaveset = scene.normalSet.gameObject;
		// The key is the name that follows click; the object is the one whose activeInHierarchy
		// Program checks before calling the action.
		scene.buttons[ "StartGame" ] = ( startButton, menu.StartGame );
		scene.buttons[ "Resume" ] = ( resumeButton, menu.Resume );
		// Each foreach iteration has its own i, so each lambda keeps its own index; with one sub
		// button this adds "Sub1 0", which Program rebuilds from "click Sub1 0" by joining the
		// words with spaces.
		foreach( int i in Enumerable.Range( 0, menu.subs.Count ) )
		{
			scene.buttons[ "Sub1 " + i ] = ( menu.subs[ i ], () => menu.Sub1( i ) );
		}
		//the Quit button's click list turns the quit menu on, which no MenuManager method does
		foreach( ( string name, GameObject holder, Action click ) in new (string, GameObject, Action)[]
		{
			( "IndexLeft", mainMenu, menu.IndexLeft ),
			( "IndexRight", mainMenu, menu.IndexRight ),
			( "EnemyList", mainMenu, menu.EnemyList ),
			( "Options", mainMenu, menu.Options ),
			( "Exit", mainMenu, menu.Exit ),
			( "Quit", mainMenu, () => menu.quitMenu.SetActive( true ) ),
			( "QuitOptions", menu.optionsMenu, menu.QuitOptions ),
			( "ResetVars", menu.optionsMenu, menu.ResetVars ),
			( "QuitEnemyList", menu.enemyList, menu.QuitEnemyList ),
			( "Pause", ingame, menu.Pause ),
			( "MainMenu", pauseMenu, menu.MainMenu ),
			( "QuitGame", menu.quitMenu, menu.QuitGame ),
			( "Cancel", menu.quitMenu, menu.Cancel ),
		} )
		{
			// Each button is made as a child of its holder and named after its key, so "Cancel"
			// becomes CancelButton under the quit menu; the holders read from menu must already be
			// set, which is why this loop follows the Hidden assignments.
			scene.buttons[ name ] = ( Make( name + "Button", holder, 0, 0 ), click );
		}
		// Turned off after ResumeButton and MainMenuButton were put under it, so neither shows
		// until the pause menu is switched on.
		pauseMenu.SetActive( false );

		GameObject music = Make( "Music", null, 0, 0 );
		music.AddComponent<AudioSource>();
		// Two clips, of lengths 30 and 40, for MusicManager, on the same object as the
		// AudioSource.
		music.AddComponent<MusicManager>().music.AddRange( new[] { new AudioClip( "ThemeDeep", 30f ), new AudioClip( "ThemeReef", 40f ) } );
		return scene;
	}

	/// <summary>
	/// One line: the state, the HUD's texts and bars, what is showing, the ship, the powerup icons,
	/// where the enemies and pickups are, how many shots and explosions are out, and the clips
	/// played since the last line.
	/// </summary>
	public string Status()
	{
		MenuManager m = menuManager;
		// Every object listed here is a root, so activeSelf matches whether it shows; the labels
		// of the active ones are joined with commas.
		string showing = string.Join( ",", new[] { ( m.mainMenu, "main" ), ( m.optionsMenu, "options" ), ( m.enemyList, "enemylist" ), ( m.pauseMenu, "pause" ), ( m.quitMenu, "quit" ), ( m.playerIngameCanvas, "ingame" ), ( m.bossCanvas, "boss" ), ( m.endgameCanvas, "end" ), ( m.newHighScoreDisplay, "newhighscore" ) }.Where( p => p.Item1.activeSelf ).Select( p => p.Item2 ) );
		GameObject selected = m.eventObject.GetComponent<EventSystem>().currentSelectedGameObject;
		// "none" while GameController has no player; otherwise the ship's name, its position and
		// the health read from playerScript.
		string ship = gameController.player != null ? $"{gameController.player.name} {At( gameController.player )} health {gameController.playerScript.health}" : "none";
		GameObject[] enemies = GameObject.FindGameObjectsWithTag( Tags.enemy );
		// Each pickup is given by its PowerupScript type and position, such as "Shield
		// (9.00,1.00)"; the text is empty when none is found, which the return line turns into
		// "none".
		string pickups = string.Join( " ", GameObject.FindGameObjectsWithTag( Tags.powerup ).Select( o => o.GetComponent<PowerupScript>().myType + " " + At( o ) ) );
		// Repeated names are grouped in order of first appearance, so played BeamSound, BeamSound,
		// GunSound gives "BeamSound x2,GunSound".
		string clips = string.Join( ",", AudioSource.played.GroupBy( c => c ).Select( g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key ) );
		AudioSource.played.Clear();
		// Sections in a fixed order, separated by " | ", with bars at two decimals, for example
		// "bars health 1.00" for a full bar.
		return $"{gameController.currentGameState} | score {score.text} wave {waveScore.text} high {highScore.text} | bars health {healthBar.fillAmount:0.00} powerup {powerupBar.fillAmount:0.00} boss {bossBar.fillAmount:0.00}"
			+ $" | showing {showing} | selected {( selected != null ? selected.name : "none" )} | ship {ship}"
			+ $" | powerup {Name( powerupHUD.sprite )} held {Name( powerupHoldHUD.sprite )} | enemies {enemies.Length}{string.Concat( enemies.Select( o => " " + At( o ) ) )} pickups {( pickups != "" ? pickups : "none" )} shots {Count( Tags.weapon )} explosions {Count( Tags.exploson )} | clips {clips}";
	}

	public static string Name( Sprite sprite )
	{
		return sprite != null ? sprite.name : "none";
	}

	static string At( GameObject o )
	{
		// Only x and y, at two decimals, for example "(-5.00,0.00)" for a ship at its start.
		return $"({o.transform.position.x:0.00},{o.transform.position.y:0.00})";
	}

	static int Count( string tag )
	{
		return GameObject.FindGameObjectsWithTag( tag ).Length;
	}

	/// <summary>
	/// The tag defaults to "Untagged", the parent is set before the position, and z is always 0.
	/// </summary>
	static GameObject Make( string name, GameObject parent, float x, float y, string tag = "Untagged" )
	{
		GameObject o = new GameObject( name );
		o.tag = tag;
		if( parent != null )
		{
			o.transform.parent = parent.transform;
		}
		o.transform.position = new Vector3( x, y, 0 );
		return o;
	}

	/// <summary>
	/// A root object that starts inactive, for menus that stay hidden until something turns them
	/// on.
	/// </summary>
	static GameObject Hidden( string name )
	{
		GameObject o = Make( name, null, 0, 0 );
		o.SetActive( false );
		return o;
	}

	/// <summary>
	/// A root object flagged isPrefab; Build hands these to pools, sharkList and wave slots rather
	/// than using them directly.
	/// </summary>
	static GameObject Prefab( string name, string tag, float x, float y )
	{
		GameObject o = Make( name, null, x, y, tag );
		o.isPrefab = true;
		return o;
	}

	/// <summary>
	/// T is HealthBar or PowerupBar here; the Image added after it is returned, and Status prints
	/// its fillAmount.
	/// </summary>
	static Image Bar<T>( string name, GameObject canvas ) where T : MonoBehaviour, new()
	{
		GameObject o = Make( name, canvas, 0, 0 );
		o.AddComponent<T>();
		return o.AddComponent<Image>();
	}

	/// <summary>
	/// A body with a box collider; in Engine's Physics a pair in which either box is a trigger gets
	/// trigger messages, and two solid boxes get a collision message. Shots and spikes are
	/// triggers; ships, enemies and pickups are solid.
	/// </summary>
	static void Body( GameObject o, float width, float height, bool isTrigger )
	{
		o.AddComponent<Rigidbody2D>();
		Collider2D collider = o.AddComponent<Collider2D>();
		collider.size = new Vector2( width, height );
		collider.isTrigger = isTrigger;
	}

	static void Pool( int id, GameObject bullet )
	{
		// Named by id, such as Pool10 for the ship's shot; each pool starts with 20.
		BulletPool pool = Make( "Pool" + id, null, 0, 0, Tags.bulletPool ).AddComponent<BulletPool>();
		pool.id = id;
		pool.bullet = bullet;
		pool.numberToStartWith = 20;
	}

	static GameObject Exploson( string name )
	{
		GameObject o = Prefab( name, Tags.exploson, 0, 0 );
		o.AddComponent<BulletMarkScript>();
		o.AddComponent<Animator>();
		return o;
	}

	static GameObject Shot( string name, int damage, float speed, bool isEnemyWeapon, bool isPoison )
	{
		GameObject o = Prefab( name, Tags.weapon, 0, 0 );
		// Weapon moves a shot along transform.right at this speed, so the firing gun's rotation
		// sets its direction; the trigger box is 0.3 by 0.1.
		Weapon weapon = o.AddComponent<Weapon>();
		weapon.damage = damage;
		weapon.speed = speed;
		weapon.isEnemyWeapon = isEnemyWeapon;
		weapon.isPoison = isPoison;
		Body( o, 0.3f, 0.1f, true );
		return o;
	}

	static Gun MakeGun( string name, GameObject holder, float x, float y, string tag, int poolID, float fireRate, float angle )
	{
		Gun gun = Make( name, holder, x, y, tag ).AddComponent<Gun>();
		gun.bulletPoolID = poolID;
		gun.fireRate = fireRate;
		gun.shotSound = new AudioClip( name + "Sound", 0.2f );
		// Angle 0 faces right, as on the ship; enemy guns use 180, which points transform.right,
		// and so their shots, to the left.
		gun.transform.rotation = Quaternion.Euler( 0, 0, angle );
		return gun;
	}

	static ExplosonInfo[] Explosons( params int[] ids )
	{
		// Each explosion sits 0.4 further right than the one before: ids (3, 1) give offsets (0,
		// 0, 0) and (0.4, 0, 0).
		return ids.Select( ( id, i ) => new ExplosonInfo { explosonID = id, offset = new Vector3( 0.4f * i, 0, 0 ) } ).ToArray();
	}

	static GameObject Ship( string name, float speedX, float speedY )
	{
		GameObject ship = Prefab( name, Tags.player, -5f, 0 );
		Player player = ship.AddComponent<Player>();
		// Health 1000 for both ships; speed is per axis, x first.
		player.health = 1000;
		player.speed = new Vector2( speedX, speedY );
		player.explosons = Explosons( ExplosonInfoDatabase.xplosionLarge, ExplosonInfoDatabase.bubbleExploMeduim );
		player.myClip = new AudioClip( name + "Explode", 1f );
		Powerups powerups = ship.AddComponent<Powerups>();
		//powerupSpritesNone, powerupSpritesBeamLaser and so on, one for each type
		foreach( Powerups.PowerupType type in Enum.GetValues( typeof( Powerups.PowerupType ) ) )
		{
			// Every PowerupType value needs a public field named powerupSprites plus the value's
			// name, or GetField returns null and this line throws; each sprite is named after its
			// type.
			typeof( Powerups ).GetField( "powerupSprites" + type ).SetValue( powerups, new Sprite( type.ToString() ) );
		}
		Body( ship, 1f, 0.5f, false );
		// The renderer's size matches the collider, 1 by 0.5.
		ship.AddComponent<SpriteRenderer>().size = new Vector2( 1f, 0.5f );
		// The three guns that are always present share one spot and differ only by pool and fire
		// rate: 0.2, 0.5 and 0.05.
		MakeGun( "Gun", ship, -4.4f, 0, Tags.gun, shipShot, 0.2f, 0 );
		MakeGun( "HeavyGun", ship, -4.4f, 0, Tags.heavyGun, heavyShot, 0.5f, 0 );
		MakeGun( "RapidFire", ship, -4.4f, 0, Tags.rapidFire, rapidShot, 0.05f, 0 ).rapidFire = true;
		// BeamLaser and MinnowGun are holders that start inactive, each with an autoFire gun under
		// it; the shield also starts off.
		GameObject beamLaser = Make( "BeamLaser", ship, -5f, 0, Tags.beamLaser );
		MakeGun( "Beam", beamLaser, -4.4f, 0, "Untagged", beamShot, 0.1f, 0 ).autoFire = true;
		beamLaser.SetActive( false );
		Make( "Shield", ship, -5f, 0, Tags.shield ).SetActive( false );
		GameObject minnowGun = Make( "MinnowGun", ship, -5f, 0.6f, Tags.minnowGun );
		MakeGun( "Minnow", minnowGun, -4.6f, 0.6f, "Untagged", minnowShot, 0.3f, 0 ).autoFire = true;
		minnowGun.SetActive( false );
		return ship;
	}

	static GameObject Wave( string name, float time, bool isBoss )
	{
		GameObject wave = Prefab( name, Tags.wave, 0, 0 );
		WaveScript script = wave.AddComponent<WaveScript>();
		script.myWaveTime = time;
		script.isBoss = isBoss;
		return wave;
	}

	static WaveList Slot( params GameObject[] waves )
	{
		return new WaveList { waves = waves };
	}

	/// <summary>
	/// A path under the wave with an enemy that starts at (x, y), out of reach on the right. The
	/// enemy has a gun that faces left and a weapon that markers switch on.
	/// </summary>
	static EnemyScript Enemy( GameObject wave, string name, float x, float y, int health, int poolID )
	{
		GameObject path = Make( name + "Path", wave, 0, 0 );
		path.AddComponent<EnemyPathAI>();
		// The enemy sits under its own path object, which sits under the wave, so Marker can reach
		// the path as the enemy's parent.
		GameObject o = Make( name, path, x, y, Tags.enemy );
		EnemyScript enemy = o.AddComponent<EnemyScript>();
		enemy.health = health;
		enemy.explosons = Explosons( ExplosonInfoDatabase.bubbleExploSmall, ExplosonInfoDatabase.bubbleExploLarge );
		enemy.myClip = new AudioClip( name + "Explode", 1f );
		Body( o, 1f, 1f, false );
		o.AddComponent<Animator>();
		MakeGun( name + "Gun", o, x - 0.6f, y, "Untagged", poolID, 1f, 180f );
		GameObject spikes = Make( name + "Spikes", o, x, y, Tags.weapon );
		Weapon weapon = spikes.AddComponent<Weapon>();
		weapon.isEnemyWeapon = true;
		weapon.speed = 0;
		weapon.damage = 30;
		// The spikes' trigger box, 1.4 square, reaches past the enemy's own 1 by 1 box.
		Body( spikes, 1.4f, 1.4f, true );
		spikes.SetActive( false );
		return enemy;
	}

	static PathMarker Marker( EnemyScript enemy, float x, float y )
	{
		GameObject path = enemy.transform.parent.gameObject;
		PathMarker marker = Make( "Marker", path, x, y ).AddComponent<PathMarker>();
		// pathID counts the markers now under the path, this one included, so markers are numbered
		// 0, 1, 2 in the order they are added; the second swimmer's path starts again at 0.
		marker.pathID = path.GetComponentsInChildren<PathMarker>().Length - 1;
		return marker;
	}

	//two enemies that cross the board, firing on the way
	static GameObject Swimmers()
	{
		GameObject wave = Wave( "Swimmers", 4f, false );
		// One enemy per height, each on its own path, so both run markers 0 to 2 at their own y.
		foreach( float y in new[] { 2f, -2f } )
		{
			EnemyScript enemy = Enemy( wave, "Swimmer", 10f, y, 30, enemyShot );
			PathMarker first = Marker( enemy, 6f, y );
			first.setSpeed = true;
			first.newSpeed = 3f;
			first.fireGuns = true;
			first.animate = true;
			first.triggerName = "Swim";
			Marker( enemy, 0f, y ).fireGuns = true;
			Marker( enemy, -12f, y );
		}
		return wave;
	}

	//an enemy that heals itself and circles, with spikes out and invincible on parts of the loop
	static GameObject Circler()
	{
		GameObject wave = Wave( "Circler", 5f, false );
		EnemyScript enemy = Enemy( wave, "Circler", 10f, 0f, 60, enemyShot );
		enemy.healthRegen = true;
		PathMarker entry = Marker( enemy, 5f, 0f );
		entry.setSpeed = true;
		entry.newSpeed = 4f;
		entry.fireGuns = true;
		entry.animate = true;
		entry.triggerName = "Circle";
		PathMarker top = Marker( enemy, 3f, 2f );
		top.fireGuns = true;
		top.fireWeapon = true;
		Marker( enemy, 1f, 0f ).invinceble = true;
		Marker( enemy, 3f, -2f );
		EnemyPathAI path = enemy.GetComponentInParent<EnemyPathAI>();
		path.loop = true;
		// Index 1 is the top marker's pathID; the entry marker at (5, 0) is pathID 0.
		path.firstWaypointOfLoop = 1;
		return wave;
	}

	//pickups drifting in beside a poisonous enemy, each at a height of its own
	static GameObject Pickups( string name, params Powerups.PowerupType[] types )
	{
		GameObject wave = Wave( name, 6f, false );
		for( int i = 0; i < types.Length; i++ )
		{
			// All start at x 9, spaced 2 apart in y from 3 downwards: four types give y 3, 1, -1
			// and -3.
			GameObject o = Make( types[ i ] + "Pickup", wave, 9f, 3f - 2f * i, Tags.powerup );
			o.AddComponent<PowerupScript>().myType = types[ i ];
			Body( o, 0.5f, 0.5f, false );
		}
		EnemyScript enemy = Enemy( wave, "Urchin", 10f, 0f, 20, poisonShot );
		enemy.isPoison = true;
		Marker( enemy, 4f, 0f ).fireGuns = true;
		Marker( enemy, -12f, 0f ).fireGuns = true;
		return wave;
	}

	//the boss unlocks the first sub wave set when it dies
	static GameObject Boss()
	{
		GameObject wave = Wave( "Boss", 2f, true );
		EnemyScript enemy = Enemy( wave, "Boss", 11f, 0f, 600, enemyShot );
		enemy.gameObject.AddComponent<Boss>();
		// The boss's box grows to 2 by 2, and its explosions replace the ones Enemy set with the
		// ships' pair.
		enemy.GetComponent<Collider2D>().size = new Vector2( 2f, 2f );
		enemy.explosons = Explosons( ExplosonInfoDatabase.xplosionLarge, ExplosonInfoDatabase.bubbleExploMeduim );
		enemy.unlock = true;
		enemy.unlockKey = "sub0";
		PathMarker entry = Marker( enemy, 5f, 0f );
		entry.setSpeed = true;
		entry.newSpeed = 2f;
		entry.fireGuns = true;
		Marker( enemy, 5f, 2.5f ).fireGuns = true;
		Marker( enemy, 5f, -2.5f ).fireGuns = true;
		enemy.GetComponentInParent<EnemyPathAI>().loop = true;
		return wave;
	}
}
