/*
 * Runs a player-controlled fighter. Its public methods (Left, Right, Thooi, JuMp, ATTACKK, the
 * three Skill methods, HoiSkil and ThoiHoi) are the entry points for input, and nothing here calls
 * them. Update applies held-direction movement, a double-press dash, and the attack, skill and
 * hurt timers, then copies the flags to the Animator. Each flag gates movement or other actions
 * until its timer in Update clears it. Trigger callbacks apply hits and knockback, and collision
 * callbacks detect contact with a wall while airborne.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Kakkashi : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;

    public float speed;
    public float jumpHigh;

    /// <summary>
    /// Held-direction flags: Left and Right set them, and only Thooi clears them.
    /// </summary>
    private bool R;
    private bool L;
    public bool ground;
    public bool doubleJump;

    public Transform ce;
    public LayerMask las;

    /// <summary>
    /// Update clears att once attTimer exceeds MaxAttTimer.
    /// </summary>
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform ba;

    public Transform dat;
    public Transform bb;

    public GameObject daCho;
    public GameObject Rong;
    public GameObject Xoay;

    public GameObject Set;

    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;

    public float t1, t2, t3;
    public float max1, max2, max3;

    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    public bool die;
    public bool chet;

    /// <summary>
    /// Rest flag set by HoiSkil and cleared by ThoiHoi or by any hurt timer. While set it blocks
    /// all three skills and triples the rate of the cooldown clocks.
    /// </summary>
    public bool hoi;

    /// <summary>
    /// Set while touching a wall in the air; it blocks the held-direction velocity writes in
    /// Update.
    /// </summary>
    public bool dinh;

    /// <summary>
    /// Double-press dash state: c counts Left and Right presses, and a times a window of b = 0.5 s.
    /// </summary>
    private float a, b = 0.5f;
    private int c;

    void Start() {
        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update() {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        if (hoi) {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        // Mau has to drop below zero for chet to be set; exactly zero does not set it.
        if (HealthPla.Mau < 0) {
            chet = true;
        }

        Aniim();
        ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);

        // Sets horizontal velocity to speed in the held direction each frame; if both flags are
        // set, R wins because it is written last.
        if (!hurt && !dinh && !die && !chet) {
            if (L) {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }

            if (R) {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }

        if (ground) {
            doubleJump = false;
        }

        if (att) {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer) {
                attTimer = 0;
                att = false;
            }
        }

        // One press opens a 0.5 s window. A second press inside it (c >= 2) sets velocity to 15
        // times speed in the held direction (150 with speed 10), and the held-direction write
        // above replaces it on the next frame. If the window lapses, c returns to 0 and the next
        // press starts over.
        if (c == 1) {
            a += Time.deltaTime;
            if (a > b) {
                c = 0;
                a = 0;
            }
        } else if (c >= 2) {
            if (L) {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }

            if (R) {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        // Each skill holds speed and jumpHigh at zero and restores the fixed values 10 and 12 when
        // its timer passes: 1 s for sk1 and sk2, 3 s for sk3.
        if (sk1) {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1) {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        } else {
            demSkil1 = 0;
        }

        if (sk2) {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1) {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        } else {
            demSkil2 = 0;
        }


        if (sk3) {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 3) {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        } else {
            demSkil3 = 0;
        }

        // Calls HealthPla.TruMau (TruNhiuMau for hurt2 below) once per frame until the timer
        // passes hu1 or hu2. Expiry also clears die and hurt.
        if (hurt1) {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1) {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }

        if (hurt2) {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2) {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }

    void Aniim() {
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

    /// <summary>
    /// Skill2 or Skill3 blocks the whole call. Otherwise it faces left and holds left even when
    /// hurt or dead; only the dash counter depends on those states.
    /// </summary>
    public void Left() {
        if (!sk2 && !sk3) {
            transform.localScale = new Vector3(-3.7f, 3.7f, 1f);
            L = true;
            if (!hurt && !die && !chet) {
                c++;
            }
        }
    }

    public void Right() {
        if (!sk2 && !sk3) {
            transform.localScale = new Vector3(3.7f, 3.7f, 1f);
            R = true;

            if (!hurt && !die && !chet) {
                c++;
            }
        }
    }

    /// <summary>
    /// Releases both directions and zeroes horizontal velocity, keeping vertical motion.
    /// </summary>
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

    /// <summary>
    /// On the ground it jumps at jumpHigh; in the air it allows one extra jump, which Update frees
    /// again on landing.
    /// </summary>
    public void JuMp() {
        if (chet) return;
        if (ground) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!ground && !doubleJump) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Sets att for MaxAttTimer seconds and moves forward at a quarter of speed.
    /// </summary>
    public void ATTACKK() {
        if (chet) return;
        att = true;
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        } else {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Needs the ground and no hurt, death, rest or other skill; it resets t1, and the projectile
    /// appears 0.1 s later.
    /// </summary>
    public void Skill1() {
        if (!hurt && !chet && !sk3 && !sk2 && !hoi && ground) {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// Spawns daCho at dat's x and y with the prefab's z, and negates its x scale when this object
    /// faces left.
    /// </summary>
    IEnumerator SKK1() {
        yield return new WaitForSeconds(0.1f);
        GameObject BanC = Instantiate(daCho, new Vector3(dat.transform.position.x,
            dat.transform.position.y, daCho.transform.position.z), Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float abc = BanC.transform.localScale.x;
            abc = -abc;
            BanC.transform.localScale = new Vector3(abc, BanC.transform.localScale.y, 1f);
        }
    }

    public void Skill2() {
        if (!hurt && !chet && !sk3 && !sk1 && !hoi && ground) {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }

    IEnumerator SKK2() {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(Rong, new Vector3(bb.transform.position.x,
            bb.transform.position.y, Rong.transform.position.z), Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float abc = BanC.transform.localScale.x;
            abc = -abc;
            BanC.transform.localScale = new Vector3(abc, BanC.transform.localScale.y, 1f);
        }
    }

    public void Skill3() {
        if (!hurt && !chet && !sk1 && !sk2 && !hoi && ground) {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }

    /// <summary>
    /// Spawns Xoay at ba, moves this object to (0, 4), which MoveTowards with limit 100 reaches at
    /// once from within 100 units, then spawns Set at x = 0. Each step is 0.2 s apart.
    /// </summary>
    IEnumerator SKK3() {
        yield return new WaitForSeconds(0.2f);
        Instantiate(Xoay, ba.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.2f);
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 4,
            transform.position.z), 100);
        yield return new WaitForSeconds(0.2f);
        Instantiate(Set, new Vector3(0, Set.transform.position.y, Set.transform.position.z), Quaternion.identity);
    }

    /// <summary>
    /// Hit tags set hurt plus hurt1 or hurt2. For "danh", "da" and "cau", one roll in eight from
    /// Random.Range(1, 9) knocks down and launches away at (speed, jumpHigh); otherwise the hit
    /// pushes away at speed / 2 with vertical speed zeroed.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "danh") {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;

            int a = Random.Range(1, 9);
            if (a == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        if (col.tag == "da") {
            hurt = true;
            hurt1 = true;

            int a = Random.Range(1, 9);
            if (a == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

        if (col.tag == "cau") {
            hurt = true;
            hurt2 = true;

            int a = Random.Range(1, 9);
            if (a == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }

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
    /// <summary>
    /// Runs each physics step while overlapping, so "giu", "len" and "box" keep re-arming the hurt
    /// timers, and "cau" rolls again every step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col) {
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

            // Launches straight up at twice jumpHigh.
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }

        if (col.tag == "cau") {
            hurt = true;
            hurt2 = true;

            int a = Random.Range(1, 9);
            if (a == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }
    /// <summary>
    /// Runs for each contact every physics step: a wall contact while airborne sets dinh, and any
    /// other contact, or a wall contact while grounded, clears it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D col) {
        if (col.gameObject.tag == "wall" && !ground) {
            dinh = true;
        } else {
            dinh = false;
        }
    }

    /// <summary>
    /// Leaving a wall frees horizontal movement straight away.
    /// </summary>
    private void OnCollisionExit2D(Collision2D col) {
        if (col.gameObject.tag == "wall") {
            dinh = false;
        }
    }
}
