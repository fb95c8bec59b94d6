/*
 * Destroys its GameObject lifetime seconds after it starts.
 */
using UnityEngine;

public class DestroyTime : MonoBehaviour
{
    public float lifetime;

    void Start()
    {
        Destroy(gameObject, lifetime);
    }
}
