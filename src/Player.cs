/*
 * Reads movement input each frame into a velocity that FixedUpdate hands to the Rigidbody2D, then
 * clamps the position to a fixed rectangle. Weapon triggers and enemy collisions lower health, and
 * a collected powerup is held until Fire2 passes it to the sibling Powerups component. That
 * component also changes health during regen and poison. CheckHealth floors health at zero, caps
 * it at startingHealth, and destroys the object with explosions and a sound when mayDestroySelf is
 * set.
 */
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class Player : MonoBehaviour
{
    public int health = 100;
    public bool inviceble;
    public AudioClip myClip;
    public Vector2 speed = new Vector2(5f, 10f);
    /// <summary>
    /// Written in Update by Movement and applied in FixedUpdate, so input is read every frame but
    /// used at the physics rate.
    /// </summary>
    private Vector2 velocity = Vector2.zero;
    public ExplosonInfo[] explosons;
    [HideInInspector]
    public int startingHealth;
    [HideInInspector]
    public bool mayDestroySelf;
    [HideInInspector]
    public ExplosonsHandler explosonsHandler;
    private Rigidbody2D rigidbody2d;
    private SpriteRenderer sprite;
    [HideInInspector]
    public Powerups myPowerups;
    private bool dead;
    private Powerups.PowerupType powerupTypeInHold = Powerups.PowerupType.None;
    private float powerupTimeInHold;
    public float reading;

    private void Awake()
    {
        // Fetched in Awake rather than Start, so the reference exists before any Start method
        // runs.
        myPowerups = GetComponent<Powerups>();
    }

    // Use this for initialization
    void Start () {
        rigidbody2d = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
        // The inspector value of health becomes the cap that CheckHealth enforces and the limit
        // that health regen stops at.
        startingHealth = health;
    }
    
    // Update is called once per frame
    void Update () {
        Movement();
        CheckHealth();
        if (Input.GetButtonDown("Fire2"))
        {
            DeployPowerup();
        }
    }
    
    private void FixedUpdate()
    {
        rigidbody2d.velocity = velocity;
    }

    private void Movement()
    {
        float x;
        float y;
        if (!this.dead)
        {
            x = Input.GetAxis("Horizontal");
            y = Input.GetAxis("Vertical");
        }
        else
        {
            x = 0;
            y = 0;
        }
        // With speed (5, 10), full right input and half up input give velocity (5, 5).
        this.velocity = new Vector2(speed.x * x, speed.y * y);
        
        //Restricts player movement to the gameBoard.
        transform.position = new Vector3(
            Mathf.Clamp(transform.position.x, -7.1f + sprite.bounds.size.x / 2, 7.1f - sprite.bounds.size.x / 2),
            Mathf.Clamp(transform.position.y, -4f + sprite.bounds.size.y / 2, 4f - sprite.bounds.size.y / 2),
            transform.position.z);
    }

    void DeployPowerup()
    {        
        // Does nothing with an empty hold. The duration used is the one stored at pickup.
        if (powerupTypeInHold != Powerups.PowerupType.None)
        {
            myPowerups.SetPowerup(powerupTypeInHold, powerupTimeInHold);
            myPowerups.SetPowerupInHold(Powerups.PowerupType.None);
            powerupTypeInHold = Powerups.PowerupType.None;
        }
    }

    public void CheckHealth()
    {
        if (health <= 0)
        {
            // Without mayDestroySelf the object stays alive at zero health.
            health = 0;
            if (mayDestroySelf)
            {
                foreach (ExplosonInfo exploson in explosons)
                {

                    // Each ExplosonInfo asks the handler for an object by its id and places it at
                    // the player position plus that entry's offset.
                    GameObject explosonHolder = explosonsHandler.GetExploson(exploson.explosonID);
                    explosonHolder.transform.position = transform.position + exploson.offset;
                    explosonHolder.SetActive(true);
                }

                AudioSource.PlayClipAtPoint(myClip, transform.position);
                Destroy(gameObject);

            }
        }
		// Catches any overshoot, such as a regen step that pushes health past the start value.
		if(health > startingHealth){
			health = startingHealth;		
		}
    }
    
    /// <summary>
    /// Runs on every physics step while a weapon overlaps. The weapon is told to self-destruct even
    /// when the shield blocked the damage.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.tag == "Weapon")
        {
            Weapon weapon = coll.transform.GetComponent<Weapon>();
            if (weapon.isEnemyWeapon)
            {
                if (!inviceble)
                {
                    health -= weapon.damage;
                    if (weapon.isPoison)
                    {
                        // Goes through SetPowerup, so poison replaces whatever powerup is active
                        // and lasts 1 second.
                        myPowerups.SetPowerup(Powerups.PowerupType.Poison, 1f);
                    }
                }

                weapon.SelfDestruct(false);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.transform.tag == "Powerup")
        {
            PowerupScript powerupScript = coll.transform.GetComponent<PowerupScript>();
            // A new pickup replaces any held powerup without activating it.
            myPowerups.SetPowerupInHold(powerupScript.myType);
            powerupTypeInHold = powerupScript.myType;
            powerupTimeInHold = powerupScript.myTime;
            Destroy(coll.gameObject);
        } 
        
        else if(coll.transform.tag == "Enemy")
        {
            EnemyScript enemyScript = coll.transform.GetComponent<EnemyScript>();
            if (enemyScript.isPoison)
            {
                myPowerups.SetPowerup(Powerups.PowerupType.Poison, 5f);
            }

            // Enemies with a starting health above 500 set player health to 0. Any other enemy is
            // killed and costs 10 health.
            if (enemyScript.startingHealth > 500f)
            { //The boss kills you instantly
               health = 0; 
            }
            else
            {
                enemyScript.health = 0;
                            health -= 10;
            }
        }
    }
}
