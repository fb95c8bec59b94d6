// A plain stand-in for the Unity engine: the components that the scripts use. It is no renderer
// and plays no sound; what they would show is kept for the start to print.
using System.Linq;

namespace UnityEngine;

/// <summary>
/// Its velocity and spin are applied each frame.
/// </summary>
public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float angularVelocity;
}

/// <summary>
/// A box of the given size about its object's position; a trigger to all it overlaps.
/// </summary>
public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
}

public class SpriteRenderer : Component
{
    public Color color = Color.white;
}

public class Animator : Component
{
    /// <summary>
    /// The name of the state last played.
    /// </summary>
    public string state { get; private set; }

    public void Play(string stateName) => state = stateName;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip)
    {
    }
}

/// <summary>
/// Orthographic, 100 pixels a world unit, centred on its object; main is the one tagged MainCamera.
/// </summary>
public class Camera : Component
{
    public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();

    public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3((position.x - Screen.width / 2f) / 100 + transform.position.x, (position.y - Screen.height / 2f) / 100 + transform.position.y, position.z);
}
