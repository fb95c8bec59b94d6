/*
 * Moves a hero shot upward. On touching any of the four enemy ship types, it subtracts its damage
 * from that ship's hp and removes itself.
 */
using UnityEngine;

public class HeroShotController : MonoBehaviour
{
    Rigidbody2D rg2d;
    public float speed;
    float damage;

    // Use this for initialization
    void Start ()
    {
        rg2d = GetComponent<Rigidbody2D>();
        rg2d.velocity = new Vector2(0, speed);
        // Damage is copied once at spawn, so later changes to the hero's damage affect only new
        // shots.
        damage = GameObject.Find("hero").GetComponent<HeroController>().damage;
    }
	
    void OnTriggerEnter2D(Collider2D coll)
    {
        // The checks run in order and only the first matching ship type is hit; other colliders,
        // such as enemy shots, are ignored.
        if (coll.gameObject.GetComponent<EvilShipController>() != null)
        {
            coll.gameObject.GetComponent<EvilShipController>().hp -= damage;
            Destroy(gameObject);
        }
        else if (coll.gameObject.GetComponent<EvilShip2Controller>() != null)
        {
            coll.gameObject.GetComponent<EvilShip2Controller>().hp -= damage;
            Destroy(gameObject);
        }
        else if (coll.gameObject.GetComponent<EvilShip3Controller>() != null)
        {
            coll.gameObject.GetComponent<EvilShip3Controller>().hp -= damage;
            Destroy(gameObject);
        }
        else if (coll.gameObject.GetComponent<EvilShip4Controller>() != null)
        {
            coll.gameObject.GetComponent<EvilShip4Controller>().hp -= damage;
            Destroy(gameObject);
        }
    }
}
