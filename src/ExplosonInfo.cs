/*
 * Pairs an explosion pool id with a position offset from the enemy.
 */
using UnityEngine;

[System.Serializable]
public class ExplosonInfo  
{
	public Vector3  offset = new Vector3( 0, 0, 0 );
	public int explosonID = ExplosonInfoDatabase.bubbleExploSmall;





}
