/*
 * Runs the evil player's side. Touches in a band near the top of the screen spawn the selected
 * unit. Each unit banks charges over time up to a cap. Xp gained from enemy ships and shots levels
 * the side up, which shortens every cooldown and unlocks units. Start looks up four bars and texts
 * by name and sizes unittimer to 4, so units, unitcd and unitmax must hold no more than four
 * entries. Toggles call SelectUnit to choose the index a touch spawns.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvilController : MonoBehaviour
{
    private Vector2 touchpos;
    private Vector3 projected;
    private Vector2 targetpos;

    private int selected;
    public GameObject[] units;
    public GameObject unit1x1;
    public GameObject unit1x2;
    public float[] unitcd;
    /// <summary>
    /// Seconds banked per unit; each full unitcd of time is one available spawn.
    /// </summary>
    public float[] unittimer;
    public int[] unitmax;

    public bool[] unitdisabled;

    public RectTransform[] cdbar;
    Text[] unittext;

    Animator lvlupanim;
    Image xpbar;
    Text lvluptext;

    public float levelreq;
    public int xp;
    public float levelscale;
    public float rewardscale;
    public int level;

    void Start()
    {
        lvlupanim = GameObject.Find("levelupevil").GetComponent<Animator>();
        xpbar = GameObject.Find("xpbarevil").GetComponent<Image>();
        lvluptext = GameObject.Find("levelupevil").GetComponent<Text>();

        cdbar = new RectTransform[] { GameObject.Find("Cdbar1").GetComponent<RectTransform>(), GameObject.Find("Cdbar2").GetComponent<RectTransform>(), GameObject.Find("Cdbar3").GetComponent<RectTransform>(), GameObject.Find("Cdbar4").GetComponent<RectTransform>() };
        unittext = new Text[] { GameObject.Find("unit1text").GetComponent<Text>(), GameObject.Find("unit2text").GetComponent<Text>(), GameObject.Find("unit3text").GetComponent<Text>(), GameObject.Find("unit4text").GetComponent<Text>() };

        unittimer = new float[4];

        // Only unit 1 starts enabled; the others keep a zero timer until a level-up unlocks them.
        unitdisabled = new bool[]{false, true, true, true };

        selected = 0;
    }

    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            touchpos = touch.position;

            // The height math is integer: at 1920 pixels the band runs from 1152 to 1728, above
            // the hero's steering area. A spawn fires on touch release and needs more than one
            // cooldown banked.
            if (touchpos.y > Screen.height/10 * 6 && touchpos.y < Screen.height - Screen.height / 10 && touch.phase == TouchPhase.Ended && unittimer[selected] > unitcd[selected])
            {
                projected = Camera.main.ScreenToWorldPoint(new Vector3(touchpos.x, touchpos.y, 0));

                targetpos = new Vector2(projected.x, projected.y);

                Instantiate(units[selected],targetpos, Quaternion.Euler(0,0,180));
                // Subtracting rather than zeroing keeps any other banked charges.
                unittimer[selected] -= unitcd[selected];
            }
        }

        for (int i = 0; i < units.Length;i++)
        {
            if (!unitdisabled[i])
            {
                unittimer[i] += Time.deltaTime;

                // Caps the bank at unitmax charges; with cd 2 and max 3 it stops at 6 seconds.
                if (unittimer[i] > unitcd[i] * unitmax[i])
                {
                    unittimer[i] = unitcd[i] * unitmax[i];
                }
            }

            if (unittimer[i] < unitcd[i])
            {
                // The bar shrinks as the next charge fills: cd 2 and timer 0.5 give 250 × 1.5 / 2
                // = 187.5.
                cdbar[i].sizeDelta = new Vector2(250 * (unitcd[i] - unittimer[i]) / unitcd[i], cdbar[i].sizeDelta.y);
            }
            else
            {
                cdbar[i].sizeDelta = new Vector2(0f, cdbar[i].sizeDelta.y);
            }

            // Shows whole charges available, so a locked unit reads 0.
            unittext[i].text = Mathf.Floor(unittimer[i] / unitcd[i]).ToString();
        }

        //leveling up
        if (xp >= levelreq)
        {
            //add scaling values
            xp = 0;
            // Xp resets to 0 rather than carrying over, and the next requirement grows by
            // levelscale. Every cooldown, locked units included, is divided by rewardscale.
            levelreq *= levelscale;
            for (int i = 0; i < unitcd.Length; i++)
            {
                unitcd[i] /= rewardscale;
            }
            // Level is raised before the switch, so the first level-up lands on case 1.
            level++;
            //unlock new upgrade
            switch (level)
            {
                case 1: //unlock unit 2
                    GameObject.Find("Toggle2").GetComponent<Toggle>().interactable = true;
                    unitdisabled[1] = false;
                    lvluptext.text = "Level Up! \nUnit 2 Unlocked!";
                    break;
                // Levels 7 and 8 swap unit 1's prefab, and touches from then on spawn the new one.
                case 7: //level unit 1
                    units[0] = unit1x1;
                    lvluptext.text = "Level Up! \nUnit 1 Upgraded!";
                    break;
                case 3: //unlock unit 3
                    GameObject.Find("Toggle3").GetComponent<Toggle>().interactable = true;
                    unitdisabled[2] = false;
                    lvluptext.text = "Level Up! \nUnit 3 Unlocked!";
                    break;
                case 5: //unlock unit 4
                    GameObject.Find("Toggle4").GetComponent<Toggle>().interactable = true;
                    unitdisabled[3] = false;
                    lvluptext.text = "Level Up! \nUnit 4 Unlocked!";
                    break;
                case 8: //level unit 1
                    units[0] = unit1x2;
                    lvluptext.text = "Level Up! \nUnit 1 Upgraded!";
                    break;
                default:
                    lvluptext.text = "Level Up!";
                    break;
            }
            //play level up animation
            lvlupanim.Play("LevelUp");
        }
        // Xp is an int but levelreq is a float, so the ratio keeps its fraction: 50 of 100 xp
        // gives a width of 540.
        xpbar.rectTransform.sizeDelta = new Vector2(1080 * (xp / levelreq), xpbar.rectTransform.rect.height);
        xpbar.rectTransform.offsetMax = new Vector2(1080, xpbar.rectTransform.offsetMax.y);
    }

    public void SelectUnit(int newselected)
    {
        selected = newselected;
    }
}
