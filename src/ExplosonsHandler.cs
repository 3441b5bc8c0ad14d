/*
 * Matches the tagged bullet pools to four explosion sizes by id when Start runs, then hands out
 * the next pooled object for a requested id. Start has to run before GetExploson is called,
 * because until then the pool fields have not been set.
 */
using UnityEngine;

public class ExplosonsHandler : MonoBehaviour
{
	private BulletPool explosonPoolSmall;
	private BulletPool explosonPoolMeduim;
	private BulletPool explosonPoolLarge;
	private BulletPool explosonPoolExtraLarge;
	
	void Start ()
	{
		// A pool whose id matches none of the four constants is ignored, and a later pool with the
		// same id replaces an earlier one.
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag( "BulletPool" );
		
		foreach( GameObject i in gameObjects )
		{
			BulletPool bulletPool = i.GetComponent<BulletPool>();
			if( bulletPool.id == ExplosonInfoDatabase.bubbleExploSmall )
			{
				explosonPoolSmall = bulletPool;
			}
			else if( bulletPool.id == ExplosonInfoDatabase.bubbleExploMeduim )
			{
				explosonPoolMeduim = bulletPool;
			}							
			else if( bulletPool.id == ExplosonInfoDatabase.bubbleExploLarge )
			{
				explosonPoolLarge = bulletPool;
			}
			else if( bulletPool.id == ExplosonInfoDatabase.xplosionLarge )
			{
				explosonPoolExtraLarge = bulletPool;
			}
						
		}

	}//end of explosons hanlder

	public GameObject GetExploson( int id )
	{
		if( id == ExplosonInfoDatabase.bubbleExploSmall )
		{
			return explosonPoolSmall.GetNext();
		}
		else if( id == ExplosonInfoDatabase.bubbleExploMeduim )
		{
			return explosonPoolMeduim.GetNext();
		}
		else if( id == ExplosonInfoDatabase.bubbleExploLarge )
		{
			return explosonPoolLarge.GetNext();
		}
		else if( id == ExplosonInfoDatabase.xplosionLarge )
		{
			return explosonPoolExtraLarge.GetNext();
		}
		else
		{
			// Any unknown id falls back to the small pool, so a caller always gets an object.
			return explosonPoolSmall.GetNext();
		}
	}
}
