/*
 * Gathers string constants in one place so other scripts can refer to tag and object names without
 * repeating literals. Being const, each value is copied into every caller at compile time, so
 * changing one requires recompiling its users.
 */
using UnityEngine;

public class Tags : MonoBehaviour {

	public const string player = "Player";
	public const string weapon = "Weapon";
	public const string enemy = "Enemy";
	public const string gameController = "GameController";
	public const string bulletPool = "BulletPool";
	public const string gun = "Gun";
	public const string waypoint = "Waypoint";
	public const string powerupHUD = "PowerupHUD";
	public const string beamLaser = "BeamLaser";
	public const string shield = "Shield";
	public const string minnowGun = "MinnowGun";
	public const string heavyGun = "HeavyGun";
	public const string rapidFire = "RapidFire";
	public const string wave = "Wave";
	/// <summary>
	/// Name and value share this exact spelling, and string comparison is case-sensitive, so the
	/// matching name elsewhere must be spelled identically.
	/// </summary>
	public const string exploson = "Exploson";
	public const string powerup = "Powerup";
	public const string powerupHoldHUD = "PowerupHoldHUD";
	public const string score = "Score";
	public const string waveScore = "WaveScore";
	public const string highScore = "HighScore";
}
