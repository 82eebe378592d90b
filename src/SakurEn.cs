/*
 * Drives an enemy fighter on a 2D Rigidbody. Each frame it picks a target among objects tagged
 * "pla" and turns to face it after half a second. Once a three-second start delay has passed, and
 * while it is not hurt, dead, resting or in its second skill, it rolls a random number to walk,
 * dash, stop, jump, rest or fire one of three skills that each have a cooldown. A forward linecast
 * starts a slow melee advance whenever something on the attack layer is in reach. Trigger contacts
 * set hurt flags and knockback, and Aniim copies every state flag to the Animator each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SakurEn : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Every object tagged "pla" found at the last search; targetIndex picks the one this enemy
    /// faces.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    /// <summary>
    /// Set each frame by a 0.1-radius circle check at ce against the las layers, and gates jumps
    /// and skills.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Cleared whenever ground is true, so one extra jump in the air is allowed between landings.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform an;
    public Transform an1;
    public Transform an2;
    public Transform an3;
    public GameObject daa;
    public GameObject DaM;
    public GameObject Xoay;
    public bool sk1;
    public bool sk2;
    public bool sk3;
    /// <summary>
    /// How long each skill has been active; it is reset to zero whenever that skill flag is false.
    /// </summary>
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Cooldown counters for the three skills; Movve fires a skill only once its counter reaches
    /// max1, max2 or max3.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// How long a light (hu1) or heavy (hu2) hurt state lasts before Update clears it.
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    /// <summary>
    /// die is a knockdown flag cleared when a hurt timer ends, while chet is set once HealthEne.Mau
    /// is at or below zero and is never cleared here.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Counts up to 3 seconds from Start; Movve stays blocked until it passes 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Resting state whose random length (hho) is set in HealthEne's caller HoiSkil; while it
    /// lasts, movement stops and the skill cooldowns run three times faster.
    /// </summary>
    public bool hoi;
    public float Hoii;
    float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Set by a random dash in Movve and cleared after teleDuration, so dashes are at least 1.5
    /// seconds apart.
    /// </summary>
    public bool tele;
    float teleTimer;
    float teleDuration = 1.5f;
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if (plaa.Length > 1)
        {
            // Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can
            // be chosen.
            targetIndex = Random.Range(0, plaa.Length);
        }
        else
        {
            targetIndex = 0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    int targetIndex;
    /// <summary>
    /// The order matters: target refresh, timers, animator sync, the death check, movement, ground
    /// and facing, the attack sight, skill timers, then the hurt timers.
    /// </summary>
    void Update()
    {
        // The targets are searched again when none were found or the current one has been
        // destroyed, which Unity reports as null.
        if (plaa.Length == 0||(plaa.Length>0&&plaa[targetIndex]==null))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1)
            {
                targetIndex = Random.Range(0, plaa.Length);
            }
            else
            {
                targetIndex = 0;
            }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi == true)
        {
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            // Added on top of the normal increment, so during rest each cooldown grows by three
            // times deltaTime.
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;

        }
        else
        {
            Hoii = 0;
        }
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        if (HealthEne.Mau <= 0)
        {
            chet = true;
        }
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
        // If the enemy stands to the right of its target, it turns left (x scale -3); otherwise it
        // turns right.
        if (plaa.Length > 0 && transform.position.x > plaa[targetIndex].transform.position.x)
        {
            // A new coroutine starts every frame, so the facing follows the side the target was on
            // about half a second earlier.
            StartCoroutine(XOOay1());
        }
        else if (plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
        if (ground == true)
        {
            doubleJump = false;
        }
        // The linecast runs only when the enemy is neither hurt nor using a skill; otherwise
        // sightAtt keeps its last value.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        if (sightAtt == true && hurt == false)
        {
            // Attacking also ends any rest, and while sightAtt holds, Attackk runs every frame.
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }
        if (tele == true)
        {
            teleTimer += Time.deltaTime;
            if (teleTimer > teleDuration)
            {
                tele = false;
                teleTimer = 0;
            }
        }
        // A skill freezes speed and jumpHigh for one second, then sets them to 10 and 12, not to
        // the values they had before.
        if (sk1 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        if (hurt1 == true)
        {
            hoi = false;
            // Called every frame while hurt1 is set, until ht1 passes hu1, after which hurt, hurt1
            // and die are cleared.
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        if (hurt2 == true)
        {
            hoi = false;
            // The heavy hurt path does the same as hurt1 but calls TruNhiuMau and uses hu2 as its
            // length.
            HealthEne.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }
    IEnumerator XOOay1()
    {
        // The skill flags are checked only when the coroutine starts, not after the wait.
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }
    }
    void Aniim()
    {
        // Animator parameters must exist under these exact names; speed takes the absolute
        // horizontal velocity, so both directions count the same.
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));

    }
    void Movve()
    {
        // Gives 1 to 149. About 10/149 of frames walk, 11/149 try a dash, 4/149 stop on the
        // ground, and the single values 80, 83, 20, 30 and 40 jump, rest or try skills 1 to 3.
        int randomm = Random.Range(1, 150);
        if (hurt == false)
        {

            // Movement direction comes from the sign of the x scale, which the facing coroutines
            // set.
            if (randomm >= 1 && randomm <= 10)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            if (randomm >= 50 && randomm <= 60 && tele == false)
            {

                if (transform.localScale.x > 0)
                {
                    // With speed 10, a dash sets the horizontal velocity to 50.
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);

                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);

                }
                tele = true;
            }
            if (randomm > 10 && randomm < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (randomm == 80)
            {
                Jumpp();
            }
            if (randomm == 83 && att == false)
            {
                HoiSkil();
            }
            if (randomm == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (randomm == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (randomm == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }

        }

    }
    public void HoiSkil()
    {
        // The float overload includes both ends, so the rest lasts between 1 and 3.5 seconds.
        hho = Random.Range(1f, 3.5f);
        hoi = true;

    }
    public void Jumpp()
    {
        // When ground is true and doubleJump is false, both branches run and set the same upward
        // velocity, and the air jump is marked as used.
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    public void Attackk()
    {


        att = true;

        if (transform.localScale.x > 0)
        {
            // The melee advance creeps forward at a quarter of speed, for example 2.5 when speed
            // is 10.
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);

        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);

        }

    }
    public void Skill1()
    {
        // A skill starts only on the ground with no other skill, hurt or rest active, and
        // resetting t1 restarts its cooldown.
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(.2f);
        // The spawn is delayed 0.2 s, likely to match the animation, and the object appears at the
        // ground-check point.
        Instantiate(daa, ce.transform.position, Quaternion.identity);
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());

        }
    }
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.2f);
        // Four DaM objects appear in turn at the an to an3 anchors, 0.1 s apart, ending 0.5 s
        // after the skill starts.
        Instantiate(DaM, an.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.1f);
        Instantiate(DaM, an1.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.1f);
        Instantiate(DaM, an2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.1f);
        Instantiate(DaM, an3.transform.position, Quaternion.identity);
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());

        }
    }
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(.2f);
        GameObject BanC = Instantiate(Xoay, ce.transform.position, Quaternion.identity);
        // When the enemy faces left, the spawned object's x scale is negated so it faces the same
        // way.
        if (transform.localScale.x < 0)
        {
            float k = BanC.transform.localScale.x;
            k = -k;
            BanC.transform.localScale = new Vector3(k, BanC.transform.localScale.y, 1f);
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Gives 1 to 8, so each hit has a 1-in-8 chance of a knockdown that launches the enemy
            // away with jumpHigh. Otherwise it is pushed away at half speed with no vertical
            // velocity.
            int randomDie = Random.Range(1, 9);
            if (randomDie == 1)
            {
                die = true;
                // The knockback goes away from the collider: if the enemy is to its right, the x
                // velocity is positive.
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }


            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }

        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int randomDie = Random.Range(1, 9);
            if (randomDie == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }


            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }

        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int randomDie = Random.Range(1, 9);
            if (randomDie == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }


            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }


        }
        // The box, bay and kik contacts always knock down. Only bay and kik add a launch, and box
        // and kik use the heavy hurt path.
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }

        }
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
    }
    /// <summary>
    /// Runs on every physics step while the contact lasts, so these tags keep the hurt flags set.
    /// The cau tag gets a new 1-in-8 knockdown roll each step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu")
        {
            hurt = true;
            hurt1 = true;
        }
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // The len contact launches the enemy straight up at twice jumpHigh.
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int randomDie = Random.Range(1, 9);
            if (randomDie == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }


            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }

            }
        }



    }

}
