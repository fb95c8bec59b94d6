/*
 * Runs the player ship. Touches in the lower screen set a target it glides toward, and it fires
 * automatically every shotcd seconds. Xp from kills levels it up, cutting shotcd and raising
 * speed. It also draws the hp and xp bars and calls GameOver(true) once hp reaches 0. Powerups
 * call in to add hp, raise the fire rate, or turn on triple shots for a set time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeroController : MonoBehaviour
{
    private Vector2 touchpos;
    private Vector3 projected;
    private Vector2 targetpos;

    public float speed;
    public float hp;
    public float maxhp;

    public float damage;

    public float levelreq;
    public int xp;
    public float levelscale;
    public float rewardscale;

    public GameObject sshot;

    Transform sspawn;

    Transform sspawnl;

    Transform sspawnr;

    bool trishotmode;
    

    public float shotcd;
    float shottimer;
    public float shootboostreward;

    AudioSource audios;
    public AudioClip shootsound;
    public AudioClip explosionsound;

    Image hpbar;
    Image xpbar;

    Animator lvlupanim;

    void Start ()
    {
        sspawn = GameObject.Find("sspawn").GetComponent<Transform>();
        sspawnl = GameObject.Find("sspawnl").GetComponent<Transform>();
        sspawnr = GameObject.Find("sspawnr").GetComponent<Transform>();

        hpbar = GameObject.Find("hpbar").GetComponent<Image>();
        xpbar = GameObject.Find("xpbarhero").GetComponent<Image>();

        audios = GetComponent<AudioSource>();

        lvlupanim = GameObject.Find("leveluphero").GetComponent<Animator>();

        targetpos = transform.position;
    }

    void Update ()
    {
        foreach (Touch touch in Input.touches)
        {
            touchpos = touch.position;

            // The height math is integer: at 1920 pixels, touches below 1152 steer, and the band
            // above belongs to the evil side's spawns.
            if(touchpos.y < Screen.height / 10 * 6)
            {
                projected = Camera.main.ScreenToWorldPoint(new Vector3(touchpos.x, touchpos.y, 0));
                targetpos = new Vector2(projected.x, projected.y);
            }
        }
        // MoveTowards moves at most speed × deltaTime per frame and never overshoots the target.
        transform.position = Vector2.MoveTowards(transform.position, targetpos, speed * Time.deltaTime);

        shottimer += Time.deltaTime;

        if (shottimer > shotcd)
        {
            Shoot();
        }

        if (hp <= 0 && !GameObject.Find("GameManager").GetComponent<GameManager>().gameover)
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().GameOver(true);
        }
        // The clamp runs after the death check, so hp that a health pickup pushes above maxhp is
        // trimmed here each frame.
        if (hp > maxhp)
        {
            hp = maxhp;
        }
        // The width assumes a 10 hp scale: hp 5 gives 540 and hp 10 gives the full 1080.
        hpbar.rectTransform.sizeDelta = new Vector2(1080 * hp * .1f, 70);

        //leveling up
        if(xp >= levelreq)
        {
            // Excess xp is discarded, and the hero gains at most one level per frame.
            xp = 0;
            levelreq *= levelscale;
            shotcd /= rewardscale;
            speed *= rewardscale;
            lvlupanim.Play("LevelUp");
        }
        xpbar.rectTransform.sizeDelta = new Vector2(1080 * (xp/levelreq), xpbar.rectTransform.rect.height);
        xpbar.rectTransform.offsetMin = new Vector2(0, xpbar.rectTransform.offsetMin.y);
    }

    private void Shoot()
    {
        Instantiate(sshot, sspawn.position, sspawn.rotation);
        if (trishotmode)
        {
            Instantiate(sshot, sspawnl.position, sspawnl.rotation);
            Instantiate(sshot, sspawnr.position, sspawnr.rotation);
        }
        shottimer = 0;
        audios.PlayOneShot(shootsound);
    }

    public void ShootBoost(float duration)
    {
        StartCoroutine(ShootBooster(duration));
    }

    public IEnumerator ShootBooster(float duration)
    {
        // Divides now and multiplies back later. With shotcd 1 and a reward of 2, shotcd drops to
        // 0.5. A level-up by 1.25 in between makes it 0.4, and restoring gives 0.8, so only the
        // level-up remains.
        shotcd /= shootboostreward;
        yield return new WaitForSeconds(duration);
        shotcd *= shootboostreward;
    }

    public void Trishot(float duration)
    {
        StartCoroutine(TriShoter(duration));
    }

    IEnumerator TriShoter(float duration)
    {
        trishotmode = true;
        yield return new WaitForSeconds(duration);
        trishotmode = false;
    }
}
