using UnityEngine;

public class PowerupScript : MonoBehaviour 
{	

	public Powerups.PowerupType myType;	
	private Rigidbody2D rigidbody2d;
	public float myTime = 10f;
	public float speed = 3f;

	void Start ()
	{
		rigidbody2d = GetComponent<Rigidbody2D>( );			
	}//end of start

	void FixedUpdate ()
	{	
		// Velocity is reassigned every physics step, so the powerup drifts left at a constant
		// speed whatever it touches.
		rigidbody2d.velocity = new Vector2( -speed , 0  );	
	}//end of fixd update
		
	void OnTriggerEnter2D ( Collider2D coll )
	{
		if( coll.tag == "Weapon" )
		{						
						
		}
	}//end of collision detect

}
