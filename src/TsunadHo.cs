/*
 * Runs one networked fighter. Each frame Update clamps x to [-8.4, 8.4], advances the cooldowns
 * t1–t3, and sends the health bar and animator flags to every peer through RPCs. It then
 * applies held run input, the double-tap dash, the attack and skill lock timers, and the health
 * drain of the two hurt states. The pad methods only set flags and velocities that Update acts on
 * later. Trigger callbacks set hurt, hurt1/hurt2 and die and apply knockback, and Skill1 and
 * Skill3 spawn their effects on every peer through RPC coroutines.
 */
using UnityEngine;
using System.Collections;

public class TsunadHo : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// R and L are held-direction flags. Right and Left set them, Thooi clears both, and Update
    /// rewrites horizontal velocity from them every frame.
    /// </summary>
    private bool R;
    private bool L;

    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform an , an1 , an2;
    public Transform be;

    public GameObject daa, DaM,Oc;
    /// <summary>
    /// While any of sk1–sk3 is set, Update forces speed and jumpHigh to 0 and advances that skill's
    /// demSkil timer.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Starting a skill resets its t clock to 0. max1–max3 are thresholds that t1–t3 are compared
    /// against elsewhere.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt blocks input and skills. hurt1 and hurt2 select the drain rate, hu1 and hu2 are their
    /// durations, and ht1 and ht2 time them.
    /// </summary>
    public bool hurt,hurt1,hurt2;
    public float hu1,hu2;
    private float ht1,ht2;
    public bool die,chet;
    public float MauMax;
    public float mau;

	public bool hoi,dinh;

    GameObject plaa;

    public GameObject MMa;
    // Use this for initialization
    void Start () {
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
        MMa = GameObject.FindGameObjectWithTag("Mau");
    }

    // Update is called once per frame
    private int c;
    /// <summary>
    /// c counts accepted Left/Right presses. a times the gap after the first press, and b is the
    /// 0.5 s window allowed for the second.
    /// </summary>
    private float a, b = 0.5f;
    void Update () {
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        // The cooldowns advance only once an object tagged "ene" has been found.
        if (plaa == null) { plaa = GameObject.FindGameObjectWithTag("ene"); }
        else { t1 += Time.deltaTime; t2 += Time.deltaTime; t3 += Time.deltaTime; }
        // While hoi is set, each timer gains two extra deltaTime per frame, so with plaa found
        // they run at three times real time.
        if (hoi) { t1 += 2*Time.deltaTime; t2 += 2 * Time.deltaTime; t3 += 2 * Time.deltaTime; }
        if (mau<=0) { chet = true; }
        // Every instance sends this every frame, and each receiver redraws from its own mau.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        if (GetComponent<NetworkView>().isMine)
        {
            // Only the owner pushes animator state. The ground sent here is last frame's value,
            // because it is recomputed just below.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        // Grounded means some collider on layers las lies within 0.1 units of ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Knockback set by the trigger callbacks persists because run input is skipped while hurt,
        // die or dinh is set.
        if (!hurt && !dinh && !die)
        {
            if (L) { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }
            // If both flags are set, R wins because it is written last.
            if (R) { mybody.velocity = new Vector2(speed, mybody.velocity.y); }
        }
        if (ground) { doubleJump = false; }

        if (att)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }

        // With one press counted, the count resets if no second press arrives within b (0.5 s).
        if (c == 1)
        {
            a += Time.deltaTime;
            if (a > b) { c = 0;a = 0; }
        }
        else if (c >= 2)
        {
            // A second press inside the window gives a one-frame burst of 15 × speed, for example
            // 150 when speed is 10.
            if (L) { mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y); }
            if (R) { mybody.velocity = new Vector2(15 * speed, mybody.velocity.y); }
            a = 0;
            c = 0;
        }

        if (sk1)
        {
            // With speed and jumpHigh at 0, run, jump, the attack lunge and knockback all have
            // zero strength for the skill's duration.
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            // After 1.5 s, speed and jumpHigh are set to the fixed values 10 and 12, whatever they
            // were before. sk2 ends after 1 s and sk3 after 0.5 s the same way.
            if (demSkil1 > 1.5f) { speed = 10;jumpHigh = 12; demSkil1 = 0;sk1 = false; }
        }
        else { demSkil1 = 0; }
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f) { speed = 10; jumpHigh = 12; demSkil2 = 0; sk2 = false; }
        }
        else { demSkil2 = 0; }
        if (sk3)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 0.5f) { speed = 10; jumpHigh = 12; demSkil3 = 0; sk3 = false; }
        }
        else { demSkil3 = 0; }

        // hurt1 drains 1.5 health per second until ht1 passes hu1. For example, hu1 = 2 costs
        // about 3 health.
        if (hurt1) {
            // Any drain also cancels hoi, which stops the faster cooldowns.
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            // Ending either drain clears hurt and die even if the other drain is still running.
            if (ht1 > hu1) { die = false; ht1 = 0; hurt = false;hurt1 = false; }
        }
        if (hurt2) {
            hoi = false;
            mau -= 2.5f * Time.deltaTime;
            ht2 += Time.deltaTime;
            if (ht2 > hu2) { die = false;ht2 = 0; hurt = false;hurt2 = false; }
        }
    }
    /// <summary>
    /// Sets the bar's x scale to the health fraction, so mau 30 of MauMax 100 gives 0.3. At 0 or
    /// below, the scale is 0.
    /// </summary>
    [RPC]
    void Mauu() {
        if (mau>0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else { MMa.transform.localScale = new Vector3(0, 1, 1); }
    }
    /// <summary>
    /// Runs on every peer and copies the owner's flags and absolute horizontal speed into the
    /// Animator.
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
    /// Ignored during sk2 and sk3 but not sk1. It faces the sprite by setting x scale to -3 and
    /// counts toward the dash unless hurt, die or chet is set.
    /// </summary>
    public void Left()
    {
        if (!sk2 && !sk3) { transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (!hurt && !die && !chet) c++;
        }
    }
    public void Right()
    {
        if (!sk2 && !sk3) { transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (!hurt && !die && !chet) c++;
        }
    }
    /// <summary>
    /// Releasing clears both directions and stops horizontal motion at once.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    public void HoiSkil() { hoi = true; }
    public void ThoiHoi() { hoi = false; }

    /// <summary>
    /// A call jumps at most once: either from the ground, or once in the air until landing resets
    /// doubleJump.
    /// </summary>
    public void JuMp()
    {
        if (ground) { mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh); }
        if (!ground && !doubleJump)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Sets att for MaxAttTimer seconds and lunges a quarter of speed in the direction given by the
    /// sign of the x scale.
    /// </summary>
    public void ATTACKK()
    {
        att = true;
        if (transform.localScale.x > 0) { mybody.velocity = new Vector2(speed / 4, mybody.velocity.y); }
        else { mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y); }
    }

    /// <summary>
    /// Refused while hurt, hoi or another skill is active. Otherwise it restarts t1 and starts SKK1
    /// on all peers.
    /// </summary>
    public void Skill1(){ if (!hurt && !sk3 && !sk2 && !hoi) { t1 = 0; sk1 = true;
            GetComponent<NetworkView>().RPC("SK1K", RPCMode.AllBuffered);
        } }
    [RPC]
    void SK1K() { StartCoroutine(SKK1()); }
    /// <summary>
    /// Spawns daa at ce after 0.2 s, then DaM at an, an1 and an2 at 0.4, 0.5 and 0.6 s.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.2f);
        Instantiate(daa, ce.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        Instantiate(DaM, an.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, an1.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, an2.transform.position, Quaternion.identity);
    }
    /// <summary>
    /// Skill2 changes state only and sends no RPC.
    /// </summary>
    public void Skill2() { if (!hurt && !sk3 && !sk1  && !hoi) { t2 = 0; sk2 = true; } }
    public void Skill3() { if (!hurt && !sk1 && !sk2  && !hoi) { t3 = 0; sk3 = true;
            GetComponent<NetworkView>().RPC("SK3K", RPCMode.AllBuffered);
        } }
    [RPC]
    void SK3K() { StartCoroutine(SKK3()); }
    /// <summary>
    /// After 0.2 s, spawns Oc at be and negates its x scale when the character faces left.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(Oc, be.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float a = BanC.transform.localScale.x;
            a = -a;
            BanC.transform.localScale = new Vector3(a, BanC.transform.localScale.y, 1);
        }
    }

    [RPC]
    void AudiDau() {
        GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Knockback points away from the collider: a positive x velocity when this object is to its
    /// right.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            // The hit sound plays on every peer, and only for "danh".
            AudiDau();
            hurt = true;
            hurt1 = true;
            // Integer Random.Range excludes 9, so a roll of 1 (one chance in eight) sets die and
            // launches at (±speed, jumpHigh). Any other roll gives a flat push of speed/2.
            int rand = Random.Range(1, 9);
            if (rand == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, jumpHigh); }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else { if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); }
                else { mybody.velocity = new Vector2(-speed / 2, 0); }
            }
        }
        if (col.tag == "da")
        {
            hurt = true;
            hurt1 = true;
            int rand = Random.Range(1, 9);
            if (rand == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, jumpHigh); }
                else { mybody.velocity = new Vector2(-speed, jumpHigh); }
            }
            else { if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); }
                else { mybody.velocity = new Vector2(-speed / 2, 0); }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); }
            else { mybody.velocity = new Vector2(-speed / 2, 0); }
        }
        // "box" sets die without touching velocity.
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
            if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, jumpHigh); }
            else { mybody.velocity = new Vector2(-speed, jumpHigh); }
        }
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed, jumpHigh); }
            else { mybody.velocity = new Vector2(-speed, jumpHigh); }
        }
    }
    /// <summary>
    /// These run on every physics step while overlapping, so "cau" keeps pushing and "len" keeps
    /// setting upward velocity to twice jumpHigh.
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
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            if (transform.position.x > col.transform.position.x) { mybody.velocity = new Vector2(speed / 2, 0); }
            else { mybody.velocity = new Vector2(-speed / 2, 0); }
        }
    }
    /// <summary>
    /// Each reported contact rewrites dinh, so touching a non-wall collider or being grounded
    /// clears it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && !ground) dinh = true;
        else dinh = false;
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall") dinh = false;
    }
}
