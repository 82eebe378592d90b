/*
 * Controls a fighter on a Rigidbody2D that takes objects tagged "ene" as opponents and follows one
 * chosen at random. Update raises three cooldown counters every frame and speeds them up during
 * the hoi state. After a start delay of about 3 s it hands control to Movve, which rolls one
 * random action per frame. A linecast from stat to attt triggers attacks, and each skill flag
 * clears itself after a fixed time. Trigger callbacks set hurt flags that make Update call
 * HealthPla repeatedly until a timed window closes, and Aniim mirrors all flags into the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MinatooPla : MonoBehaviour
{

    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Opponents found by tag; m is the index of the followed one, chosen again on every refresh.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform ba;
    public GameObject coc;

    /// <summary>
    /// Running-skill flags with their elapsed times; the limits are 1.7 s for skill 1, 1 s for
    /// skill 2 and 3 s for skill 3.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;

    /// <summary>
    /// Each tN counts up over time and must reach maxN before skill N can start; starting it resets
    /// tN to 0.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt1 windows last hu1 seconds and call HealthPla.TruMau each frame; hurt2 windows last hu2
    /// and call HealthPla.TruNhiuMau.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;

    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;

    /// <summary>
    /// chet follows HealthPla.Mau reaching zero and is never reset in this class; die ends together
    /// with the hurt window.
    /// </summary>
    public bool die;
    public bool chet;
    public float demm;

    /// <summary>
    /// hoi lasts a random hho seconds, tracked by Hoii, and adds two extra seconds per second to
    /// every cooldown.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;

    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// After a dash, tele stays set for b = 1.5 s, timed by a.
    /// </summary>
    public bool tele;
    private float a;
    private float b = 1.5f;
    private int m;

    // Use this for initialization
    void Start()
    {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");
        // Random.Range with int bounds never returns plaa.Length, so the index stays in range;
        // with a single opponent m is simply 0.
        if (plaa.Length > 1)
        {
            m = Random.Range(0, plaa.Length);
        }
        else
        {
            m = 0;
        }

        t1 = 0; t2 = 0; t3 = 0;
        mybody = GetComponent<Rigidbody2D>();// lấy component của cái thằng này
        myanim = GetComponent<Animator>();// lấy component của cái animation này
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshing when the followed opponent is destroyed relies on Unity treating destroyed
        // objects as null; with no opponents m stays 0 and facing is skipped.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null))
        {
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1)
            {
                m = Random.Range(0, plaa.Length);
            }
            else
            {
                m = 0;
            }
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi == true)
        {

            // Example: hho = 3 keeps hoi for about 3 s, adding about 9 s to each counter in total.
            Hoii += Time.deltaTime;
            if (Hoii >= hho)
            {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2f * Time.deltaTime;
            t2 += 2f * Time.deltaTime;
            t3 += 2f * Time.deltaTime;
        }
        else
        {
            Hoii = 0;
        }

        // Once demm reaches 3 it is left alone, so the delay is paid only once per instance.
        if (demm < 3)
        {
            demm += Time.deltaTime;
        }
        // Animator values come from the state before this frame's attack, skill and hurt handling.
        Aniim();
        if (HealthPla.Mau <= 0)
        {
            chet = true;
        }
        // Skills 1 and 3 still allow Movve, while skill 2 and hoi stop it.
        if ((hurt == false) && (demm > 3) && (chet == false) && (die == false) && (sk2 == false) && (hoi == false))
        {
            Movve();
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las); // tư duy phép check cơ thể có chạm đất hay không
        // While a target exists, a new turning coroutine starts every frame and applies its facing 0.5 s later.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x)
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
        // The sight line is refreshed only while idle; during a skill or hurt the previous result
        // still drives attacks.
        if ((hurt == false) && (sk1 == false) && (sk2 == false) && (sk3 == false))
        {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // Spotting something on layer mas always cancels hoi, so hoi and attacking never overlap
        // for a whole frame.
        if (sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        {
            att = false;
        }

        if (tele == true)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                tele = false;
                a = 0;
            }
        }

        if (sk1 == true)
        {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.7f)
            {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }

        // Skill 2 freezes movement and jumping for 1 s, then sets speed to 10 and jumpHigh to 12
        // regardless of their earlier values.
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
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

        // Skill 3 freezes the same way for 3 s before setting the same fixed values.
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3)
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

        // The health call repeats on every frame of the window: hu1 = 0.5 at 30 frames per second
        // gives about 15 calls.
        if (hurt1 == true)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Closing this window clears hurt and die even while hurt1 may still be counting.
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
    /// sk2 and sk3 are checked only at the start; a skill begun during the 0.5 s delay does not
    /// prevent the turn.
    /// </summary>
    IEnumerator XOOay1()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3, 3, 1);
        }
    }
    IEnumerator XOOay2()
    {
        if (sk2 == false && sk3 == false)
        {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3, 3, 1);
        }
    }
    void Aniim()
    {
        myanim.SetBool("ground", ground); // animation dở đất lên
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
    /// <summary>
    /// One roll in 1–149 selects at most one action: walk (1–10), stop when grounded (11–14), skill
    /// 1 (20), skill 2 (30), skill 3 (40), dash at five times speed (50–60, not during tele), jump
    /// (80) or hoi (83, not while attacking). Example: a roll of 12 in the air does nothing, since
    /// stopping needs ground.
    /// </summary>
    void Movve()
    {
        int nhanvat = Random.Range(1, 150);
        if (hurt == false)
        {
            if (nhanvat >= 1 && nhanvat <= 10)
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
            if (nhanvat >= 50 && nhanvat <= 60 && tele == false)
            {
                if (transform.localScale.x > 0)
                {
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                }
                else
                {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (nhanvat > 10 && nhanvat < 15 && ground == true)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
            if (nhanvat == 80)
            {
                Jumpp();
            }
            if (nhanvat == 83 && att == false)
            {
                HoiSkil();
            }
            if (nhanvat == 20 && t1 >= max1)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (nhanvat == 30 && t2 >= max2)
            {
                Skill2();
            }
            if (nhanvat == 40 && t3 >= max3)
            {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }
    /// <summary>
    /// hho falls anywhere from 1 to 3.5 s inclusive.
    /// </summary>
    public void HoiSkil()
    {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    /// <summary>
    /// From the ground one call sets the vertical velocity and spends doubleJump; one more call in
    /// the air is allowed until ground resets it.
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
    /// Drifts forward at speed / 4 while attacking, e.g. 2.5 when speed is 10.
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
    /// The guard blocks the skill when airborne, hurt, in hoi or in a conflicting skill; t1 is then
    /// left as it was.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
        }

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
    /// <summary>
    /// The projectile coc appears at ba 0.2 s after the skill starts, mirrored on x when the
    /// fighter faces left at that moment.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(.2f);
        GameObject BanC = Instantiate(coc, ba.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float daylad = BanC.transform.localScale.x;
            daylad = -daylad;
            BanC.transform.localScale = new Vector3(daylad, BanC.transform.localScale.y, 1);
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// "danh", "da" and "cau" share one pattern: hurt plus hurt1 or hurt2, then a 1-in-8 chance
    /// (roll 1 of 1–8) to knock down and launch away at speed and jumpHigh, or else a flat push
    /// away at half speed. Only "danh" plays the AudioSource. "box", "bay" and "kik" always knock
    /// down, and only "bay" and "kik" launch.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) // nó là va chạm của 2 thg cơ thể
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int may = Random.Range(1, 9); // máy nó tạo ngẫu nhiên số lượng
            if (may == 1)
            {
                die = true; // chết
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int may = Random.Range(1, 9); // máy nó tạo ngẫu nhiên số lượng
            if (may == 1)
            {
                die = true; // chết
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int may = Random.Range(1, 9); // máy nó tạo ngẫu nhiên số lượng
            if (may == 1)
            {
                die = true; // chết
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true; // chết          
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
            die = true; // chết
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
    /// Called on each physics step during overlap: "cau" gets a new knock-down roll every step,
    /// "giu" hurts without moving, and "len" launches straight up at twice jumpHigh.
    /// </summary>
    void OnTriggerStay2D(Collider2D col) // nó là va chạm của 2 thg cơ thể
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true; // chết          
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
            die = true; // chết
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int may = Random.Range(1, 9); // máy nó tạo ngẫu nhiên số lượng
            if (may == 1)
            {
                die = true; // chết
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x)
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
