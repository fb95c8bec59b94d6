/*
 * Main menu: loads scenes by build index and quits the app from the Escape key or a button.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    public void Play(int i)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(i);
    }
    public void Quit()
    {
        Application.Quit();
    }
}
