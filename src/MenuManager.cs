using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// Switches menus and in-game canvases to follow the GameController state, and updates the HUD each
/// frame.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public GameObject gameControllerGameObject;
	
	public GameObject mainMenu;
	public GameObject newHighScoreDisplay;
	public GameObject optionsMenu ;
	public GameObject enemyList ;
	public GameObject pauseMenu ;
	public GameObject quitMenu ;
	
	public GameObject endgameCanvas;
	public GameObject playerIngameCanvas;
	public GameObject bossCanvas;
	
	public List<GameObject>	subs = new List<GameObject>();
	public List<GameObject> subWavesets = new List<GameObject>();

	
	//this the main event system in order to change which game objects we are selecting
	public GameObject eventObject;
	//here we set the buttons for the pause and menu so we can load this when we return to these menus
	public GameObject defaultPauseButton ;
	public GameObject defaultMainButton ;
	
	public GameObject normalWaveset;
	
	private GameController gameController;
	private HealthBar playerHealthBar;
	private PowerupBar playerPowerupBar;
	private HealthBar bossHealthBar;
	private bool inOtherMenu;
	private Text scoreText;
	private Text waveScoreText;
	private Text highScoreText;
	private EventSystem myEventSystem;
	private float newHighScoreTimer;
	public float newHighScoreShowTime = 5f;
	
	void Awake()
	{		
		playerHealthBar = playerIngameCanvas.GetComponentInChildren<HealthBar>();
		playerPowerupBar = playerIngameCanvas.GetComponentInChildren<PowerupBar>();
		bossHealthBar = bossCanvas.GetComponentInChildren<HealthBar>();
		// FindGameObjectWithTag only returns active objects, so the score texts must be active at
		// Awake.
		scoreText = GameObject.FindGameObjectWithTag( "Score" ).GetComponent<Text>();
		waveScoreText = GameObject.FindGameObjectWithTag( "WaveScore" ).GetComponent<Text>();
		highScoreText = GameObject.FindGameObjectWithTag( "HighScore" ).GetComponent<Text>();		
	}
	
	void Start()
	{
		gameController = gameControllerGameObject.GetComponent<GameController>();
		myEventSystem = eventObject.GetComponent<EventSystem>();
		playerIngameCanvas.SetActive( false );
		bossCanvas.SetActive( false );
				
		//this subs allow us to use our manifest to define what subs the player has unlocked in game
		try
		{
			// Every sub is shown first. The menu branch of Update then hides the ones that are not
			// unlocked.
			foreach( GameObject i in subs )
			{
				i.SetActive( true );
			}
		}
		catch
		{
		
		}
	}
	
	void Update()
	{
		//here we have all of the game play controls
		if( gameController.currentGameState == GameController.GameState.Play )
		{
			playerHealthBar.ChangeHealth( gameController.GetSharkHealthValue() );
			playerPowerupBar.ChangeValue( gameController.GetSharkPowerupTime() );
			scoreText.text = 	gameController.score.ToString();				
			waveScoreText.text =  gameController.currentWaveScore.ToString();
			if( gameController.currentWaveIsBoss )
			{
				bossHealthBar.ChangeHealth( gameController.GetBossHealthValue() );
				if( !bossCanvas.activeSelf ) 
				{
					bossCanvas.SetActive( true );
				}
			}//end of if statement
			else
			{
				if( bossCanvas.activeSelf ) 
				{
					bossCanvas.SetActive( false );
				}				
			}
		}//end of gameplay code

		// inOtherMenu keeps the main menu from coming back while the options or enemy list is
		// open.
		if( gameController.currentGameState == GameController.GameState.Menu  && !inOtherMenu )
		{
			//order matters here but we need this if statement so we don't reset the main menu every update
			if( !mainMenu.activeSelf ) 
			{
				mainMenu.SetActive( true );
				myEventSystem.SetSelectedGameObject(defaultMainButton);
			}
			if( bossCanvas.activeSelf ) 
			{
				bossCanvas.SetActive( false );
			}	
			if( playerIngameCanvas.activeSelf ) 
			{
				playerIngameCanvas.SetActive( false );
			}
			highScoreText.text = 	gameController.highScore.ToString();
			
			//we try to unlock the subs
			try
			{			
				for( int i = 0; i < subs.Count; i++) 
				{
					// Sub buttons match PlayerPrefs keys "sub0", "sub1" and so on by index. A
					// value of 1 means unlocked.
					if( PlayerPrefs.GetInt( "sub" + i.ToString() ) == 1 )
					{
						subs[ i ].SetActive( true );					
					}
					else
					{
					subs[ i ].SetActive( false );					
					
					}				
				}
			}
				//the catch just makes it so if we can set the subs the game doesn't crash
			catch
			{}
			//end update subs in menu			
		}//end of main menu code
		
		
		if( gameController.currentGameState == GameController.GameState.Play )
		{
			// Holding the key does not matter here: after Pause the state is no longer Play, so
			// Pause runs once.
			if( Input.GetKey( KeyCode.Escape ) || Input.GetKey( KeyCode.P )  )
			{
				Pause();
			}
			
		}
		
		// The end canvas stays up for the whole time youWin is set and is hidden once ResetGame
		// clears it.
		if( gameController.youWin )
		{ 
			playerIngameCanvas.SetActive( false );
			bossCanvas.SetActive( false );
			endgameCanvas.SetActive( true );
		}else
		{
			if( endgameCanvas.activeSelf )
			{
			endgameCanvas.SetActive( false );
			}
		}			
		// The banner shows only during GameOver. The flag is cleared after newHighScoreShowTime
		// seconds.
		if( gameController.currentGameState == GameController.GameState.GameOver && gameController.newHighScore )
		{
			newHighScoreDisplay.SetActive( true );
			newHighScoreTimer += Time.deltaTime;
			if( newHighScoreTimer > newHighScoreShowTime )
			{
				newHighScoreTimer = 0f;
				newHighScoreDisplay.SetActive( false );
				gameController.ResetNewHighScore();
			}
		} 
		
		
	}//end of update
	
	public void StartGame()
	{
		// Runs with the normal wave set count toward the high score. Sub1 sets isSub, so those
		// runs do not.
		gameController.wavesAndBosses =normalWaveset.GetComponent<WaveSet>().thisWaveSet;
		gameController.isSub = false;
		gameController.StartGame();
		playerIngameCanvas.SetActive( true );
		mainMenu.SetActive( false );
	}
	
	public  void Sub1( int setID )
	{
		try
		{
			// setID indexes subWavesets. An out-of-range value is caught, and no game starts.
			gameController.wavesAndBosses =subWavesets[ setID ].GetComponent<WaveSet>().thisWaveSet;
			gameController.isSub = true;
			gameController.StartGame();
			playerIngameCanvas.SetActive( true );
			mainMenu.SetActive( false );
		}catch	{	};
	}
	
	//this is the code to shift the sharks
	public void IndexLeft()
	{
		gameController.SetShark( false );
	}
	public void IndexRight()
	{
		gameController.SetShark( true );
	
	}
	 //this is the enemy list menu	
	public void EnemyList()
	{
		enemyList.SetActive( true );		
		mainMenu.SetActive( false );
		inOtherMenu = true;		
	}
	
	//this is the options menu
	public void Options()
	{
		optionsMenu.SetActive( true );		
		mainMenu.SetActive( false );
		inOtherMenu = true;
	}
	//this is the exit function
	public void Exit()
	{	
		Application.Quit();		
	}
	//this is the quit options menu	
	public void QuitOptions()
	{
		mainMenu.SetActive( true );		
		optionsMenu.SetActive( false );
		inOtherMenu = false;
	}
	//this is the quit enemy list menu	
	public void QuitEnemyList()
	{
		mainMenu.SetActive( true );		
		enemyList.SetActive( false );
		inOtherMenu = false;
	}
	
	//this is the pause menu
	//this makes it so we pause the game
	public void Pause()
	{
		//this pauses the actual game
		
		gameController.PauseGame();
		//this shows the pause menu image
		pauseMenu.SetActive( true );
		
		// Selecting a button lets a keyboard or gamepad move through the pause menu.
		myEventSystem.SetSelectedGameObject( defaultPauseButton );
		
	}
	
	//this makes it so we can resume the game
	public void Resume()
	{
		//here the game is unpaused
		gameController.UnpauseGame();
		//this deactivates the pause menu
		pauseMenu.SetActive( false );
	}
	
	//this takes use to the main menu
	public void MainMenu()
	{
		//so here we take the player back to the main menu if they decide to end their game
			gameController.EndGame();				
			mainMenu.SetActive( true );
			pauseMenu.SetActive( false );
			inOtherMenu = false;		
			myEventSystem.SetSelectedGameObject( defaultMainButton );
	}
	//the actual quit function
	public void QuitGame()
	{
		Application.Quit();
	}
	
	public void Cancel()
		{
			mainMenu.SetActive( true );		
			quitMenu.SetActive( false );
			inOtherMenu = false;
		}
		
	public void ResetVars()
		{
				for( int i = 0; i < subs.Count; i++) 
				{					
					// Locks every sub in the list again by writing 0 to its key.
					PlayerPrefs.SetInt("sub" + i.ToString(), 0 );
				}
		}
		
	
}//end of script
