/*
 * Runs a networked 2D fighter whose public input methods only set flags, velocities and timers,
 * which Update then applies and ages once per frame. Trigger and collision callbacks set the hurt,
 * knockdown and wall flags that Update later drains and clears. NetworkView RPCs rescale the
 * health bar, mirror the owner's animator flags, play the hit sound and spawn skill projectiles on
 * every peer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShiSuJo : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;

    public float speed;
    public float jumpHigh;
    /// <summary>
    /// R and L are set by Right and Left and cleared only by Thooi. If both are true, the R line in
    /// Update runs last and its velocity wins.
    /// </summary>
    bool R;
    bool L;

    /// <summary>
    /// ground is refreshed each Update by a 0.1-radius circle test at ce against las. doubleJump
    /// records that the one mid-air jump has been spent.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ban;
    public GameObject lua, TryLu, Phon;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1–t3 count seconds since each skill last started: Skill1–Skill3 zero them, and Update keeps
    /// adding time.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    public bool hurt;
    public bool hurt1, hurt2;
    public float hu1, hu2;
    float ht1, ht2;

    /// <summary>
    /// die is a temporary knockdown that is cleared when the hurt states end. chet is set once
    /// health reaches zero, and nothing in this class clears it.
    /// </summary>
    public bool die, chet;

    public float MauMax, mau;
    public bool hoi, dinh;
    GameObject plaa;
    public GameObject MMa;
    /// <summary>
    /// c counts Left/Right presses for the dash, a times the window since the first press, and b is
    /// that window's length in seconds.
    /// </summary>
    int c;
    float a;
    float b = 0.5f;
    void Start() {
        mau = MauMax;
        t1 = 0f;
        t2 = 0f;
        t3 = 0f;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();

        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }
    void Update() {
        // Position is clamped directly rather than through physics, so x stays within -8.4 to 8.4
        // whatever the velocity.
        transform.position = new Vector3(
            Mathf.Clamp(transform.position.x, -8.4f, 8.4f),
            transform.position.y, transform.position.z
            );

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While hoi is set, the timers gain three times real time: one second adds 3 to each.
        if (hoi) {
            t1 += 2f * Time.deltaTime;
            t2 += 2f * Time.deltaTime;
            t3 += 2f * Time.deltaTime;
        }
        if (mau <= 0) { chet = true; }

        GetComponent<NetworkView>().RPC("Mauu" , RPCMode.All);

        // Only the owning peer sends, so every peer's animator mirrors the owner's flags and
        // absolute horizontal speed.
        if (GetComponent<NetworkView>().isMine) {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }

        ground = (bool)Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Steering is ignored while hurt, knocked down or pinned to a wall, and the body's
        // existing velocity is left in place.
        if (!hurt && !dinh && !die) {
            if (L) { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }//di trai
            if (R) { mybody.velocity = new Vector2(speed, mybody.velocity.y); }//di phai
        }

        if (ground) { doubleJump = false; }

        // att ends once attTimer, which grows only while att is set, passes MaxAttTimer. Calling
        // ATTACKK again does not restart the count.
        if (att) {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer) {
                attTimer = 0;
                att = false;
            }
        } 
        // Dash: the first press (c == 1) opens a b = 0.5 s window. A second press within it makes
        // c 2, and the held direction is set once to 15 times speed, so speed 10 gives 150. If the
        // window lapses, c and a reset and the next press starts over.
        if (c == 1) {
            a += Time.deltaTime;
            if (a > b) {
                c = 0;
                a = 0;
            }
        }
        else if (c >= 2) {
            if (L) { mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y); }
            if (R) { mybody.velocity = new Vector2(15 * speed, mybody.velocity.y); }
            a = 0;
            c = 0;
        }

        // Skill 1 stays flagged for 1.5 s. demSkil1 is zeroed whenever the skill is off, so each
        // use times from zero.
        if (sk1) {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f) {
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }

        // Skill 2 roots the character for 1 s by zeroing speed and jump. On release it restores 10
        // and 12, or the skill-3 values 5 and 0 if skill 3 is still running.
        if (sk2) {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;

            if (demSkil2 > 1.0f) {
                if (!sk3) {
                    speed = 10;
                    jumpHigh = 12;
                }
                else { speed = 5; jumpHigh = 0; }
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else { demSkil2 = 0; }

        // Skill 3 lasts 10 s with speed 5 and no jump. These hard-coded values replace whatever
        // speed and jumpHigh were set to before, except while skill 2 roots the character.
        if (sk3) {
            if (!sk2) {
                speed = 5;
                jumpHigh = 0;
            }
            demSkil3 += Time.deltaTime;
            // If skill 3 ends during a skill-2 root, the root resumes next frame, and skill 2's
            // release then restores 10 and 12.
            if (demSkil3 > 10) {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else { demSkil3 = 0; }

        // Each hurt state drains health for its own duration (hu1 at 1.5/s, hu2 at 2.5/s). Both
        // can run at once. It also cancels hoi and, when the last one ends, clears the knockdown.
        if (hurt1) {
            hoi = false;
            mau -= 1.5f * Time.deltaTime;
            // ht1 is reset only when the state ends, so a new hit while hurt1 is already set does
            // not extend it. For example, hu1 = 2 drains about 3 health.
            ht1 += Time.deltaTime;
            if (ht1 > hu1) {
                if (!hurt2) { die = false; hurt = false; }
                ht1 = 0;
                hurt1 = false;
            }
        }

        if (hurt2) {
            hoi = false;
            mau -= 2.5f * Time.deltaTime;
            ht2 += Time.deltaTime;
            if (ht2 > hu2) {
                if (!hurt1) { die = false; hurt = false; }
                ht2 = 0;
                hurt2 = false;
            }
        }
    }
    [RPC]
    void Mauu() {
        if (mau > 0) {
            // The bar's x scale is the health fraction, so mau 30 of MauMax 100 gives 0.3. Zero or
            // negative health shows an empty bar.
            MMa.transform.localScale = new Vector3(mau / MauMax, 1f, 1f);
        } else {
            MMa.transform.localScale = new Vector3(0f, 1f, 1f);
        }
    }
    [RPC]
    void Aniim(bool gr, bool at, bool s1s, bool s2s, bool s3s, bool hurtt, bool diee, bool hhoh, bool chett, float sp) {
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
    public void Left() {
        if (!sk2) {
            // Facing is the sign of localScale.x (±3), and ATTACKK and the projectile coroutines
            // read it back. Input is ignored during skill 2, and a press counts toward the dash
            // only while not hurt, knocked down or dead.
            transform.localScale = new Vector3(-3f, 3f, 1f);
            L = true;
            if (!hurt && !die && !chet) { c++; }
        }
    }
    public void Right() {
        if (!sk2) {
            transform.localScale = new Vector3(3f, 3f, 1f);
            R = true;
            if (!hurt && !die && !chet) { c++; }
        }
    }
    public void Thooi() {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }
    public void HoiSkil() {
        hoi = true;
    }
    public void ThoiHoi() {
        hoi = false;
    }
    public void JuMp() {
        if (ground) {//dat
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        // ground holds the value from the last Update, so a jump just after leaving a ledge spends
        // the mid-air jump. doubleJump resets only on landing.
        if (!ground && !doubleJump) {//khong
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    public void ATTACKK() {
        att = true;
        // The lunge is a quarter of speed toward the facing side, so speed 10 gives 2.5.
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed / 4f, mybody.velocity.y);
        }
        else {
            mybody.velocity = new Vector2(-speed / 4f, mybody.velocity.y);
        }
    }
    public void Skill1() {
        // Skill 1 is refused while hurt, during skill 2 or while hoi is set, and it spawns a
        // projectile only when skill 3 is active.
        if (!hurt && !sk2 && !hoi) {
            t1 = 0;
            sk1 = true;
            if (sk3) {
                GetComponent<NetworkView>().RPC("SK1K" , RPCMode.All);
            }
        }
    }

    [RPC]
    void SK1K() {
        StartCoroutine(SKK1());
    }
    IEnumerator SKK1() {
        yield return new WaitForSeconds(.3f);
        // After 0.3 s TryLu appears at ban. When the character faces left, its x scale is negated
        // to mirror it.
        GameObject BanC = (GameObject)Instantiate(TryLu, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0) {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1f);
        }
    }

    public void Skill2() {
        if (!hurt && !sk1 && !hoi) {
            t2 = 0;
            sk2 = true;
            // Without skill 3 the three-shot lua attack runs on every peer; with skill 3, a single
            // Phon is spawned instead.
            if (!sk3)
            { GetComponent<NetworkView>().RPC("SK2K" , RPCMode.All); }
            else { GetComponent<NetworkView>().RPC("SKK2KK" , RPCMode.All); }
        }
    }

    [RPC]
    void SK2K() {
        StartCoroutine(SKK2());
    }
    IEnumerator SKK2() {
        // The character is first launched upward at 1.5 times the current jumpHigh before the
        // shots.
        mybody.velocity = new Vector2(mybody.velocity.x, 1.5f * jumpHigh);
        yield return new WaitForSeconds(.2f);
        // The three shots spawn at the same point in the same frame, and each is skipped if the
        // character is hurt or knocked down by then. Left-facing shots are mirrored and tilted to
        // 25 degrees.
        if (!die && !hurt) {
            GameObject BanC = (GameObject)Instantiate(lua, ban.transform.position, lua.transform.rotation);
            if (transform.localScale.x < 0) {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1f);
            }
        }

        if (!die && !hurt) {
            GameObject BanC = (GameObject)Instantiate(lua, ban.transform.position, lua.transform.rotation);
            if (transform.localScale.x < 0) {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1f);
            }
        }

        if (!die && !hurt) {
            GameObject BanC = (GameObject)Instantiate(lua, ban.transform.position, lua.transform.rotation);
            if (transform.localScale.x < 0) {
                BanC.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 25));
                float t = BanC.transform.localScale.x;
                t = -t;
                BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1f);
            }
        }
    }

    [RPC]
    void SKK2KK() {
        StartCoroutine(SKK2K());
    }
    IEnumerator SKK2K() {
        yield return new WaitForSeconds(.3f);
        GameObject BanC = (GameObject)Instantiate(Phon, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0) {
            float t = BanC.transform.localScale.x;
            t = -t;
            BanC.transform.localScale = new Vector3(t, BanC.transform.localScale.y, 1f);
        }
    }

    public void Skill3() {
        // Skill 3 is refused while hurt, during skill 1 or 2, or while hoi is set. Once started,
        // it runs its 10 s in Update.
        if (!hurt && !sk1 && !sk2 && !hoi) {
            t3 = 0;
            sk3 = true;
        }
    }
    [RPC]
    void AudiDau() {
        GetComponent<AudioSource>().Play();
    }
    void OnTriggerEnter2D(Collider2D col) {
        // A danh hit plays the sound on all peers and starts hurt1. The int overload of
        // Random.Range excludes 9, so e is 1–8 and 1 hit in 8 knocks the character down, throwing
        // it away from the collider at (speed, jumpHigh). Otherwise it is pushed away at half
        // speed with vertical velocity zeroed.
        if (col.tag == "danh") {
            GetComponent<NetworkView>().RPC("AudiDau" , RPCMode.All);
            hurt = true;
            hurt1 = true;
            int e = Random.Range(1, 9);
            if (e == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }

        if (col.tag == "da") {
            hurt = true;
            hurt1 = true;
            int e = Random.Range(1, 9);
            if (e == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            else if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    if (col.tag == "cau") {
        hurt = true;
        hurt2 = true;
        if (transform.position.x > col.transform.position.x) {
            mybody.velocity = new Vector2(speed / 2, 0);
        } else {
            mybody.velocity = new Vector2(-speed / 2, 0);
        }
    }

        // box knocks down without moving the body. bay and kik always knock down and launch, bay
        // with hurt1 and kik with hurt2.
        if (col.tag == "box") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "bay") {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed, jumpHigh);
            } else {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        if (col.tag == "kik") {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed, jumpHigh);
            } else {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
    }
    void OnTriggerStay2D(Collider2D col) {
        // Stay callbacks reapply their flags on each physics step of overlap. len relaunches
        // straight up at twice jumpHigh each time, and giu holds hurt1 without moving the body.
        if (col.tag == "box") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu") {
            hurt = true;
            hurt1 = true;
        }
        if (col.tag == "len") {
            hurt = true;
            hurt1 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2f);
        }
        if (col.tag == "cau") {
            hurt = true;
            hurt2 = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed / 2, 0);
            }
            else {
                mybody.velocity = new Vector2(-speed / 2, 0);
            }
        }
    }
    void OnCollisionStay2D(Collision2D col) {
        // dinh is recomputed for whichever collider is reported, so touching any non-wall
        // collider, or a wall while grounded, clears it.
        if (col.gameObject.tag == "wall" && !ground) {
            dinh = true;
        }
        else { dinh = false; }
    }
    void OnCollisionExit2D(Collision2D col) {
        if (col.gameObject.tag == "wall") {
            dinh = false;
        }
    }
}
