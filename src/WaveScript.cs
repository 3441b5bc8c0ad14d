using UnityEngine;

public class WaveScript : MonoBehaviour
{
	[HideInInspector]public ExplosonsHandler  explosonsHandler;
	[HideInInspector]public GameController gameController;
	public float myWaveTime = 20f;
	public int id;
	public bool isBoss;
	private float timer;
	private EnemyScript enemyScript;
	void Start ()
	{
		enemyScript = GetComponentInChildren<EnemyScript>();
	
	}

	
	// Update is called once per frame
	void Update ()
	{
		// A normal wave removes itself after myWaveTime, which is the same time GameController
		// waits before the next spawn.
		if( !isBoss )
		{
			timer += Time.deltaTime;
			//here is the timer, so if time has passed us the exit time
			if( timer > myWaveTime )
			{
				Destroy( gameObject );
			}
		}
		//this if statement will allow us to move onto the next wave
		else if( enemyScript == null )
		{
			
			// A boss wave's timer only starts counting once its enemy has been destroyed.
			timer += Time.deltaTime;
			//here is the timer, so if time has passed us the exit time
			if( timer > myWaveTime )
			{
				Destroy( gameObject );
			}
		}
	}
}
