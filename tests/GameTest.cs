using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Builds the program's scene on a PlayerPrefs file of its own and drives it as the program does:
/// frames, input, and the MenuManager calls that the buttons make.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();
	protected Scene scene;

	protected GameTest()
	{
		Restart();
	}

	public void Dispose()
	{
		File.Delete( prefs );
	}

	protected GameController Game
	{
		get { return scene.gameController; }
	}

	protected MenuManager Menu
	{
		get { return scene.menuManager; }
	}

	protected Player Ship
	{
		get { return Game.playerScript; }
	}

	//a new start of the program on the same PlayerPrefs file
	protected void Restart()
	{
		Engine.Reset();
		PlayerPrefs.path = prefs;
		scene = Scene.Build();
	}

	protected static void Wait( float seconds )
	{
		Program.Wait( seconds );
	}

	protected static void Frame()
	{
		Program.Wait( Program.frameTime );
	}

	protected static void Press( params string[] names )
	{
		Array.ForEach( names, Input.Press );
		Frame();
		Array.ForEach( names, Input.Release );
	}

	//runs frames until the condition holds, ten seconds at most
	protected static void WaitUntil( Func<bool> condition )
	{
		for( int i = 0; i < 600 && !condition(); i++ )
		{
			Frame();
		}
		Assert.True( condition() );
	}

	//starts a normal run on a wave set of these waves, one a slot
	protected void Play( params GameObject[] waves )
	{
		scene.normalSet.thisWaveSet = waves.Select( w => new WaveList { waves = new[] { w } } ).ToArray();
		Frame();
		Menu.StartGame();
		Frame();
	}

	protected static GameObject[] Tagged( string tag )
	{
		return GameObject.FindGameObjectsWithTag( tag );
	}

	protected static string[] Names( string tag )
	{
		return Tagged( tag ).Select( o => o.name ).ToArray();
	}

	protected static GameObject[] Shots( string name )
	{
		return Tagged( Tags.weapon ).Where( o => o.name == name ).ToArray();
	}

	protected static EnemyScript[] Enemies()
	{
		return Tagged( Tags.enemy ).Select( o => o.GetComponent<EnemyScript>() ).ToArray();
	}

	protected static BulletPool Pool( int id )
	{
		return Tagged( Tags.bulletPool ).Select( o => o.GetComponent<BulletPool>() ).Single( p => p.id == id );
	}

	//a shot from the pool with this id, placed where the target is
	protected static GameObject Shoot( int poolID, Component target )
	{
		GameObject shot = Pool( poolID ).GetNext();
		shot.transform.position = target.transform.position;
		shot.SetActive( true );
		Wait( 0.05f );
		return shot;
	}
}
