// A plain stand-in for the Unity engine's UI: what the elements would show is kept for the start
// to print, and a click runs the handler that the scene wires.
using System;

namespace UnityEngine.UI;

public class Image : Component
{
    public RectTransform rectTransform => (RectTransform)transform;
}

public class Text : Component
{
    public string text = "";
}

public class Selectable : Component
{
    public bool interactable = true;
    /// <summary>
    /// Wired by the scene.
    /// </summary>
    public Action onClick;
}

public class Button : Selectable
{
}

public class Toggle : Selectable
{
}
