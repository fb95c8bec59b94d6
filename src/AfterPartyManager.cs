/*
 * Spawns a random explosion prefab at a random spawn point each time more than boomtime seconds
 * pass, and loads scenes by build index for UI buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class AfterPartyManager : MonoBehaviour
{
    public GameObject[] explosions;
    public Transform[] expos;
    public float time;
    public float boomtime;

    void Update()
    {
        time += Time.deltaTime;

        if (time > boomtime)
        {
            Instantiate(explosions[Random.Range(0, explosions.Length)], expos[Random.Range(0, expos.Length)].position, Quaternion.identity);
            // Resetting to 0 drops any overshoot past boomtime.
            time = 0;
        }
    }

    public void Level(int i)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(i); // loadscene by number
    }
}
