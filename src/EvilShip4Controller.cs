/*
 * Moves an enemy ship down and, if it lasts splitdelay seconds, replaces it with shard prefabs at
 * its shardpos points. A kill before then pays the hero side and may drop a powerup. Touching the
 * hero or the bottom pays the evil side, as with the other ships.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EvilShip4Controller : MonoBehaviour
{
    Rigidbody2D rg2d;
    public float hp;
    public float speed;
    public int shards;
    public float splitdelay;
    public float damage;
    public int xp;

    [SerializeField]GameObject explosion;
    [SerializeField]GameObject shard;
    [SerializeField]Transform[] shardpos;

    void Start()
    {
        rg2d = GetComponent<Rigidbody2D>();

        rg2d.velocity = new Vector2(0, -speed);
        StartCoroutine(Split());
    }

    void Update()
    {
        // As with the other ships, death waits while no object named "hero" exists.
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

    IEnumerator Split()
    {
        yield return new WaitForSeconds(splitdelay);
        // shards sets how many points are used, so it must not exceed shardpos.Length; with shards
        // set to 2, only shardpos[0] and shardpos[1] spawn.
        for(int i = 0; i < shards; i++)
        {
            Instantiate(shard, shardpos[i].position, shardpos[i].rotation);
        }
        Instantiate(explosion, transform.position, transform.rotation);
        // Splitting adds no xp or points to either side.
        Destroy(gameObject);
    }
}
