/*
 * Runs one networked fighter. Each frame it keeps the fighter inside the arena, advances three
 * skill cooldowns and reads ground contact. It then applies held movement and ticks the attack,
 * dash, skill and hurt timers. Button handlers only set flags or velocities, and Update turns
 * those flags into motion on later frames. Trigger and collision callbacks set the hurt, die and
 * dinh flags, which lock movement and drain mau until the hurt timers expire. The health bar scale
 * and the Animator state reach peers through NetworkView RPCs, and the animation state is sent
 * only from the owning instance.
 */
using UnityEngine;

public class MadaraRiJo : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags, set by Left and Right and cleared together by Thooi. Update reapplies
    /// speed every frame while one is set, and when both are set the R branch runs last and wins.
    /// </summary>
    private bool R;
    private bool L;

    /// <summary>
    /// Recomputed every Update from a circle of radius 0.1 at ce against las. It gates the ground
    /// jump and resets doubleJump.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// While a skill flag is true, Update zeroes speed and jumpHigh and counts the matching demSkil
    /// timer. When that runs out it restores speed to 10 and jumpHigh to 12, fixed values rather
    /// than inspector ones, and clears the flag.
    /// </summary>
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// Seconds since each skill last started. Skill1 to Skill3 reset them to 0, and the max fields
    /// are the thresholds they are compared against to light the buttons.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;

    /// <summary>
    /// hurt blocks movement and new skills. hurt1 and hurt2 pick the drain rate, hu1 and hu2 are
    /// their lengths in seconds, and ht1 and ht2 time them.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
    public float hu2;
    private float ht1;
    private float ht2;
    /// <summary>
    /// die is set by launching hits and cleared when a hurt timer ends. chet turns true once mau
    /// reaches 0 and is never cleared here.
    /// </summary>
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;
    /// <summary>
    /// While hoi is true the cooldowns run three times as fast, and any hurt clears it.
    /// </summary>
    public bool hoi;
    /// <summary>
    /// True while touching a wall in the air; it suspends held movement so input cannot push into
    /// the wall.
    /// </summary>
    public bool dinh;
    private GameObject plaa;
    public GameObject MMa;

    /// <summary>
    /// Dash state: c counts direction presses, a times the window since the first press, and b is
    /// that window in seconds.
    /// </summary>
    private int c;
    float a;
    float b = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // MMa must be an object tagged Mau1, because Mauu scales it on every peer.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update()
    {
        // Clamps x to the range -8.4 to 8.4 before anything else this frame.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Example: with max1 of 6, t1 reaches it after 6 seconds normally, or after 2 while hoi
        // adds the extra 2 * deltaTime.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        if(mau <= 0)
        {
            chet = true;
        }
        // Every instance broadcasts the health bar refresh.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        // Only the owner sends its flags, so remote copies mirror the owner's state. The argument
        // order must match Aniim's parameters.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        

        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        if (!hurt && !dinh && !die)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);                
            }

            if (R)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);               
            }
        }
        if (ground)
        {
            doubleJump = false;
        }
        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // A first press sets c to 1 and opens a 0.5 second window; if it closes first, c resets. A
        // second press inside it makes c 2, and the next Update sets x velocity to 15 * speed for
        // one frame, e.g. 150 with speed 10. A Left followed by a Right also counts as two
        // presses.
        if(c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }else if(c >= 2)
        {
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        // sk1 and sk2 last just over 1 second and sk3 just over 2, with walking and jumping frozen
        // meanwhile.
        if (sk1)
         {
             speed = 0;
             jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if(demSkil1 > 1f)
            {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
         }else
         {
             demSkil1 = 0;
         }

         if (sk2)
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

         if (sk3)
         {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2f)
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

         // Example: with hu1 of 0.4, hurt1 drains 1.5 * 0.4 = 0.6 mau; hurt2 drains 2.5 per second
         // for hu2 seconds. Ending either one clears hurt and die, even if the other is still
         // running.
         if (hurt1)
         {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
             ht1 += Time.deltaTime;
             if (ht1 > hu1)
             {
                 die = false;
                 ht1 = 0;
                 hurt = false;
                 hurt1 = false;
             }
         }
          if(hurt2)
          {
            hoi = false;
            mau -= 2.5f * Time.deltaTime;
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
    /// Sets the bar's x scale to the remaining fraction, e.g. mau 30 of MauMax 100 gives 0.3. At or
    /// below 0 the scale is pinned to 0 so it never goes negative.
    /// </summary>
    [RPC]
    void Mauu()
    {
        if (mau > 0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else
        {
            MMa.transform.localScale = new Vector3(0, 1, 1);
        }
    }
    /// <summary>
    /// Runs on every peer, including the owner, so all copies show the same Animator state. The
    /// speed parameter is the absolute horizontal velocity.
    /// </summary>
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp)
    {
        myanim.SetBool("ground", gr);
        myanim.SetBool("att", at);
        myanim.SetBool("skil1", s1s);
        myanim.SetBool("skil2", s2s);
        myanim.SetBool("skil3", s3s);
        myanim.SetBool("hurt", hurtt);
        myanim.SetBool("die", diee);
        myanim.SetBool("hoi", hhoh);
        myanim.SetBool("chet", chett);
        myanim.SetFloat("speed", sp);
    }

    /// <summary>
    /// Mirrors scale x to face left and counts a press toward a dash, unless the fighter is hurt,
    /// die or chet.
    /// </summary>
    public void Left()
    {
        transform.localScale = new Vector3(-2.8f, 2.8f, 1);
        L = true;
        if (!hurt && !die && !chet)
        {
            c++;
        }
    }
    public void Right()
    {
        transform.localScale = new Vector3(2.8f, 2.8f, 1);
        R = true;
        if (!hurt && !die && !chet)
        {
            c++;
        }
    }
    /// <summary>
    /// Releasing a direction button stops horizontal motion at once instead of letting it coast.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }

    /// <summary>
    /// On the ground this jumps, and in the air it allows one more jump until landing resets
    /// doubleJump. A grounded press never sets doubleJump, because ground is still true at the
    /// second check.
    /// </summary>
    public void JuMp()
    {
        if (ground)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Lunges a quarter of speed toward the facing side, which is read from the sign of scale x.
    /// att then stays true for MaxAttTimer seconds.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        }else
        {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Starting a skill restarts its cooldown. A skill is refused while hurt, while hoi is on, or
    /// while a conflicting skill runs.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk2 && !hoi)
        {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2()
    {
        if (!hurt && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (!hurt && !sk1 && !sk2 && !hoi)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Hits push the fighter away from the hitting collider's x. For danh and da, Random.Range(1,
    /// 9) gives 1 to 8, so 1 time in 8 die is set and the fighter is launched with (speed,
    /// jumpHigh); otherwise it is pushed at half speed with no lift. While a skill holds speed at
    /// 0, the push is 0.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // Only danh plays the hit sound, and it plays on every peer.
            if (GetComponent<NetworkView>().isMine)
            {
                GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            }
            hurt = true;
            hurt1 = true;

            int r = Random.Range(1, 9);
            if (r == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed, jumpHigh); }
                else
                { mybody.velocity = new Vector2(-speed, jumpHigh); }

            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed / 2, 0); }
                else
                { mybody.velocity = new Vector2(-speed / 2, 0); }
            }

        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;

           
            int r = Random.Range(1, 9);
            if (r == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed, jumpHigh); }
                else
                { mybody.velocity = new Vector2(-speed, jumpHigh); }

            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                { mybody.velocity = new Vector2(speed / 2, 0); }
                else
                { mybody.velocity = new Vector2(-speed / 2, 0); }
            }
        }
        // cau always pushes without lift and uses the faster hurt2 drain.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            if (transform.position.x > col.transform.position.x)
            { mybody.velocity = new Vector2(speed / 2, 0); }
            else
            { mybody.velocity = new Vector2(-speed / 2, 0); }

        }
        // box sets die without changing velocity.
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
            { mybody.velocity = new Vector2(speed, jumpHigh); }
            else
            { mybody.velocity = new Vector2(-speed, jumpHigh); }
        }

        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            { mybody.velocity = new Vector2(speed, jumpHigh); }
            else
            { mybody.velocity = new Vector2(-speed, jumpHigh); }
        }
    }

    /// <summary>
    /// These run on every physics step while the fighter overlaps the collider, so the hurt flags
    /// are set again as soon as a timer clears them. While inside len, the fighter keeps being
    /// lifted at twice jumpHigh.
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
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;

            if (transform.position.x > col.transform.position.x)
            { mybody.velocity = new Vector2(speed / 2, 0); }
            else
            { mybody.velocity = new Vector2(-speed / 2, 0); }

        }
    }
    /// <summary>
    /// dinh is recomputed for each touching collider, so a non-wall contact in the same step can
    /// clear it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }   
}
