/*
 * Drives one enemy that walks toward the player, attacks on a timer, takes hits from tagged
 * triggers and is destroyed for a gold reward once its health runs out. Start sets health and
 * begins two repeating timers: Movee opens one-second walk windows, and Attackk either lunges or
 * fires the sk object. Each frame Update turns the enemy toward the object tagged "pla", counts
 * down the attack and hurt states, drains health while hurt, and applies walking speed only when
 * no other state blocks it. The trigger handlers only set flags and knockback velocity; Update and
 * Aniim turn those flags into health loss and animation.
 */
using UnityEngine;
using System.Collections;
public class Enemmy : MonoBehaviour
{
    public float speed;                      //speed Qui
    public float jumpHigh;                   //NhayCao
    /// <summary>
    /// True only during a walk window; Movee sets it and thoi clears it one second later.
    /// </summary>
    public bool di;
    /// <summary>
    /// Zero selects the melee enemy, which lunges and attacks every 2 to 4 seconds; any other value
    /// selects the ranged enemy, which stops and spawns sk every 4 to 6.5 seconds.
    /// </summary>
    public int n;
    /// <summary>
    /// Amount added to Kiemvang.va when this enemy is destroyed.
    /// </summary>
    public int gol;
    private Rigidbody2D mybody;              //No
    private Animator myanim;                 //con ẩn

    public float ScaleX;                   //XoayX
    public float ScaleY;                   //XoayY
    public GameObject sk;                    //skill
    /// <summary>
    /// Only its x position is used, as the horizontal spawn point for sk.
    /// </summary>
    public Transform ban;
    public GameObject plaa;

    /// <summary>
    /// die marks a knockdown that blocks walking until the hurt window ends, hurt marks the timed
    /// hit window that drains health, and chet marks death.
    /// </summary>
    public bool die;                         //dva
    public bool hurt;
    public bool chet;                       //hetmau
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Length in seconds of a hurt window; ht1 counts up to it.
    /// </summary>
    public float hu;
    float ht1;
    public float diee;
    public float Mau;
    public float maumax;
    void Start()
    {
        Mau = maumax;
        mybody = GetComponent<Rigidbody2D>();      //Gán cho bienNo = SuaBoDphanCuaCon
        myanim = GetComponent<Animator>();
        plaa = GameObject.FindGameObjectWithTag("pla");
        // The interval is drawn once here, so each enemy keeps its own rhythm: with 2.5 s it walks
        // for 1 s, then stands for 1.5 s.
        InvokeRepeating("Movee", 1f, Random.Range(2f, 3f));
        if (n == 0)
        {
            InvokeRepeating("Attackk", 0.1f, Random.Range(2f, 4f));
        }
        else
        {
            InvokeRepeating("Attackk", 0.1f, Random.Range(4f, 6.5f));
        }     
    }
    void Update()
    {
        // Keeps looking for the player each frame, so the enemy can start tracking a player that
        // appears later.
        if(plaa==null)
        {
            plaa = GameObject.FindGameObjectWithTag("pla");
        }
        Aniim();                                      //chayHamAn
        // A new turning coroutine starts every frame and each one applies its facing after 0.5 s,
        // so the enemy faces where the player was half a second ago.
        if (plaa != null && plaa.transform.position.x > transform.position.x)
        {
            StartCoroutine(XOay1());
        }
        else if (plaa != null)
        {
            StartCoroutine(XOay());
        }
        // att stays true for MaxAttTimer seconds so the animator can play the attack.
        if(att==true)
        {
            attTimer += Time.deltaTime;
            if(attTimer>MaxAttTimer)
            {
                attTimer = 0f;
                att = false;
            }
        }
        if(Mau<=0)
        {
            chet = true;
        }
        // Destroy takes effect at the end of this frame, so Update does not run again and the gold
        // is added once.
        if(chet==true)
        {
            Kiemvang.va += gol;
            Destroy(gameObject);
        }
        // Health drains at 2 per second for the whole window: with hu = 1.5, one hit costs about 3
        // health.
        if(hurt==true)
        {
            Mau -= 2f * Time.deltaTime;
            ht1 += Time.deltaTime;
            if(ht1>hu)
            {
                die = false;
                ht1 = 0f;
                hurt = false;
            }
        }
        // Walking needs an open walk window and no hit state. The sign of the x scale, set by XOay
        // and XOay1, gives the direction.
        if (die == false && chet==false && hurt==false && di == true)
        {
            if (transform.localScale.x > 0)                               //xoayTreifsPhaii
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);   //toC=tocDo + FuNo 
            }
            else
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
        }
    }
    void Aniim()
    {
        myanim.SetBool("att", att);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("chet", chet);
    }
    void Movee()
    {
        di = true;
        StartCoroutine(thoi());
    }
    IEnumerator thoi()
    {
        yield return new WaitForSeconds(1f);
        di = false;
    }
    /// <summary>
    /// Called by InvokeRepeating. The melee lunge keeps the vertical velocity and moves at a third
    /// of walking speed in the facing direction.
    /// </summary>
    public void Attackk()                                             //BaobaoGio?
    {
        att = true;
        if (n==0)
        {
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed / 3, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 3, mybody.velocity.y);
            }
        }
        else
        {
            mybody.velocity = new Vector2(0f, 0f);
            // The copy takes its x from ban and its y and z from the sk prefab itself, so its
            // height does not follow the enemy.
            GameObject usingVV = (GameObject)Instantiate(sk, new Vector3(ban.transform.position.x, sk.transform.position.y, sk.transform.position.z), Quaternion.identity);
            // When the enemy faces left, the copy's x scale is negated and its z scale is set to
            // 1.
            if (transform.localScale.x < 0)
            {
                float ss = usingVV.transform.localScale.x;           //Randim xoaytraiPhai1Tho
                ss = -ss;
                usingVV.transform.localScale = new Vector3(ss, usingVV.transform.localScale.y,1);
            }
        }
    }
    /// <summary>
    /// Faces left by making the x scale negative after half a second; XOay1 is the matching
    /// right-facing version.
    /// </summary>
    IEnumerator XOay()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-ScaleX, ScaleY, 1);
    }                                                             //XOay
    IEnumerator XOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(ScaleX, ScaleY, 1);
    }                                                             //XOay
    /// <summary>
    /// Each tag sets hurt and knockback away from the collider. For "danh", "da" and "cau", a
    /// one-in-eight roll also knocks the enemy down and launches it; otherwise it only slides.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            // Integer Random.Range excludes the upper bound, so TiLe is 1 to 8 and the knockdown
            // chance is 1 in 8.
            int TiLe = Random.Range(1, 9);
            if (TiLe == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-5f, 0f);
                }
            }
        }
        if(col.tag=="da")
        {
            hurt = true;
            int TiLe = Random.Range(1, 9);
            if (TiLe == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-5f, 0f);
                }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            int TiLe = Random.Range(1, 9);
            if (TiLe == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-5f, 0f);
                }
            }
        }
        // A "box" hit knocks the enemy down without changing its velocity.
        if (col.tag == "box")
        {
            hurt = true;
            die = true;
        }
        // "bay" and "kik" always knock the enemy down and launch it away from the collider.
        if (col.tag == "bay")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10f, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10f, jumpHigh);
            }
        }
        if (col.tag == "kik")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10f, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10f, jumpHigh);
            }
        }
    }
    /// <summary>
    /// Runs every physics step while the overlap lasts, so these tags keep hurt set and keep the
    /// health draining until contact ends.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            die = true;
        }
        // "giu" keeps the enemy hurt without knockdown or knockback.
        if(col.tag=="giu")
        {
            hurt = true;
        }
        // "len" lifts the enemy straight up at twice the jump speed on every step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        // Because this is repeated every step, the one-in-eight roll for "cau" is retried for as
        // long as the contact lasts.
        if (col.tag == "cau")
        {
            hurt = true;
            int TiLe = Random.Range(1, 9);
            if (TiLe == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-5f, 0f);
                }
            }
        }
    }
}
