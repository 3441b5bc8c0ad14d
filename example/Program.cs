using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene, runs frames of 1/60 s and takes typed commands, one a line,
/// for keys, buttons and clicks on the menus' buttons. A status line follows each command.
/// </summary>
public static class Program
{
	public const float frameTime = 1f / 60f;
	static readonly string[] inputs = { "Fire1", "Fire2", "P", "Escape", "U", "O" };

	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.path = Environment.GetEnvironmentVariable( "PLAYER_PREFS" ) ?? "PlayerPrefs.txt";
		Scene scene = Scene.Build();
		Wait( frameTime );
		Console.WriteLine( scene.Status() );
		string line;
		while( !Application.hasQuit && ( line = Console.ReadLine() ) != null )
		{
			string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			if( words.Length > 0 )
			{
				Console.WriteLine( Command( scene, words[ 0 ], words.Skip( 1 ).ToArray() ) ?? scene.Status() );
			}
		}
	}

	/// <summary>
	/// Runs one command. Returns what is wrong with it, or null once it has run.
	/// </summary>
	static string Command( Scene scene, string command, string[] names )
	{
		float value;
		if( command == "click" )
		{
			//a button is pressed only while it shows
			string name = string.Join( " ", names );
			(GameObject button, Action click) found;
			if( !scene.buttons.TryGetValue( name, out found ) )
			{
				return "unknown button: " + name;
			}
			if( !found.button.activeInHierarchy )
			{
				return "button not showing: " + name;
			}
			found.click();
			Wait( frameTime );
		}
		else if( command == "press" || command == "hold" || command == "release" )
		{
			if( names.Length == 0 || names.Any( n => !inputs.Contains( n ) ) )
			{
				return "unknown key or button: " + string.Join( " ", names ) + " (" + string.Join( ", ", inputs ) + ")";
			}
			Array.ForEach( names, command == "release" ? Input.Release : Input.Press );
			if( command == "press" )
			{
				Wait( frameTime );
				Array.ForEach( names, Input.Release );
			}
		}
		else if( command == "axis" )
		{
			if( names.Length != 2 || ( names[ 0 ] != "Horizontal" && names[ 0 ] != "Vertical" ) || !float.TryParse( names[ 1 ], out value ) )
			{
				return "usage: axis Horizontal|Vertical VALUE";
			}
			Input.SetAxis( names[ 0 ], value );
		}
		else if( command == "wait" )
		{
			if( names.Length != 1 || !float.TryParse( names[ 0 ], out value ) )
			{
				return "usage: wait SECONDS";
			}
			Wait( value );
		}
		else
		{
			return "unknown command: " + command + " (click, press, hold, release, axis, wait)";
		}
		return null;
	}

	/// <summary>
	/// Runs frames for that much game time, or until the game quits.
	/// </summary>
	public static void Wait( float seconds )
	{
		for( int i = (int)Math.Round( seconds / frameTime ); i > 0 && !Application.hasQuit; i-- )
		{
			Engine.Frame( frameTime );
		}
	}
}
