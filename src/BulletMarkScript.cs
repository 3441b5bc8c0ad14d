/*
 * Each time the object is enabled it restarts the "Explode" animation, if it has an Animator, and
 * hides itself after killTime seconds.
 */
using UnityEngine;

public class BulletMarkScript : MonoBehaviour 
{
	private float timer;
	public float killTime = 0.5f;
	private Animator anim;
	
	void OnEnable()
	{
		anim = GetComponent<Animator>();
		if( anim != null )
		{
			anim.Play("Explode", 0, 0);
		}
		timer = 0f;
	}
	
	void Update()
	{
		timer += Time.deltaTime;
		
		if( timer > killTime )
		{
			gameObject.SetActive(false);
		}
	}
}
