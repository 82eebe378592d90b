/*
 * Runs a computer-driven fighter. It picks a random target among objects tagged "ene", turns to
 * face it, and each frame rolls a random number in Movve to walk, dash, stop, jump, start hoi or
 * fire one of three skills whose counters t1 to t3 have reached max1 to max3. Update advances
 * every timer, enters and leaves the SS state, clears each flag when its timer expires and pushes
 * all flags into the Animator through Aniim. Trigger callbacks set hurt flags and knockback. While
 * hurt1 or hurt2 is set, Update calls HealthPla.TruMau or TruNhiuMau every frame. Movement only
 * starts after a 3 second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GaiiPla : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets tagged "ene"; targetIndex selects the one this fighter faces.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;

    bool R = true;
    bool L = false;

    /// <summary>
    /// Set each frame by a 0.1 radius overlap circle at ce against the layers in las.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// Entered when St passes 1.7. While SS is set, jumpHigh is held at 0, Skill1 spawns no
    /// projectile, sk2 spawns satD instead of satX, and sk3 dashes for 2 s instead of summoning
    /// Cop.
    /// </summary>
    public bool SS;
    public Transform ban;
    public Transform baan;
    public GameObject ruaa;
    public GameObject khoi;

    public GameObject satX;
    public GameObject satD;

    public GameObject Cop;

    /// <summary>
    /// Active skill flags. Update clears sk1 after 1 s, sk2 after 1.5 s, and sk3 after 1 s outside
    /// SS or 2 s in SS.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// St counts time inside the current hoi and is reset whenever hoi is off. HetS counts time
    /// spent in SS.
    /// </summary>
    public float St;
    public float HetS;

    /// <summary>
    /// Cooldown counters that grow by deltaTime every frame and three times as fast during hoi. A
    /// skill is ready when its counter is at or above its max, and the counter is zeroed when the
    /// skill starts.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;

    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement and skills. hurt1 and hurt2 select which health call repeats, and how
    /// long, through ht1/hu1 and ht2/hu2.
    /// </summary>
    public bool hurt = false;
    public bool hurt1 = false;
    public bool hurt2 = false;
    public float hu1;
    public float hu2;
    private float ht1 = 0f;
    private float ht2 = 0f;

    /// <summary>
    /// die marks a knockdown. chet is set once HealthPla.Mau drops to zero or below and is never
    /// cleared in this class. demm counts the startup delay.
    /// </summary>
    public bool die;
    public bool chet;
    public float demm ;

    /// <summary>
    /// hoi lasts hho seconds, a value HoiSkil picks between 1 and 3.5.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;

    /// <summary>
    /// stat and attt are the ends of a linecast against mas; a hit sets sightAtt, which makes
    /// Update attack.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Blocks a second dash until teleTimer passes teleDuration.
    /// </summary>
    public bool tele;

    private float teleTimer = 0;
    private int targetIndex;
    private float teleDuration = 1.5f;

    // Use this for initialization
    void Start()
    {
        demm = 0;

        // Random.Range with int bounds excludes the max, so with 3 targets targetIndex is 0, 1 or
        // 2.
        plaa = GameObject.FindGameObjectsWithTag("ene");
        if (plaa.Length > 1)
        {
            targetIndex = Random.Range(0, plaa.Length);
        }
        else
        {
            targetIndex = 0;
        }

        // Zeroed counters mean every skill begins on cooldown.
        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes the list when it is empty or the chosen target has been destroyed. The Length
        // check runs first, so the index is never read on an empty array.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[targetIndex] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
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
        if (St > 1.7f)
        {
            SS = true;
        }
        // Jump power stays at 0 for the whole state. Leaving needs HetS over 10 and no hoi or
        // skill active; at HetS = 10.2 with sk1 set, SS stays on until sk1 clears, and then
        // jumpHigh returns to 12.
        if (SS == true)
        {
            jumpHigh = 0;
            HetS += Time.deltaTime;
            if (HetS > 10f)
            {
                if (hoi == false)
                {
                    if (sk1 == false)
                    {
                        if (sk2 == false)
                        {
                            if (sk3 == false)
                            {
                                jumpHigh = 12f;
                                SS = false;
                                HetS = 0;
                            }
                        }
                    }
                }
            }
        }

        // Counters gain 1 + 2 times deltaTime here, so a 2 s hoi adds 6 s to each of t1 to t3. St
        // keeps growing during a long hoi; at 1.7 s SS begins.
        if (hoi == true)
        {
            St += Time.deltaTime;
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2*Time.deltaTime;
            t2 += 2*Time.deltaTime;
            t3 += 2*Time.deltaTime;
        }
        else
        {
            St = 0;
            Hoii = 0;
        }
        // The counter stops once it reaches 3, and Movve waits for it to pass 3.
        if (demm < 3f)
        {
            demm += Time.deltaTime;
        }
        
        Aniim();
       
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Movve runs only when not hurt, past the delay, alive, not knocked down, not in sk2 and
        // not in hoi.
        if(hurt==false)
        {
            if(demm>3f)
            {
                if (chet==false)
                {
                    if (die == false)
                    {
                        if (sk2 == false)
                        {
                            if (hoi == false)
                            {
                                Movve();
                            }
                        }
                    }
                }
            }
        }
       

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // A new coroutine starts every frame, so the scale applied on a frame reflects where the
        // target was half a second earlier.
        if (plaa.Length > 0 && transform.position.x > plaa[targetIndex].transform.position.x)
        {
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
        // The linecast is skipped while hurt or during any skill, so sightAtt keeps its last value
        // until it runs again.
        if(hurt==false)
        {
            if(sk1==false)
            {
                if (sk2 == false)
                {
                    if (sk3 == false)
                    {
                        Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
                        sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
                    }
                }
            }
        }
        // Attacking cancels hoi on the same frame.
        if(sightAtt)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        if(tele==true)
        {
            teleTimer = teleTimer + Time.deltaTime;
            if(teleTimer>teleDuration)
            {
                tele = false;
                teleTimer = 0;
            }
        }

        if(sk1==true)
        {
            demSkil1 += Time.deltaTime;
            if(demSkil1>1f)
            {
                
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Random.Range(1, 6) yields 1 to 5, so each frame has a 1 in 5 chance to spawn. Over 1.5 s
        // at 60 frames per second, that averages about 18 projectiles.
        if(sk2==true)
        {
            if(SS==false)
            {
                int w = Random.Range(1, 6);
                if(w==3)
                {
                    SK22();
                }
               
               
            }
            else
            {
                int g = Random.Range(1, 6);
                if (g == 3)
                {
                    SKK2();
                }
                
            }
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // Outside SS, the skill roots the fighter for 1 s, then sets speed to 10 and jumpHigh to
        // 12 whatever they were before.
        if(sk3==true)
        {
            demSkil3 += Time.deltaTime;
            if(SS==false)
            {
                speed = 0;
                jumpHigh = 0;
                if (demSkil3 > 1f)
                {
                    speed = 10;
                    jumpHigh = 12f;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else
            {
                if (demSkil3 > 2f)
                {
                    
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
        }
        else{
            demSkil3 = 0;
        }
        
            // TruMau repeats every frame until ht1 passes hu1. Then die and both hurt flags for
            // this channel clear.
            if(hurt1==true)
            {
            hoi = false;
            HealthPla.TruMau();
                ht1 += Time.deltaTime;
                if(ht1>hu1)
                {
                    die = false;
                    ht1 = 0;
                    hurt = false;
                    hurt1 = false;
                }
            }
        // Same timing for hurt2, using TruNhiuMau, ht2 and hu2.
        if (hurt2 == true)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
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

    /// <summary>
    /// sk3 is checked only when the coroutine starts, not after the wait. A negative x scale is
    /// what the movement code treats as facing -x.
    /// </summary>
    IEnumerator XOOay1()
    {
        if(sk3==false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3.2f, 3f, 1f);
        }
       
    }
    IEnumerator XOOay2()
    {
        if(sk3==false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3.2f, 3f, 1f);
        }
      
    }
    /// <summary>
    /// Parameter names must match those defined in the Animator. speed is the absolute horizontal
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
        myanim.SetBool("SS", SS);

    }

    /// <summary>
    /// z runs from 1 to 149. 1 to 10 walks, 11 to 14 stops when grounded, 50 to 60 dashes at five
    /// times speed, 80 jumps, and 83 starts hoi unless attacking. 20, 30 and 40 fire skill 1, 2 or
    /// 3 once ready, so each skill has a 1 in 149 chance per frame.
    /// </summary>
    void Movve()
    {
        int z = Random.Range(1, 150);
        if(hurt==false)
        {
            if(z>=1 && z<=10)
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
            if(z>=50&&z<=60)
            {
                if(tele==false)
                {
                    if (transform.localScale.x > 0)
                    {
                        mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
                    }
                    tele = true;
                }
            }

            if(z>10 && z<15)
            {
                if(ground==true)
                {
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }
            }

            if(z==80)
            {
                Jumpp();
            }

            if(z==83)
            {
                if(att==false)
                {
                    HoiSkil();
                }
            }

            if (z==20 && t1>=max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);

                Skill1();
            }

            if( z ==30 && t2>= max2)
            {
                Skill2();
            }

            if(z==40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);

                Skill3();
            }  
        }
        
    }

    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// On the ground both blocks run, so a grounded jump also sets doubleJump. In the air, only a
    /// call while doubleJump is false lifts the fighter, and it sets the flag, so there is one air
    /// jump per landing.
    /// </summary>
    public void Jumpp()
    {
        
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

    /// <summary>
    /// Moves forward at a quarter of speed while attacking.
    /// </summary>
    public void Attackk()
    {
        
            att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// In SS the counter still resets and sk1 still runs, but SKK1 is not started, so no projectile
    /// appears.
    /// </summary>
    public void Skill1()
    {
        if(hurt==false)
        {
            if(sk3==false)
            {
                if(sk2==false)
                {
                    if(hoi==false)
                    {
                        if(ground==true)
                        {
                            t1 = 0;
                            sk1 = true;
                            if(SS==false)
                            {
                                StartCoroutine(SKK1());
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// khoi appears at once and ruaa 0.3 s later. When facing -x, ruaa's x scale is negated to
    /// mirror it.
    /// </summary>
    IEnumerator SKK1()
    {
        
            Instantiate(khoi, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.3f);
            GameObject BanC = Instantiate(ruaa, transform.position, Quaternion.identity) as GameObject;
            if (transform.localScale.x < 0)
            {
                float k = BanC.transform.localScale.x;
                k = -k;
                BanC.transform.localScale = new Vector3(k, BanC.transform.localScale.y, 1f);
            }
      
    }

    /// <summary>
    /// Only starts the state; Update spawns the projectiles while sk2 lasts.
    /// </summary>
    public void Skill2()
    {
        if(hurt==false)
        {
            if(sk3==false)
            {
                if(sk1==false)
                {
                    if(hoi==false)
                    {
                        if(ground==true)
                        {
                            t2 = 0;
                            sk2 = true;
                        }
                    }
                }

            }
        }
    }
    public void SK22()
    {
        GameObject BanC = Instantiate(satX, ban.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float k = BanC.transform.localScale.x;
            k = -k;
            BanC.transform.localScale = new Vector3(k, BanC.transform.localScale.y, 1f);
        }
    }

    public void SKK2()
    {
        GameObject BanC = Instantiate(satD, baan.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float k = BanC.transform.localScale.x;
            k = -k;
            BanC.transform.localScale = new Vector3(k, BanC.transform.localScale.y, 1f);
        }
    }

    /// <summary>
    /// The two blocks are independent. In SS the second block ignores the hurt, sk1, sk2 and hoi
    /// checks and needs only ground.
    /// </summary>
    public void Skill3()
    {
           if (hurt == false)
            {
                if (sk1 == false)
                {
                    if (sk2 == false)
                    {
                        if (hoi == false)
                        {
                            if(SS==false)
                            {
                                if (ground == true)
                                {
                                    t3 = 0;
                                    sk3 = true;
                                    StartCoroutine(SKK3());
                                }
                            }
                        }
                    }

                }
            }
        if(SS==true)
        {
            if(ground == true)
            {
                t3 = 0;
                sk3 = true;
                StartCoroutine(SKK3K());
            }
        }
    }

    /// <summary>
    /// Cop takes ce's x but keeps its prefab y and z.
    /// </summary>
    IEnumerator SKK3()
    {
        
        yield return new WaitForSeconds(0.5f);
        GameObject BanC = Instantiate(Cop, new Vector3(ce.transform.position.x, Cop.transform.position.y, Cop.transform.position.z), Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float k = BanC.transform.localScale.x;
            k = -k;
            BanC.transform.localScale = new Vector3(k, BanC.transform.localScale.y, 1f);
        }
    }

    /// <summary>
    /// After 0.6 s, lunges at three times speed in the facing direction.
    /// </summary>
    IEnumerator SKK3K()
    {
        yield return new WaitForSeconds(0.6f);

        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed*3 , mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed*3, mybody.velocity.y);
        }
    }
    /// <summary>
    /// For "danh", "da" and "cau", Random.Range(1, 9) gives 1 to 8, so a knockdown has a 1 in 8
    /// chance. It launches the fighter away from the collider at speed and jumpHigh; otherwise the
    /// push is half speed with no lift. In SS, jumpHigh is 0, so even a knockdown has no lift.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int w = Random.Range(1, 9);

            if (w == 1)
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

        if (col.tag == "da" )
        {
            hurt = true;
            hurt1 = true;

            int k = Random.Range(1, 9);

            if (k == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh );
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh );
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

        if(col.tag=="cau")
        {
            hurt = true;
            hurt2 = true;

            int k = Random.Range(1, 9);

            if (k == 1)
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

        // Knockdown with no knockback.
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
    /// Runs on every physics step of contact. "box" and "cau" repeat their effects, so "cau"
    /// rerolls its 1 in 8 knockdown each step. "giu" keeps hurt1 set without a knockdown. "len"
    /// launches straight up at twice jumpHigh.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if(col.tag=="box")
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
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            int k = Random.Range(1, 9);

            if (k == 1)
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
