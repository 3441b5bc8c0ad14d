/*
 * Clamps a value to between 0 and 1 and sets it as the fill of the Image found in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupBar : MonoBehaviour 
{
	private Image powerupBar;
	
	void Awake () 
	{
		powerupBar = GetComponent<Image>();
	}

	public void ChangeValue( float value )
	{
		if(  value > 1 )
		{
			value = 1f;
		}
		else if( value < 0 )
		{
			value = 0f;
		}
		powerupBar.fillAmount = value;
	}

}
