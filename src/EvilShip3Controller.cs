/*
 * Moves an enemy ship down at speed, then switches to boostspeed after boostdelay seconds. Hp
 * loss, kill rewards and contact with the hero or the bottom follow the same rules as the other
 * enemy ships: kills pay the hero side, and contacts pay the evil side.
 */
using UnityEngine;
using System.Collections;

public class EvilShip3Controller : MonoBehaviour
{
    Rigidbody2D rg2d;
    public float hp;
    public float speed;
    public float boostspeed;
    public float boostdelay;
    public float damage;
    public int xp;

    public GameObject explosion;

    void Start()
    {
        rg2d = GetComponent<Rigidbody2D>();


        rg2d.velocity = new Vector2(0, -speed);
        StartCoroutine(Boost());
    }

    void Update()
    {
        // This needs an object named "hero"; without one, a ship at 0 hp is not removed.
        if (hp <= 0 && GameObject.Find("hero") != null)
        {
            Instantiate(explosion, transform.position, transform.rotation);
            GetComponent<DropPowerup>().Drop();
            GameObject.Find("hero").GetComponent<HeroController>().xp += xp;
            GameObject.Find("GameManager").GetComponent<GameManager>().pointHero += xp;
            Destroy(gameObject);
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

        if (coll.gameObject.tag == "bottom")
        {
            GameObject.Find("GameManager").GetComponent<EvilController>().xp += xp;
            GameObject.Find("GameManager").GetComponent<GameManager>().pointEvil += xp;
            Destroy(gameObject);
        }
    }

    IEnumerator Boost()
    {
        // WaitForSeconds runs on scaled time, and the coroutine stops if the ship is destroyed
        // first.
        yield return new WaitForSeconds(boostdelay);
        // This replaces the velocity outright, so the boost sets a new speed instead of adding to
        // the old one.
        rg2d.velocity = new Vector2(0, -boostspeed);
    }
}
