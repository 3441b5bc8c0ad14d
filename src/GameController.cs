using UnityEngine;

/// <summary>
/// Runs the game states, spawns waves from wavesAndBosses and tracks the wave, total and saved high
/// scores.
/// </summary>
public class GameController : MonoBehaviour
{
	//we gamestates	
	public enum GameState
	{
		Menu =0,	//0
		Play = 1,	//1
		Pause = 2,	//2
		GameOver = 3, //3 
	}
	public GameState currentGameState;
	
	//the explosonmanagergameobject
	public GameObject explosonManagerGameObject;
	[HideInInspector]public GameObject player;	
	
	public GameObject[] sharkList;
	private int playerIndex;
	
	public WaveList[] wavesAndBosses;
	[HideInInspector]public bool currentWaveIsBoss;
	public float timeToWaitAtGameOver = 5f;
	private float gameOverTimer;
	public bool youWin;
	public float endSceneTime = 10f;
	private float endTimer;
	private ExplosonsHandler explosonsHandler;
	
	
	[HideInInspector]public Player playerScript;	
	//this is the enemy script of the boss
	private EnemyScript currentBossScript;
	
	//this is the score for the game
	public bool newHighScore;
	public int score;
	public int currentWaveScore;
	public int highScore;
	public bool isSub;
	
	//this is the index of the current wave
	public int currentWave;
	//this is the timer
	private float waveTimer;
	
	void Start () 
	{										
		try
		{
			highScore = PlayerPrefs.GetInt("highScore", 100);							
		}
		catch{ highScore = 100; }		
		endTimer = endSceneTime;
		explosonsHandler = explosonManagerGameObject.GetComponent<ExplosonsHandler>();
	}



	void Update () 
	{
		if (currentGameState == GameState.Play)
		{
			//this decrements the wave spawn timer
			//this if statement the enemy wave spawner
			//will only spawn a wave if the boss isn't up and we aren't out of waves to spawn
			//so this code spawns the waves at the designated timer
			waveTimer -= Time.deltaTime;
			// waveTimer starts at 0, so the first wave spawns on the first Play frame. Each later
			// wave waits for the previous wave's myWaveTime.
			if( waveTimer < 0 && !currentWaveIsBoss && !youWin  )
			{									
				//here we get what we need from the wave set
				score += currentWaveScore;
				currentWaveScore = 0;
				WaveList waveChoice = wavesAndBosses[ currentWave ];
				
				///here we get the game object for that wave this a random wave currently
				GameObject tempWaveGameObject = (GameObject)Instantiate( 
				waveChoice.waves[ Random.Range( 0,   waveChoice.waves.Length ) ]	);
				//we also find the script
				WaveScript tempWaveScript = tempWaveGameObject.GetComponent<WaveScript>();
				
				tempWaveScript.explosonsHandler = explosonsHandler; 
				tempWaveScript.gameController = this;
				
				//here we set the timer
				waveTimer = tempWaveScript.myWaveTime;
				//this if statement checks for a boss wave
				if( tempWaveScript.isBoss )
				{	
					// No new wave spawns while a boss is up. The boss's EnemyScript reads as null
					// once it is destroyed.
					currentWaveIsBoss = true;
					currentBossScript = tempWaveGameObject.GetComponentInChildren<EnemyScript>();
				
				}//end of is boss if statement
				//here we up the current wave
				currentWave ++;					
			}//end of
		
			//this if statement checks if the boss has died
			//here we reset the bool of current wave is boss
			if( currentWaveIsBoss && currentBossScript == null )
			{			
				//here we set some vars
				currentWaveIsBoss = false;
				// currentWave was incremented when the wave spawned, so this is true only when the
				// boss came from the last entry.
				if( currentWave == wavesAndBosses.Length )
				{
					CheckForHighScore();
					youWin = true;
				}
			
			}
			//this determines wether the player has lost the game or not and allows us to go back to the menu
			if( playerScript.health <= 0 )
			{
			CheckForHighScore();
				currentGameState = GameState.GameOver;		
				playerScript.mayDestroySelf = true;
			}//end of lose
		}else if( currentGameState == GameState.GameOver )
		{
				gameOverTimer -= Time.deltaTime;
				if( gameOverTimer < 0 )
				{
					currentGameState = GameState.Menu;
					ResetGame();
				}
			}//end of if game state lose
		else if(currentGameState == GameState.Menu)
		{
			//this code lets us reset the high score
			if( Input.GetKey( KeyCode.U ) && Input.GetKey( KeyCode.O ) )
			{
				ResetHighScore(); 
			}
		
		}//end of if game state main menu


		// Setting GameOver also lets the branch above count down gameOverTimer. Whichever of
		// timeToWaitAtGameOver and endSceneTime is shorter ends the win screen.
		if( youWin )
			{
				currentGameState = GameState.GameOver; 
				endTimer -= Time.deltaTime;
				if( endTimer < 0 )
				{
					ResetGame();
					currentGameState = GameState.Menu; 
					}//end of endtimer if statement
			}//end of you win
	}//end of update
	
	
	//resets the high score
	public void ResetHighScore()
	{
	
		highScore = 100;
		PlayerPrefs.SetInt("highScore" , 100 );
	}
	
	
	public void StartGame() 
	{
		currentGameState = GameState.Play;
		// Restores normal time in case the last run ended while paused.
		Time.timeScale = 1f;
		player = (GameObject)Instantiate( sharkList[ playerIndex ] );
		playerScript = player.GetComponent<Player>();
		playerScript.explosonsHandler = explosonsHandler;
		gameOverTimer = timeToWaitAtGameOver;		
	}//end of start game


	public void PauseGame()
	{
		currentGameState =  GameState.Pause;
		// A time scale of 0 stops deltaTime timers and physics steps, which freezes waves, guns
		// and enemies.
		Time.timeScale = 0F;
	}

	public void UnpauseGame()
	{
		currentGameState =   GameState.Play;
		Time.timeScale = 1F;
	}

	//this function alows us to end the game 
	public void EndGame()
	{
		Time.timeScale = 1f;
		CheckForHighScore();
		currentGameState = GameState.Menu;
		Destroy( player );
		ResetGame();
	}//end of end game
	
	
	
	
	
	
	//this function adds to the player score
	public void Score()
	{
		if( !currentWaveIsBoss )
		{
		currentWaveScore += 100;
		}else
		{
			// Each enemy is worth 100, or 10000 while a boss wave is running.
			currentWaveScore += 10000;			
		}
	}//end of score
	
	public void CheckForHighScore()
	{
			
		// The last wave's points reach the score here, as no next wave spawns to add them.
		score += currentWaveScore;
		currentWaveScore = 0;
		// Runs started from a sub wave set (isSub) never change the saved high score.
		if( score > highScore && !isSub )
		{
			highScore = score;
			newHighScore = true;
			PlayerPrefs.SetInt("highScore" , highScore );
		}
	}
	
	public void ResetNewHighScore()
	{
		newHighScore = false;
	}
	
	
	public void SetShark( bool moveRight )
	{
		if( moveRight )
		{
			// With three sharks, moving right from 2 wraps to 0, and moving left from 0 wraps to
			// 2.
			if( playerIndex >= sharkList.Length -1 )
			{
				playerIndex = 0;
			}
			else
			{
				playerIndex++;
			}
		}else
		{
			if( playerIndex == 0 )
			{
				playerIndex = sharkList.Length -1;
			}
			else
			{
				playerIndex--;
			}
		}
	}//end of set shark
	
		//resets the game
		private void ResetGame()
		{
			currentWave = 0;
			// Set to zero so the first wave of the next run spawns at once.
			waveTimer = 0;
			endTimer = endSceneTime;
			currentWaveIsBoss = false;
			youWin = false;
			score = 0;
			currentWaveScore = 0;
			
			try
				{
					
					//this code destroies the waves
					GameObject [] waveGameObjects = GameObject.FindGameObjectsWithTag( "Wave" );
					foreach( GameObject i in waveGameObjects )
					{
						Destroy( i );
					} 
					GameObject [] bullets = GameObject.FindGameObjectsWithTag( "Weapon" );
					foreach( GameObject i in bullets )
					{
						i.SetActive( false );
					}
					GameObject [] explosons = GameObject.FindGameObjectsWithTag( "Exploson" );
					foreach( GameObject i in explosons )
					{
						i.SetActive( false );
					}		
					
					if( player != null )
					{			
						// The powerup display is reset through playerScript before the player
						// object is destroyed.
						playerScript.myPowerups.ResetPowerupDisplay();
						Destroy( player.gameObject );
					}
			
				}
				catch
				{}
		
		}//end of resat game
		
		public float GetSharkHealthValue()
		{
			if( playerScript != null )
			{
				// 1000 health fills the bar, so 750 health gives 0.75.
				return playerScript.health / 1000f;					
			}
			else
			{
				return 1f;
			}
		}//end of get shark health
		
		public float GetBossHealthValue()
		{
			if( currentBossScript != null )
			{
				// startingHealth is a float, so this divides as floats: 2500 of 10000 gives 0.25.
				return currentBossScript.health / currentBossScript.startingHealth;					
			}
			else
			{
				return 1f;
			}
		}//end of get boss health
		
		public float GetSharkPowerupTime()
		{
			if( playerScript != null )
			{
				// A powerupTimer of 2.5 with a powerupTime of 10 gives 0.75. PowerupBar clamps any
				// result outside 0 to 1.
				return 1 - playerScript.myPowerups.powerupTimer / playerScript.myPowerups.powerupTime;					
			}
			else
			{
				return 0f;
			}
		}//end of get shark powerup time

}//end of game controller
