/*
 * Runs a computer-controlled fighter. It picks a target among objects tagged pla, turns toward it,
 * and after a 3 s start delay rolls a random action in Movve on each frame. Attacks come from a
 * line cast between two points instead of input, and health goes through HealthEne. Update chains
 * target refresh, cooldowns and hoi, movement, facing, sight, dash cooldown, skill timers and
 * damage windows in that order. The skill timing, damage windows, trigger reactions and Animator
 * sync follow the same rules as the player-controlled Kakuzu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KakuzuEn : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Candidate targets found by the pla tag; m is the index of the one being tracked.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R;
    bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ban;
    public GameObject lua;

    //skill
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    //an dau
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;

    //die
    public bool die;
    public bool chet;
    /// <summary>
    /// Start delay. It counts up after Start, and Movve is not called until it passes 3.
    /// </summary>
    public float demm;

    //hoi skill
    public bool hoi;
    /// <summary>
    /// Time spent in the current hoi. hho is that hoi's random length, chosen by HoiSkil.
    /// </summary>
    public float Hoii;
    float hho;

    //raket ban
    public Transform stat;
    /// <summary>
    /// Endpoints of the sight line; mas selects what the line cast can hit.
    /// </summary>
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;

    //tele
    public bool tele;
    /// <summary>
    /// After a dash, tele blocks the next one until a passes b, which is 1.5 s.
    /// </summary>
    float a;
    float b = 1.5f;
    int m;
    // Start is called before the first frame update
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("pla");
        // Integer Random.Range excludes its upper bound, so m is always a valid index from 0 to
        // Length-1. With no targets m is 0 and plaa is empty, and Update searches again.
        if(plaa.Length>1)
        {
            m = Random.Range(0,plaa.Length);
        }
        else
        {
            m = 0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Searches again when the list is empty or the tracked object was destroyed, because Unity
        // compares destroyed objects equal to null. The length test comes first, so plaa[m] is
        // never read on an empty array.
        if(plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if(plaa.Length > 1)
            {
                m = Random.Range(0,plaa.Length);
            }
            else
            {
                m = 0;
            }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // hoi ends on its own once Hoii reaches hho: with hho at 2.0, it ends after about 2 s.
        // Meanwhile the cooldowns run 3x. If hoi is cleared any other way, Hoii resets to 0.
        if(hoi)
        {
            Hoii += Time.deltaTime;
            if(Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }
        // Additions stop once demm reaches 3. The last addition normally carries it past 3, which
        // the strict demm > 3 test below needs.
        if(demm < 3)
        {
            demm += Time.deltaTime;
        }
        Aniim();
        // Unlike the player check, a health of exactly zero also counts as dead here.
        if(HealthEne.Mau <= 0)
        {
            chet = true;
        }
        // Random actions are skipped while hurt, dead, knocked up, in skill 2 or in hoi. During
        // skills 1 and 3 Movve still runs, but speed is 0.
        if(hurt == false && demm > 3 && chet==false && die==false && sk2==false && hoi==false)
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position,0.1f,las);

        // While a target exists, a new turning coroutine starts every frame and applies its facing
        // 0.5 s later. Facing therefore follows where the target was half a second earlier.
        if(plaa.Length > 0 && this.transform.position.x >plaa[m].transform.position.x)
        {
            StartCoroutine(XOOay1());
        }
        else if(plaa.Length > 0)
        {
            StartCoroutine(XOOay2());
        }
        if(ground==true)
        {
            doubleJump = false;
        }

        // The sight result is refreshed only when not hurt and no skill is running. Otherwise the
        // last value stays, so a target seen before a skill keeps triggering Attackk.
        if(hurt==false && sk1==false && sk2==false && sk3==false)
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position,mas);
        }

        // While the line cast hits, Attackk runs on every frame and cancels hoi; att simply
        // follows sightAtt.
        if(sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        if(tele == true)
        {
            a += Time.deltaTime;
            if(a > b)
            {
                tele = false;
                a = 0;
            }
        }

        //skill 1
        if(sk1 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 0.8f)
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
    
        //skilll 2
        if(sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if(demSkil2 > 1.5f)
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

         //skilll 3
        if(sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if(demSkil3 > 3.2f)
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
        // HealthEne.TruMau is called on every frame of the hu1 window, and hurt2 calls
        // HealthEne.TruNhiuMau for hu2. Closing either window clears both hurt and die.
        if(hurt1 == true)
        {
            hoi = false;
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if(ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;            
            }
        }
        if(hurt2 == true)
        {
            hoi = false;
            HealthEne.TruNhiuMau();
            ht2 += Time.deltaTime;
            if(ht2 > hu2)
            {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;            
            }
        }
    }
    /// <summary>
    /// The skill flags are checked when the coroutine starts, not after the 0.5 s wait, so a skill
    /// begun during the wait does not stop the turn.
    /// </summary>
    IEnumerator XOOay1()
    {
        if(sk2==false && sk3==false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3,3,1);
        }
    }
    IEnumerator XOOay2()
    {
        if(sk2==false && sk3==false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3,3,1);
        }
    }
    /// <summary>
    /// Parameter names must match the Animator's; speed is sent as the absolute horizontal
    /// velocity.
    /// </summary>
    void Aniim()
    {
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
        // Random.Range(1, 150) gives 1 to 149, rolled once per call. The ranges below do not
        // overlap, so at most one action fires. Walking gets 10 outcomes, a dash 11 and a stop 4;
        // jump, hoi and each skill get one each. At 60 fps a dash roll comes about 4 times a
        // second unless tele blocks it. Other rolls leave the velocity unchanged.
        int rd = Random.Range(1,150);
        if(hurt == false)
        {
            if(rd >= 1 && rd <= 10)
            {
                if(transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // A dash moves at 5 times speed, which is 50 with speed 10, and then tele blocks
            // repeats for 1.5 s.
            if(rd >= 50 && rd <= 60 && tele == false)
            {
                if(transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                }
                tele = true;
            }
            if(rd > 10 && rd < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if(rd == 80)
            {
                Jumpp();
            }
            if(rd == 83 && att == false)
            {
                HoiSkil();
            }
            // A skill fires only when its cooldown t has reached max1, max2 or max3. Skill1 and
            // Skill3 zero the horizontal velocity first, and Skill2 does not.
            if(rd == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if(rd == 30 && t2 >= max2)
            {
                Skill2();
            }
            if(rd == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
            
        }

    }
    
    public void HoiSkil()
    {
        // Float Random.Range includes both ends, so a hoi lasts from 1 to 3.5 s.
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    public void Jumpp()
    {
        if(ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        // This check does not test ground, so a grounded call runs both branches and sets
        // doubleJump. Update clears it again on any frame where the ground probe still hits.
        if(doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    //attac ===============================

    public void Attackk()
    {
        // Runs on every frame that sight holds, nudging the body forward at speed/4 in the facing
        // direction.
        att = true;
        if(transform.localScale.x  > 0)
        {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
    //Skill ======================
    public void Skill1()
    {
        // The gating matches the other skills. The cooldown is compared in Movve before this is
        // called; here t1 only resets.
        if(hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    IEnumerator SKK1()
    {
        // Waits 0.2 + 0.3 = 0.5 s, then spawns lua at ban. The projectile is mirrored if the body
        // faces left at spawn time.
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(0.3f);
        GameObject BanC = Instantiate(lua, ban.transform.position, Quaternion.identity);
        if(transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
    }
    public void Skill2()
    {
        if(hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;            
        }
    }
    public void Skill3()
    {
        if(hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The hit table matches the player's: one in 8 hits from danh, da or cau knocks the body
        // up and away. Other hits push it away at speed/2. box, bay and kik always set die, and
        // only danh plays the sound.
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int rd = Random.Range(1, 9);
            if (rd == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
            int rd = Random.Range(1, 9);
            if (rd == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
            int rd = Random.Range(1, 9);
            if (rd == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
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
            if (this.transform.position.x > col.transform.position.x)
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
            if (this.transform.position.x > col.transform.position.x)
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
    /// Runs on every physics step while overlapping. cau re-rolls each step, len keeps resetting
    /// upward velocity to twice jumpHigh, and giu reopens the hurt1 window after it closes.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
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
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int rd = Random.Range(1, 9);
            if (rd == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
