/*
 * Tracks both sides' points, draws them as bars and ends the match when either side passes
 * pointWin. Hero points passing it call GameOver(false), which loads scene 2. Evil points passing
 * it, or the hero's hp running out, call GameOver(true). That destroys the hero in an explosion
 * and loads scene 3 two seconds later. Once gameover is set, the bars and checks stop updating.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    Button restartbutton;
    Button exitbutton;

    Image pointbarhero;
    Image pointbarevil;

    public int pointHero;
    public int pointEvil;
    public float pointWin;

    public bool gameover;

    public GameObject explosion;

    void Start()
    {
        pointbarhero = GameObject.Find("pointbarhero").GetComponent<Image>();
        pointbarevil = GameObject.Find("pointbarevil").GetComponent<Image>();
    }

    void Update()
    {
        if (!gameover)
        {
            // pointHero is an int and pointWin a float, so the ratio keeps its fraction: 25 of 100
            // points gives a width of 270.
            pointbarhero.rectTransform.sizeDelta = new Vector2(1080 * (pointHero / pointWin), pointbarhero.rectTransform.rect.height);
            pointbarhero.rectTransform.offsetMin = new Vector2(0, pointbarhero.rectTransform.offsetMin.y);

            pointbarevil.rectTransform.sizeDelta = new Vector2(1080 * (pointEvil / pointWin), pointbarevil.rectTransform.rect.height);
            pointbarevil.rectTransform.offsetMax = new Vector2(1080, pointbarevil.rectTransform.offsetMax.y);

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Pause();
            }

            // The test is strictly greater, so points equal to pointWin do not end the match.
            if (pointHero > pointWin)
            {
                GameOver(false);
            }
            if (pointEvil > pointWin)
            {
                GameOver(true);
            }
        }
    }

    public void GameOver(bool winner)
    {
        gameover = true;
        if (!winner)
        {
            SceneManager.LoadSceneAsync(2);
        }
        else
        {
            StartCoroutine(ShipDestruction());
        }
    }

    /// <summary>
    /// Only plays fade-in animations on the two buttons; it changes neither time nor game state.
    /// </summary>
    public void Pause()
    {
        restartbutton = GameObject.Find("RestartButton").GetComponent<Button>();
        exitbutton = GameObject.Find("ExitButton").GetComponent<Button>();
        restartbutton.GetComponent<Animator>().Play("FadeIn");
        exitbutton.GetComponent<Animator>().Play("FadeIn");

    }

    public void Level(int i)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(i); // loadscene by number
    }

    IEnumerator ShipDestruction()
    {
        GameObject hero = GameObject.Find("hero");
        Instantiate(explosion, hero.transform.position, Quaternion.identity);
        Destroy(hero);
        yield return new WaitForSeconds(2);
        SceneManager.LoadSceneAsync(3);
    }
}
