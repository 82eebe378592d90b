/*
 * Controls one networked fighter and reports its health on the bar tagged "Mau1". The cooldowns
 * t1–t3 advance every frame unconditionally, and faster while hoi is set. Update replicates health
 * and animator flags by buffered RPC, then applies run input, the double-tap dash, and the attack,
 * skill and hurt timers in that order. Pad calls only set flags and velocities for Update to act
 * on. Triggers and collisions set the hurt, die and dinh states, and Skill1 and Skill3 run their
 * effect coroutines on every peer.
 */
using UnityEngine;
using System.Collections;

public class TsunadJo : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    private bool R;
    /// <summary>
    /// R and L persist between frames, so one press keeps the character running until Thooi clears
    /// them.
    /// </summary>
    private bool L;

    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform an, an1, an2;
    public Transform be;

    public GameObject daa, DaM,Oc;
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1–t3 count seconds since each skill last started. max1–max3 are only read by code outside
    /// this class.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    public bool hurt,hurt1,hurt2;
    public float hu1,hu2;
    /// <summary>
    /// ht1 and ht2 time the two drains against hu1 and hu2.
    /// </summary>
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
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    private int c;
    /// <summary>
    /// After a first direction press, the count drops back to 0 once a exceeds b, which is 0.5 s.
    /// </summary>
    private float a, b = 0.5f;
    void Update () {
		transform.position = new Vector3 (Mathf.Clamp(transform.position.x,-8.4f,8.4f) , transform.position.y , transform.position.z);
		// The cooldowns run even before any opponent is present.
		t1 += Time.deltaTime;
		t2 += Time.deltaTime;
		t3 += Time.deltaTime;
        // hoi adds two extra deltaTime per frame, so a 6 s cooldown refills in 2 s.
        if (hoi) { t1 += 2 * Time.deltaTime; t2 += 2 * Time.deltaTime; t3 += 2 * Time.deltaTime; }
        if (mau<=0) { chet = true; }
        // Sent by every instance each frame. Receivers scale the bar from their own copy of mau.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        if (GetComponent<NetworkView>().isMine)
        {
            // Only the owning peer replicates animator flags, and the ground value sent is last
            // frame's.
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }
        // The overlap test uses a 0.1-unit circle at ce against layers las.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Trigger knockback is not overwritten while hurt, die or dinh blocks run input.
        if (!hurt && !dinh &&!die)
        {
            if (L) { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }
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

        if (c == 1)
        {
            a += Time.deltaTime;
            // One press and a 0.5 s wait resets the dash count.
            if (a > b) { c = 0; a = 0; }
        }
        else if (c >= 2)
        {
            // A double tap sets x velocity to 15 × speed for one frame, then resets the counter.
            if (L) { mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y); }
            if (R) { mybody.velocity = new Vector2(15 * speed, mybody.velocity.y); }
            a = 0;
            c = 0;
        }

        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            // Fixed values 10 and 12 are restored when the 1.5 s lock ends. sk2 and sk3 lock for 1
            // s and 0.5 s.
            if (demSkil1 > 1.5f) { speed = 10; jumpHigh = 12; demSkil1 = 0; sk1 = false; }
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
        if (hurt1)
        {
            hoi = false;
            // hurt1 costs 1.5 health per second and hurt2 costs 2.5. Both can run together,
            // draining 4 per second.
            mau -= 1.5f * Time.deltaTime;
            ht1 += Time.deltaTime;
            // Expiry clears hurt and die as well, even while the other drain continues.
            if (ht1 > hu1) { die = false; ht1 = 0; hurt = false; hurt1 = false; }
        }
        if (hurt2)
        {
            hoi = false; 
            mau -= 2.5f * Time.deltaTime;
            ht2 += Time.deltaTime;
            if (ht2 > hu2) { die = false; ht2 = 0; hurt = false; hurt2 = false; }
        }
    }
    /// <summary>
    /// A negative mau still gives a bar scale of 0, not a negative width.
    /// </summary>
    [RPC]
    void Mauu()
    {
        if (mau>0)
        {
            MMa.transform.localScale = new Vector3(mau / MauMax, 1, 1);
        }
        else { MMa.transform.localScale = new Vector3(0, 1, 1); }
    }
    /// <summary>
    /// Applies the owner's replicated state on every peer, including the absolute horizontal speed
    /// used for the run animation.
    /// </summary>
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett,float sp)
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
    public void Left()
    {
        // Flips the facing through the x scale (-3), which ATTACKK and SKK3 later read for
        // direction.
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
    /// Zeroes horizontal velocity at once instead of waiting for Update.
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
    /// Both branches cannot fire in one call, because ground decides between them. While a skill
    /// holds jumpHigh at 0, a jump only cancels vertical motion.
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

    public void ATTACKK()
    {
        // att clears after MaxAttTimer seconds.
        att = true;
        if (transform.localScale.x > 0) { mybody.velocity = new Vector2(speed / 4, mybody.velocity.y); }
        else { mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y); }
    }

    /// <summary>
    /// No cooldown check here: the call resets t1 whenever the state checks pass.
    /// </summary>
    public void Skill1(){ if (!hurt && !sk3 && !sk2 && !hoi) { t1 = 0; sk1 = true;
            GetComponent<NetworkView>().RPC("SK1K", RPCMode.All);
        } }
    [RPC]
    void SK1K() { StartCoroutine(SKK1()); }
    /// <summary>
    /// Every peer runs this, spawning daa and then three DaM at an, an1 and an2 over 0.6 s.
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
    public void Skill2() { if (!hurt && !sk3 && !sk1 && !hoi) { t2 = 0;sk2 = true; } }
    /// <summary>
    /// Skill3 needs the same state checks, restarts t3 and triggers SKK3 on all peers.
    /// </summary>
    public void Skill3() { if (!hurt && !sk1 && !sk2 && !hoi) { t3 = 0;sk3 = true;
            GetComponent<NetworkView>().RPC("SK3K", RPCMode.All);
        } }
    [RPC]
    void SK3K() { StartCoroutine(SKK3()); }
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        // The spawned Oc's x scale is mirrored only when this character faces left.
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
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            if (GetComponent<NetworkView>().isMine) GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true;
            hurt1 = true;
            // The integer range is 1–8. Only a 1 launches with die set, and the rest push sideways
            // at half speed.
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
        // "box" marks die and hurt2 but leaves velocity unchanged.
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
        // "kik" combines the faster drain with die and a full launch away from the source.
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
    /// Stay callbacks repeat while overlapping, so "giu" and "box" keep refreshing hurt and their
    /// drains never time out while inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D col) {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu") {
            hurt = true;
            hurt1 = true;
        }
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // Vertical launch at 2 × jumpHigh. It is 0 during a skill, because jumpHigh is 0 then.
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
    /// dinh is set only for wall contact while airborne. Any other reported contact clears it.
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
