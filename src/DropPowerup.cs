/*
 * On Drop, rolls once against chance and, on success, spawns one randomly picked powerup prefab at
 * this position; the enemy ships call it when killed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropPowerup : MonoBehaviour
{
    public GameObject[] pup;
    public float chance;

    public void Drop()
    {
        float iChance = UnityEngine.Random.Range(0f, 1f);
        if (iChance <= chance)
        {
            // The integer Range excludes pup.Length, so with three prefabs the pick is 0, 1 or 2.
            iChance = UnityEngine.Random.Range(0, pup.Length);
            if (iChance == 0)
                Instantiate(pup[0], transform.position, Quaternion.identity);
            else if (iChance == 1)
                Instantiate(pup[1], transform.position, Quaternion.identity);
            else if (iChance == 2)
                Instantiate(pup[2], transform.position, Quaternion.identity);
        }
    }
}
