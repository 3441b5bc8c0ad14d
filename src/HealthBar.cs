/*
 * Clamps a value to between 0 and 1 and uses it as the Image's fill amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
	private Image healthBar;
	
	void Start ()
	{
		healthBar = GetComponent<Image>();
	}
	
	public void ChangeHealth( float value )
	{
		if(  value > 1 )
		{
			value = 1f;
		}
		else if( value < 0 )
		{
			value = 0f;
		}
		healthBar.fillAmount = value;
	}
}
