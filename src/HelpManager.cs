/*
 * Loads the scene with the given build index for a UI button.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour
{
    public void Level(int lvl)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(lvl);
    }
}
