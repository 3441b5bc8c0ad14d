using UnityEngine;


/// <summary>
/// Moves along the direction EnemyPathAI sets and takes weapon damage. At zero health it scores,
/// explodes and is destroyed.
/// </summary>
public class EnemyScript : MonoBehaviour 
{
	//here are all of the explosons in this enemy
	public ExplosonInfo[] explosons = new ExplosonInfo[ 1 ];

	public AudioClip myClip;
	
	public bool inviceble;
	//if this enemy regeans her	health
	public bool healthRegen;
	//if the weapons count as poison, only affects the sharks
	public bool isPoison;
	//if we should destroy this game object when we ram into stuff
	public bool destroyOnHit;
	//this tells if we should unlock stuff in the game when this enemy is defeated
	public bool unlock;
	
	//here we put the unlock key for the prefs manager
	public string unlockKey = string.Empty;
	
	public int health = 10;
	[HideInInspector]public float startingHealth;
	
	public float speed = 5f;
	[HideInInspector]public Vector2 direction = new Vector2( -1, 0 );

	private ExplosonsHandler explosonsHandler;
	[HideInInspector]public GameController gameController;
	Rigidbody2D rigidbody2d;

	/// <summary>
	/// GameController assigns the WaveScript fields right after Instantiate, and Start runs later,
	/// so they are already set here. The enemy must sit under a WaveScript.
	/// </summary>
	void Start ()
	{
		//we get what we need
		rigidbody2d = GetComponent<Rigidbody2D>( );	
		startingHealth = health;
		explosonsHandler = GetComponentInParent<WaveScript>().explosonsHandler;
		gameController = GetComponentInParent<WaveScript>().gameController;
	}


	
	void Update ()
	{
		if( health <= 0 )
		{
			// unlockKey is stored as 1. MenuManager reads "sub" plus an index, so unlocking a sub
			// needs a key in that form.
			if( unlock )

				{
					PlayerPrefs.SetInt( unlockKey, 1 );
				}
			gameController.Score();
			
			//this is a list of the exploson id's withtheir offsets for when we explode
			for( int i = 0; i < explosons.Length; i++ )
			{
				GameObject tempExploson;
				tempExploson = explosonsHandler.GetExploson( explosons[ i ].explosonID );
			
				
				tempExploson.transform.position = transform.position + explosons[ i ].offset;
				tempExploson.SetActive( true );
			}
			
			//this plays a sound at the locationh of death though this could be done better
			AudioSource.PlayClipAtPoint( myClip , transform.position );			
			
			// The sound plays through a separate temporary object, so destroying this one does not
			// cut it off.
			Destroy( gameObject );
		}//end of if health less than or equal 0
		
	}//end of update

	void FixedUpdate ()
	{
		//here we move the enemy
		rigidbody2d.velocity = new Vector2(direction.x * speed , direction.y * speed );
		// Regeneration adds 1 per physics step. At a 0.02 s step that is 50 health per second.
		if( healthRegen && health < startingHealth )
		{
			health ++;
		}
	}//end of FixedUpdate

	//this function damages the enemy on contact with a weapon
	void OnTriggerStay2D ( Collider2D coll )
	{
		// This fires on every physics step of contact. Health may drop below zero, and Update
		// handles that.
		if( coll.tag == "Weapon" )
		{
			//we only accept hits once the enemy is within range
			if( this.transform.position.x < 9f ) 
			{
				Weapon weaponScript = coll.transform.GetComponent<Weapon>();
				//we only accept hits from player made weapons
				if( weaponScript.isEnemyWeapon == false )
				{
					//if inviceble the enemy takes no damage
					if( !inviceble )
					{
						health -= weaponScript.damage ;
					}
					//this function makes this game object inactive
					weaponScript.SelfDestruct( false );
				}//end of if no enemy weapons
			}//end of poition if statement
		}//end of weapon tag if statement
		
	}//end of OnTriggerStay2D
	

}//end of script
