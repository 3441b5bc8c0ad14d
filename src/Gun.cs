using UnityEngine;

/// <summary>
/// Fires from the BulletPool whose id matches bulletPoolID, either on input or through autoFire,
/// which path markers set.
/// </summary>
public class Gun : MonoBehaviour 
{
	public float timer;	
	[HideInInspector]public bool lockGun;
	public bool rapidFire;
	public bool autoFire;
	public bool playSound = true;
	public float fireRate = 0.2f;
	public AudioClip shotSound;
	bool allowFire;
	[HideInInspector]public BulletPool bulletPool;
	public int bulletPoolID;
	
	
	void Start()
	{
		GameObject[] gos;

		gos = GameObject.FindGameObjectsWithTag("BulletPool");	
		foreach( GameObject i in gos )
		{
			BulletPool currBulletPool = i.GetComponent<BulletPool>();
			// If several pools share the id, the last one found is used.
			if( currBulletPool.id == bulletPoolID ) 
			{
				bulletPool = currBulletPool;
			}
		}			
	}
	
	
	void Update () 
	{	
		//if auto fire happens
		if( autoFire )
		{
			Fire();
		}//end of auto fire if statement
		
		else if( Input.GetButton ("Fire1" ) &&  rapidFire )
		{
			//this fires the gun
			Fire();			
		}//end of rapid fire if statement
		
		else if( Input.GetButtonDown( "Fire1" )  )
		{
			//this fires the gun
			Fire();			
		}//end of regular fire if statement
					
		//this timer is for the fire rate
		if( transform.position.x < 8f )
		{
			// Reloading only advances once the gun is left of x 8, so guns entering from the right
			// hold their fire.
			timer +=  Time.deltaTime;
			if( timer > fireRate )
			{
				allowFire = true;			
				// The timer is capped at fireRate, and Fire sets it back to 0.
				timer = fireRate;
			}//end of timer is greater the fire rate if state
		}//end of world space if statement
	}//end of update
	
	private void Fire()
	{
		if( allowFire && !lockGun )
		{
				//we add a bullet up here
				GameObject clone;
				clone = bulletPool.GetNext(); 				
				// Position and rotation are set before activation so the bullet starts at the
				// muzzle.
				clone.transform.position = transform.position ;
				clone.transform.rotation = transform.rotation;
				clone.SetActive( true );
				if( playSound )
				{
					AudioSource.PlayClipAtPoint( shotSound , transform.position );
				}
				allowFire = false;
				timer = 0f;
		}//end of if allow fire and gun is locked if statement
		
	}//end of fire
	
}//end of script
