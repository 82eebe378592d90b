/*
 * Runs one networked fighter: button methods set direction, jump, attack and skill state, and
 * Update applies movement, the double-tap dash, skill durations, hurt drains and cooldown growth
 * each frame. Tag-based trigger callbacks set hurt and die with knockback, and wall contact sets
 * dinh. The health bar tagged Mau1 is redrawn on all peers every frame, and the owner mirrors its
 * flags to every Animator copy through Aniim. Skill cooldowns t1–t3 advance from the first frame.
 */
using UnityEngine;
using System.Collections;

public class RakageJo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    private bool R, L;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// MaxAttTimer is how long att stays set after an attack.
    /// </summary>
    public float attTimer, MaxAttTimer;
    public GameObject set;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    /// <summary>
    /// ht1 and ht2 count time in the hurt1 and hurt2 drains until they pass hu1 and hu2.
    /// </summary>
    float ht1, ht2;
    public bool die, chet;
    public float MauMax, mau;
    public bool hoi;
    public bool dinh;
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts direction presses, and a times the b = 0.5-second window in which a second press
    /// triggers the dash.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    // Use this for initialization
    void Start()
    {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        // The bar object is looked up by the tag Mau1, so an inspector value is replaced at start.
        MMa = GameObject.FindGameObjectWithTag("Mau1");

    }

    // Update is called once per frame
    void Update()
    {
        // Horizontal position is kept within ±8.4 before the rest of the frame runs.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
        // Holding hoi triples the cooldown rate: base deltaTime plus 2 × deltaTime, so 9 seconds
        // of cooldown pass in 3.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        if (mau <= 0)
        {
            chet = true;
        }
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        // Only the owner sends Aniim. ground is still last frame's value here, because it is
        // measured on the next line.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);


        // Held movement is skipped while hurt, while launched (die) or while against a wall in the
        // air (dinh), so knockback velocity survives.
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


        // A first press opens a 0.5-second window; after it, c and a reset, and a second press
        // inside it makes c 2.
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b)
            {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2)
        {
            if (L)
            {
                // The dash is 15 × speed for one frame (150 at speed 10) until held movement
                // overwrites it next frame.
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }






        // Every grounded frame of skill 1 sends GiatSet again, spawning one more set object per
        // frame on all peers.
        if (sk1)
        {
            if (ground && GetComponent<NetworkView>().isMine)
            {
                GetComponent<NetworkView>().RPC("GiatSet", RPCMode.All);
            }
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {
                mybody.gravityScale = 3;
                demSkil1 = 0;
                sk1 = false;

            }
        }
        else
        {
            demSkil1 = 0;
        }
        // Skill 2 lasts one second, and Left and Right are refused meanwhile, so facing stays
        // fixed.
        if (sk2)
        {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                demSkil2 = 0;
                sk2 = false;

            }
        }
        else
        {
            demSkil2 = 0;
        }

        // For three seconds speed and jumpHigh are zero, then they become the fixed values 10 and
        // 12.
        if (sk3)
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

        // hurt1 drains 1.5 health per second and cancels hoi. After hu1 seconds it clears die and
        // hurt, letting movement resume.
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
        // hurt2 drains 2.5 per second for hu2 seconds, and overlapping drains add up to 4 per
        // second.
        if (hurt2)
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
    /// The bar's x scale is mau / MauMax, for example 45 / 60 = 0.75, and it is floored at 0 once
    /// health is gone.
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
    /// Receives the owner's state so that each peer's Animator shows the same flags and horizontal
    /// speed.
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
    /// Flips the fighter to face left and sets L. The dash count only grows when it is not hurt,
    /// die or chet.
    /// </summary>
    public void Left()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }
        }

    }
    public void Right()
    {
        if (!sk2 && !sk3)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (!hurt && !die && !chet)
            {
                c++;
            }
        }

    }
    /// <summary>
    /// Stops horizontal motion immediately and clears both held directions.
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
    /// ground is fixed for the whole call, so each press does either a ground jump or the one air
    /// jump, never both.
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
    /// The lunge is speed / 4 toward the facing side, judged by the sign of x scale.
    /// </summary>
    public void ATTACKK()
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
    /// Refused while hurt, charging hoi or running skill 2 or 3. Otherwise it resets t1 and
    /// launches on every peer through SK1K.
    /// </summary>
    public void Skill1()
    {
        if (!hurt && !sk3 && !sk2 && !hoi)
        {
            t1 = 0;
            sk1 = true;

            GetComponent<NetworkView>().RPC("SK1K", RPCMode.AllBuffered );
        }
            
    }

    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }

    /// <summary>
    /// Upward launch at 1.5 × jumpHigh, then sk1 is set after 0.2 seconds so that remote copies
    /// also count the skill as active.
    /// </summary>
    IEnumerator SKK1()
    {
        mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh * 1.5f);
        yield return new WaitForSeconds(0.2f);
        sk1 = true;
    }

    [RPC]
    void GiatSet()
    {
        StartCoroutine(Giat());
    }
    /// <summary>
    /// Spawns at ce's x while keeping the set prefab's own y and z.
    /// </summary>
    IEnumerator Giat()
    {
        yield return new WaitForSeconds(0.2f);
        Instantiate(set, new Vector3(ce.transform.position.x, set.transform.position.y, set.transform.position.z), Quaternion.identity);
    }
    public void Skill2()
    {
        
        
        if (!hurt && !sk3 && !sk1 && !hoi)
        {
            t2 = 0;
            sk2 = true;
            GetComponent<NetworkView>().RPC("SK2K", RPCMode.AllBuffered);
        }
    }

    [RPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }

    /// <summary>
    /// After 0.2 seconds the fighter dashes at 4 × speed toward the facing side.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed * 4, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed * 4, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Skill 3 reaches other peers only through the sk3 flag that Aniim carries.
    /// </summary>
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
    /// Pushes always point away from the touching object's x. For danh and da, Random.Range(1, 9)
    /// yields 1–8, so 1 hit in 8 launches the fighter at (speed, jumpHigh) with die set; the others
    /// push at half speed. bay and kik always launch, cau pushes, and box sets die without a push.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {


        if (col.tag == "danh")
        {
            if (GetComponent<NetworkView>().isMine)
            {
                GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            }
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

        if (col.tag == "da")
        {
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
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            if (transform.position.x > col.transform.position.x)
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
    /// The flags are re-set on every step of overlap, keeping the drain active for as long as it
    /// lasts. len keeps lifting the fighter at 2 × jumpHigh.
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

    /// <summary>
    /// dinh is set only for an airborne wall contact, and any other contact clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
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

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }


    }
}
