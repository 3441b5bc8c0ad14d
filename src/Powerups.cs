/*
 * Runs one timed powerup at a time on the player and shows the active and held powerups in two HUD
 * images. Start finds the tagged child objects and Gun components, locks the alternate guns and
 * finds the HUD images. SetPowerup turns off the current powerup through ThePowerupYouWant, turns
 * on the new one and restarts the timer. Update turns the powerup off once the timer passes its
 * duration. FixedUpdate adds health for regen or removes it for poison, and Player.CheckHealth
 * then caps the result or handles death.
 */
using UnityEngine;
using UnityEngine.UI;

public class Powerups : MonoBehaviour
{
    
    /// <summary>
    /// Start matches the names BeamLaser, Shield, RapidFire and MinnowGun against child tags
    /// through ToString.
    /// </summary>
    public enum PowerupType { None, BeamLaser, Shield, RapidFire, HeavyBullet, MinnowGun, HealthRegen, Poison, Frozon};
    
    public PowerupType currentPowerup = PowerupType.None;
    /// <summary>
    /// Applied once per FixedUpdate step. At Unity's default 0.02 s fixed step, a rate of 2 adds
    /// 100 health per second.
    /// </summary>
    public int healthRegenRate = 2;
    public int poisonRate = 1;
    [HideInInspector]
    public float powerupTimer = 1f;
    [HideInInspector]
    public float powerupTime = 1f;

    public Sprite powerupSpritesNone;
    public Sprite powerupSpritesBeamLaser;
    public Sprite powerupSpritesShield;
    public Sprite powerupSpritesRapidFire;
    public Sprite powerupSpritesHeavyBullet;
    public Sprite powerupSpritesMinnowGun;
    public Sprite powerupSpritesHealthRegen;
    public Sprite powerupSpritesPoison;
    public Sprite powerupSpritesFrozon;

    private GameObject beamLaser;
    private GameObject shield;
    private GameObject minnowGun;
    private Gun heavyGun;
    private Gun rapidFire;
    private Gun gun;
    private Player player;

    private Image powerupDisplayImage;
    private Image powerupInHoldDisplayImage;

    // Use this for initialization
    void Start ()
    {
        player = GetComponent<Player>();
        
        //find the guns from children
        Transform[] guns = GetComponentsInChildren<Transform>(true);
        foreach (Transform tr in guns)
        {
            if (tr.tag == Powerups.PowerupType.BeamLaser.ToString())
            {
                beamLaser = tr.gameObject;
            }
            else if (tr.tag == Powerups.PowerupType.Shield.ToString())
            {
                shield = tr.gameObject;
            }
            else if (tr.tag == "Gun")
            {
                gun = tr.GetComponent<Gun>();
            }
            else if (tr.tag == Powerups.PowerupType.MinnowGun.ToString())
            {
                minnowGun = tr.gameObject;
            }
            else if (tr.tag == "HeavyGun")
            {
                heavyGun = tr.GetComponent<Gun>();
            }
            else if (tr.tag == Powerups.PowerupType.RapidFire.ToString())
            {
                rapidFire = tr.GetComponent<Gun>();
            }
        }

        // These start locked. RapidFire and HeavyBullet swap which of gun and these two is locked.
        rapidFire.lockGun = true;
        heavyGun.lockGun = true;

        // Each HUD object must exist with its tag when Start runs.
        powerupDisplayImage = GameObject.FindGameObjectWithTag("PowerupHUD").GetComponent<Image>();
        powerupInHoldDisplayImage = GameObject.FindGameObjectWithTag("PowerupHoldHUD").GetComponent<Image>();
    }
    
    // Update is called once per frame
    void Update ()
    {
        if (currentPowerup != PowerupType.None)
        {
            // After SetPowerup(Shield, 5) the timer starts at 0, and the powerup is turned off on
            // the first frame where it exceeds 5 seconds.
            powerupTimer += Time.deltaTime;
            if (powerupTimer > powerupTime)
            {
                powerupTimer = 1f; 
                powerupTime = 1f;
                ThePowerupYouWant(currentPowerup, false);
                currentPowerup = PowerupType.None;
            }
        }  
    }

    private void FixedUpdate()
    {
        if (currentPowerup == PowerupType.HealthRegen)
        {
            // One step can overshoot by up to healthRegenRate minus 1. Player.CheckHealth clamps
            // it back.
            if (player.health < player.startingHealth)
            {
                    player.health +=healthRegenRate;
            }
        }
        else if (currentPowerup == PowerupType.Poison)
        {
            // Has no lower bound, so poison alone can bring health to 0 and trigger the death
            // check in Player.
            player.health -=poisonRate;
        }
    }

    public void ResetPowerupDisplay()
    {
        powerupDisplayImage.sprite = powerupSpritesNone;
        powerupInHoldDisplayImage.sprite = powerupSpritesNone;
    }

    public void SetPowerup(PowerupType newPowerup, float time)
    {
        // The old powerup is turned off before the new one is turned on, because both share
        // gun.lockGun. Going from BeamLaser to RapidFire, turning off BeamLaser sets gun.lockGun
        // false, then RapidFire sets it true. If the current powerup is None, this call only
        // resets the active display.
        ThePowerupYouWant(currentPowerup, false);

        currentPowerup = newPowerup;
        ThePowerupYouWant(currentPowerup, true);
        powerupTime = time;
        powerupTimer = 0f;
    }

    /// <summary>
    /// Switches objects and gun locks for the type and sets the HUD image on activation.
    /// HealthRegen and Poison switch nothing here, because their effect lives in FixedUpdate keyed
    /// on currentPowerup.
    /// </summary>
    public void ThePowerupYouWant(PowerupType powerupType, bool active)
    {
        if (powerupType == PowerupType.BeamLaser) 
        {
            beamLaser.SetActive(active);
            gun.lockGun = active;
            if (active)
            {
                powerupDisplayImage.sprite = powerupSpritesBeamLaser;
            }
        }
        else if (powerupType == PowerupType.Shield)
        {
            // Player reads inviceble to skip weapon damage.
            player.inviceble = active;
            shield.SetActive(active);
            if (active)
            {
                powerupDisplayImage.sprite = powerupSpritesShield;
            }
        }
        else if (powerupType == PowerupType.RapidFire)
        {
            gun.lockGun = active;
            // The locks are opposite: while active, the normal gun is locked and the rapid fire
            // gun is free.
            rapidFire.lockGun = !active;
            if (active)
            {
                powerupDisplayImage.sprite = powerupSpritesRapidFire;
            }
        }
        else if (powerupType == PowerupType.MinnowGun)
        {
            minnowGun.SetActive(active);
            gun.lockGun = active;
            if (active)
            {
                powerupDisplayImage.sprite = powerupSpritesMinnowGun;
            }
        }
        else if (powerupType == PowerupType.HeavyBullet)
        {
            gun.lockGun = active;
            heavyGun.lockGun = !active;
            if (active)
            {
                powerupDisplayImage.sprite = powerupSpritesHeavyBullet;
            }
        }
        else if (powerupType == PowerupType.HealthRegen)
        {
            if (active)
            {
                powerupDisplayImage.sprite = powerupSpritesHealthRegen;
            }
        }
        else if (powerupType == PowerupType.Poison)
        {
            if (active)
            {
                powerupDisplayImage.sprite = powerupSpritesPoison;
            }
        }
        else if (powerupType == PowerupType.Frozon)
        {
            // Frozon only locks the normal gun.
            gun.lockGun = active;
            if (active)
            {
                powerupDisplayImage.sprite = powerupSpritesFrozon;
            }
        }

        // Runs for every type, None included, so any deactivation blanks the active display.
        if (!active)
        {
            powerupDisplayImage.sprite = powerupSpritesNone;
        }




    }

    /// <summary>
    /// Only changes the held-powerup image. Player keeps the held type and its duration itself.
    /// </summary>
    public void SetPowerupInHold(PowerupType powerupType)
    {
        if (powerupType == PowerupType.BeamLaser)
        {
            powerupInHoldDisplayImage.sprite = powerupSpritesBeamLaser;
        }
        else if (powerupType == PowerupType.Shield)
        {
            powerupInHoldDisplayImage.sprite = powerupSpritesShield;
        }
        else if (powerupType == PowerupType.RapidFire)
        {
            powerupInHoldDisplayImage.sprite = powerupSpritesRapidFire;
        }
        else if (powerupType == PowerupType.MinnowGun)
        {
            powerupInHoldDisplayImage.sprite = powerupSpritesMinnowGun;
        }
        else if (powerupType == PowerupType.HeavyBullet)
        {
            powerupInHoldDisplayImage.sprite = powerupSpritesHeavyBullet;
        }
        else if (powerupType == PowerupType.HealthRegen)
        {
            powerupInHoldDisplayImage.sprite = powerupSpritesHealthRegen;
        }
        else if (powerupType == PowerupType.Poison)
        {
            powerupInHoldDisplayImage.sprite = powerupSpritesPoison;
        }
        else if (powerupType == PowerupType.Frozon)
        {
            powerupInHoldDisplayImage.sprite = powerupSpritesFrozon;
        }
        else if (powerupType == PowerupType.None)
        {
            powerupInHoldDisplayImage.sprite = powerupSpritesNone;
        }
        
    }
}
