/*
 * Menu tests call MenuManager's button methods directly and check which menu objects end up
 * active, which ship a run starts with, what survives a Restart on the same prefs file, and when
 * the music starts a clip.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MenusOpenOverTheMainMenuAndCloseBackToIt()
	{
		// The saved high score appears in the menu text after one frame.
		PlayerPrefs.SetInt( "highScore", 700 );
		Frame();
		Assert.Equal( "700", scene.highScore.text );
		Menu.Options();
		Wait( 0.1f );
		Assert.True( Menu.optionsMenu.activeSelf );
		Assert.False( Menu.mainMenu.activeSelf );
		Menu.QuitOptions();
		Assert.True( Menu.mainMenu.activeSelf );
		Assert.False( Menu.optionsMenu.activeSelf );
		Menu.EnemyList();
		Wait( 0.1f );
		Assert.True( Menu.enemyList.activeSelf );
		Assert.False( Menu.mainMenu.activeSelf );
		Menu.QuitEnemyList();
		Assert.True( Menu.mainMenu.activeSelf );
		Assert.False( Menu.enemyList.activeSelf );
		//the main menu's quit button opens the quit menu
		Menu.mainMenu.SetActive( false );
		Menu.quitMenu.SetActive( true );
		Menu.Cancel();
		Assert.True( Menu.mainMenu.activeSelf );
		Assert.False( Menu.quitMenu.activeSelf );
		Menu.Exit();
		Assert.True( Application.hasQuit );
		Restart();
		Menu.QuitGame();
		Assert.True( Application.hasQuit );
	}

	[Fact]
	public void ShipChoiceWrapsRoundTheListAndStartsTheChosenShip()
	{
		Frame();
		// IndexLeft must wrap round to Mako, and IndexRight, after the return to the menu, must
		// give Hammerhead.
		Menu.IndexLeft();
		Menu.StartGame();
		Frame();
		Assert.Equal( "Mako", Game.player.name );
		Menu.MainMenu();
		Frame();
		Menu.IndexRight();
		Menu.StartGame();
		Frame();
		Assert.Equal( "Hammerhead", Game.player.name );
	}

	[Fact]
	public void HighScoreAndUnlockedSubsOutlastARestart()
	{
		Play( scene.boss );
		Assert.False( Menu.subs[ 0 ].activeSelf );
		Enemies()[ 0 ].health = 0;
		Wait( 6.2f );
		Assert.Equal( GameController.GameState.Menu, Game.currentGameState );
		Assert.True( Menu.subs[ 0 ].activeSelf );
		// U and O are held together for one frame before the program is started again on the same
		// prefs file.
		Press( "U", "O" );
		Restart();
		Frame();
		Assert.Equal( "100", scene.highScore.text );
		Assert.True( Menu.subs[ 0 ].activeSelf );
		// ResetVars clears the saved unlocks, so after the next restart sub 0 is hidden again.
		Menu.ResetVars();
		Restart();
		Frame();
		Assert.False( Menu.subs[ 0 ].activeSelf );
	}

	[Fact]
	public void MusicStartsARandomClipWheneverNoneIsPlaying()
	{
		Frame();
		string first = Assert.Single( AudioSource.played );
		AudioSource.played.Clear();
		// A ThemeDeep clip is taken to last 30 seconds and the other clip 40: at 0.1 short of its
		// end nothing new plays, and at 0.1 past it a new clip has started.
		Wait( first == "ThemeDeep" ? 29.9f : 39.9f );
		Assert.Empty( AudioSource.played );
		Wait( 0.2f );
		Assert.Single( AudioSource.played );
	}
}
