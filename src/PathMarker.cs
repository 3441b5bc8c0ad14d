/*
 * Component of public, Inspector-editable fields with no logic of its own.
 */
using UnityEngine;

public class PathMarker : MonoBehaviour {

	public int pathID;
	public bool fireGuns;
	public bool fireWeapon;
	public bool invinceble;
	public bool setSpeed;
	public float newSpeed;
	public bool animate;
	public string triggerName;
	public bool attackPlayer;
}
