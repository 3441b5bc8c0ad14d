using UnityEngine;

/// <summary>
/// A shot that a Gun takes from a BulletPool, or a weapon that stays on its ship (speed 0). A shot
/// travels along its facing and goes back to its pool once it leaves the play area.
/// </summary>
public class Weapon : MonoBehaviour
{
	public bool isEnemyWeapon;
	public int damage = 10;
	public bool isPoison;
	public float speed = 10f;
	private Rigidbody2D rigidbody2d;

	void Start ()
	{
		rigidbody2d = GetComponent<Rigidbody2D>( );
	}

	void FixedUpdate ()
	{
		rigidbody2d.velocity = new Vector2( transform.right.x, transform.right.y ) * speed;
	}

	void Update ()
	{
		//the play area is wider than the board and than where enemies start to take hits
		if( transform.position.x > 10f || transform.position.x < -10f || transform.position.y > 6f || transform.position.y < -6f )
		{
			SelfDestruct( false );
		}
	}

	/// <summary>
	/// Makes this game object inactive, which puts a pooled shot back into its pool. Every caller
	/// passes false.
	/// </summary>
	public void SelfDestruct( bool destroy )
	{
		gameObject.SetActive( false );
	}
}
