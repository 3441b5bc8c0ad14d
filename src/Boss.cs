/*
 * Copies the boss's health into startingHealth in Start; Update is empty.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
	public int startingHealth;
	public int health = 100000;

	void Start ()
	{
		startingHealth = health;
	}


	void Update ()
	{

	}
}
