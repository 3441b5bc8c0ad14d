using UnityEngine;
using System.Collections.Generic;

public class BulletPool : MonoBehaviour 
{	
	//the game object for the pool
	public GameObject bullet	;	
	//the number to start this pool with
	public int numberToStartWith = 100;
	//the id of the pool, this is so the enemies can have the right pool
	public int id;	
	public int debugeNum;
	//the current index which determening witch bullet to sent out
	private int currentIndex;
	//here is the pool it's self
	private List< GameObject > pool = new List<GameObject> ();

	void Start ()
	{
		for (int i = 0; i < numberToStartWith; i ++)
		{
			GameObject bulletClone;
			
			bulletClone = (GameObject)Instantiate( bullet );
			bulletClone.SetActive( false );
			pool.Add( bulletClone ); 
			debugeNum ++;
		}//end of for loop		
	}//end of start


	/// <summary>
	/// Hands out bullets in turn. numberToStartWith must be at least 1, or there is no element to
	/// return.
	/// </summary>
	public GameObject GetNext ( )
	{
		GameObject selectedBullet;
		selectedBullet = pool[ currentIndex ];	
		currentIndex ++;		

		// With 100 bullets, the index is 100 after bullet 99 is handed out. If bullet 0 is still
		// active, a new bullet is added there and returned next. Otherwise the index wraps to 0.
		if( currentIndex >= pool.Count )
		{
					
			if( pool[0].activeSelf == true )
			{
				GameObject bulletClone;
			
				bulletClone = (GameObject)Instantiate( bullet );
				bulletClone.SetActive( false );
				pool.Add( bulletClone ); 
				debugeNum ++;
			}else
			{
				currentIndex = 0;
			}
		}//end of if index greater than or equal to pool count
		return selectedBullet;		
	}//end of get next bullet
}
