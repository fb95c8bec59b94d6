/*
 * Moves an enemy ship straight down and fires a shot below it each time shootcd passes. Hero shots
 * lower its hp; at 0 it explodes, may drop a powerup and pays xp and points to the hero side.
 * Ramming the hero or reaching the bottom instead pays the evil side.
 */
using UnityEngine;

public class EvilShip2Controller : MonoBehaviour
{
    public float hp;
    public float speed;
    public float damage;
    public int xp;
    public float shootcd;
    float shoottimer;

    Transform shootspawn;

    Rigidbody2D rg2d;

    AudioSource audios;
    [SerializeField]GameObject explosion;
    [SerializeField]GameObject shot;
    [SerializeField]AudioClip shootsound;

    void Start()
    {
        rg2d = GetComponent<Rigidbody2D>();

        audios = GetComponent<AudioSource>();
        rg2d.velocity = new Vector2(0,-speed);

        shootspawn = GetComponentInChildren<Transform>();
    }

    void Update()
    {
        // Death is handled only while an object named "hero" exists, so once the hero is destroyed
        // a ship at 0 hp keeps flying.
        if(hp <= 0 && GameObject.Find("hero") != null)
        {
            Instantiate(explosion, transform.position, transform.rotation);
            GetComponent<DropPowerup>().Drop();
            GameObject.Find("hero").GetComponent<HeroController>().xp += xp;
            GameObject.Find("GameManager").GetComponent<GameManager>().pointHero += xp;
            Destroy(gameObject);
        }

        shoottimer += Time.deltaTime;
        if (shoottimer > shootcd)
        {
            Shoot();
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "hero")
        {
            coll.gameObject.GetComponent<HeroController>().hp -= damage;
            Instantiate(explosion, transform.position, transform.rotation);
            GameObject.Find("GameManager").GetComponent<EvilController>().xp += xp;
            GameObject.Find("GameManager").GetComponent<GameManager>().pointEvil += xp;
            Destroy(gameObject);
        }

        // The bottom boundary counts for the evil side just like a hit.
        if (coll.gameObject.tag == "bottom")
        {
            GameObject.Find("GameManager").GetComponent<EvilController>().xp += xp;
            GameObject.Find("GameManager").GetComponent<GameManager>().pointEvil += xp;
            Destroy(gameObject);
        }
    }

    private void Shoot()
    {
        // The shot spawns one unit below the ship's centre and takes this ship's damage.
        GameObject sshotclone = Instantiate(shot, new Vector2(transform.position.x, transform.position.y - 1), shootspawn.rotation);
        sshotclone.GetComponent<EvilShotController>().damage = damage;
        // Resetting to 0 drops overshoot, so the ship fires at most once per frame.
        shoottimer = 0;
        audios.PlayOneShot(shootsound);
    }
}
