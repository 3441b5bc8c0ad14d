using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Steers the child EnemyScript from marker to marker and applies each marker's settings when the
/// enemy reaches it.
/// </summary>
public class EnemyPathAI : MonoBehaviour
{										
	//the bool to make the enemy use or not use the can be useful to loop it
	public bool loop;
	public bool willFollowPlayer;
	private EnemyScript enemy;
	private Gun[] enemyGuns;
	private Weapon[] enemyWeapons;
	private Animator anim;
	//the first waypoint of the loop, don't set this to 0 if the intro will only last a few
	//waypoints or the enemy will skip the first waypoints
	public int firstWaypointOfLoop = 1;
	public int nextWaypoint;
	public float waypointRange = 1f;
	private List<PathMarker> pathMarkers = new List<PathMarker>();

	//we get everything we need for this script the moment the game starts
	void Awake ()
	{										
        enemy = GetComponentInChildren<EnemyScript>();
		anim = enemy.gameObject.GetComponent<Animator>();
				
    }



	void Start ()
	{
		enemyGuns = enemy.gameObject.GetComponentsInChildren<Gun>();
		// Inactive weapons are included because markers switch them on and off. Guns are only
		// found if they are active.
		enemyWeapons = enemy.gameObject.GetComponentsInChildren<Weapon>( true );
        PathMarker[] tempPathMarkers = GetComponentsInChildren<PathMarker>();

        // The list is filled with nulls first so markers can be placed by pathID. pathID values
        // must run from 0 to count-1, each used once.
        for (int i = 0; i < tempPathMarkers.Length; i++)
        {
            pathMarkers.Add(null);
        }
        //this puts the path points in the right order so the path folows the inteded waypoints
        for (int i = 0; i < tempPathMarkers.Length; i++)
        {
            pathMarkers[tempPathMarkers[i].pathID] = tempPathMarkers[i];
        }
		
	}






	void Update ()
	{    
		//we most have a enemy script other wise there will be errors
		if(enemy != null)
		{
			//small distance var
			float whaiPointDistance = 10f;
			//vecters needed
			Vector2 nextWaypointPosition;
			Vector2 thisPosition;
			Vector2 dir;
			int iCount;
			int i;

			//this set the target vecter 2 to the next waypoint
			nextWaypointPosition = new Vector2( pathMarkers[ nextWaypoint ].transform.position.x  , pathMarkers[ nextWaypoint ].transform.position.y );
			//this set this enemies vector 2 position
			thisPosition = new Vector2( enemy.transform.position.x  , enemy.transform.position.y );  
			//this gets the directon to the next waypoint
			dir = nextWaypointPosition - thisPosition;			
	       	// Normalized so that EnemyScript.speed alone sets how fast the enemy moves.
	       	dir.Normalize();	
			//we set the direction so the enemy knows where to move
			enemy.direction = dir;    	
		
					
			//now we figure out the distance to the waypoint					
			whaiPointDistance = Vector2.Distance(new Vector2( enemy.transform.position.x  , enemy.transform.position.y )  ,new Vector2( pathMarkers[ nextWaypoint ].transform.position.x, pathMarkers[ nextWaypoint ].transform.position.y )) ; 			
			
			//if we are within waypoint range then we do the waypoint commands
			if( whaiPointDistance < waypointRange )
			{
				// On arrival the marker's speed, animation trigger, gun autofire, weapon
				// activation and invincibility are applied before the index advances.
				if( nextWaypoint < pathMarkers.Count )
				{
					if( pathMarkers[ nextWaypoint ].setSpeed ) 					
					{
						 enemy.speed = pathMarkers[ nextWaypoint ].newSpeed;	
					}
					if( pathMarkers[ nextWaypoint ].animate && anim != null )
					{
						anim.SetTrigger( pathMarkers[ nextWaypoint ].triggerName );
					}
					
					if( enemyGuns != null )
					{
						for( iCount = 0; iCount < enemyGuns.Length; iCount++)
						{
							enemyGuns[ iCount ].autoFire = pathMarkers[ nextWaypoint ].fireGuns;
						}
					}
					
					if( enemyWeapons != null )
					{
						for( i = 0; i < enemyWeapons.Length; i++ )
						{
							enemyWeapons[ i ].gameObject.SetActive( pathMarkers[ nextWaypoint ].fireWeapon );
						}	
					}
					
					enemy.inviceble = pathMarkers[ nextWaypoint ].invinceble ;
				}

				// With 5 markers and firstWaypointOfLoop 1 the order is 0,1,2,3,4,1,2,... Without
				// loop the index stays on the last marker.
				if( nextWaypoint >= pathMarkers.Count - 1 && loop )
				{
					//the if statement here allows you to set the first waypoint of the loop so the path can skip weird points
					nextWaypoint = firstWaypointOfLoop;

				}//this if statement is part of the looping commands
				else if( nextWaypoint < pathMarkers.Count - 1 ) 
				{
					nextWaypoint++;
				}  
			}//we end the waypoint distance if
			
		}//end of the if enemy isn't null
	}//end of update
}//end of script
