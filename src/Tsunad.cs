/*
 * Drives a player-controlled 2D fighter. Public methods such as Left, Right, Thooi, JuMp, ATTACKK
 * and Skill1 to Skill3 set flags and velocities, and Update turns those flags into motion, dashes,
 * timers and cooldowns each frame. Aniim copies the flags into Animator parameters every frame.
 * Trigger and collision callbacks set hurt, die and dinh; Update reads these to block walking and
 * to run hurt timers that call HealthPla. Skills 1 and 3 spawn prefabs from coroutines while
 * Update holds speed and jumpHigh at zero for the skill's length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class Tsunad : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags, set by Left or Right and cleared by Thooi; if both are set, the R
    /// branch runs last in Update and wins.
    /// </summary>
    private bool R;
    private bool L;

    /// <summary>
    /// Recomputed each Update from a 0.1-radius circle at ce against the las layers.
    /// </summary>
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;

    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    public Transform an, an1, an2; // skill1
    public Transform be;             // skill3
    public GameObject daa;           // skill1
    public GameObject DaM;           // skill1
    public GameObject Oc;            // skill3

    /// <summary>
    /// A running skill blocks the other two from starting, and sk2 or sk3 also block turning in
    /// Left and Right.
    /// </summary>
    public bool sk1, sk2, sk3;

    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Cooldown clocks, reset when a skill starts and advanced in Update.
    /// </summary>
    public float t1, t2, t3;
    /// <summary>
    /// a times the window after a first Left or Right press and starts at 0; b is that window, 0.5
    /// seconds.
    /// </summary>
    private float a, b = 0.5f;
    public float max1, max2, max3;


    /// <summary>
    /// hurt blocks walking and skills; hurt1 and hurt2 choose which HealthPla call Update makes
    /// each frame until ht1 passes hu1 or ht2 passes hu2.
    /// </summary>
    public bool hurt, hurt1, hurt2, hoi;
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die, chet;
    /// <summary>
    /// Set while touching a wall in the air; it stops Update from applying walking speed.
    /// </summary>
    public bool dinh;
    /// <summary>
    /// Counts Left and Right presses for the double-tap dash.
    /// </summary>
    private int c;

    void Start () {
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D> ();
        myanim = GetComponent<Animator> ();
    }

    void Update () {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        // A frame adds deltaTime, or three times deltaTime while hoi is true: one second of hoi
        // adds 3 to each of t1, t2 and t3.
        t3 += Time.deltaTime;
        if (hoi == true) {
            t1 += (Time.deltaTime) * 2;
            t2 += (Time.deltaTime) * 2;
            t3 += (Time.deltaTime) * 2;
        }
        if (HealthPla.Mau < 0) {
            chet = true;
        }
        // Animator values are written before ground is refreshed on the next line, so they carry
        // the previous frame's ground value.
        Aniim ();
        ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
        // Walking speed is reapplied every frame while a direction is held, keeping the vertical
        // velocity from physics.
        if (hurt == false && dinh == false && die == false) {
            if (L == true) {
                mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
            }
            if (R == true) {
                mybody.velocity = new Vector2 (speed, mybody.velocity.y);
            }
        }

        if (ground == true) {
            doubleJump = false;
        }
        if (att == true) {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer) {
                attTimer = 0;
                att = false;
            }
        }
        // A first press opens a 0.5 second window; a second press inside it brings c to 2 and sets
        // horizontal velocity to 15 times speed, 150 with speed at 10. The next frame's walking
        // step overwrites that while a direction is still held.
        if (c == 1) {
            a += Time.deltaTime;
            if (a > b) {
                c = 0;
                a = 0;
            }
        } else if (c >= 2) {
            if (L == true) {
                mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
            }
            if (R == true) {
                mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
            }
            a = 0;
            c = 0;
        }

        // During a skill speed and jumpHigh are forced to 0, which also zeroes dashes and
        // knockback. When it ends they are set to 10 and 12, not to earlier inspector values.
        // Skill 1 lasts 1.5 seconds, skill 2 one second, skill 3 half a second.
        if (sk1 == true) {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f) {
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;

            }
        } else {
            demSkil1 = 0;
        }

        if (sk2 == true) {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f) {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        } else {
            demSkil2 = 0;
        }

        if (sk3 == true) {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 0.5f) {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        } else {
            demSkil3 = 0;
        }

        // HealthPla.TruMau is called on every frame of the hurt period, not once per hit, and hoi
        // is cancelled. When ht1 passes hu1, hurt, hurt1 and die are cleared together.
        if (hurt1 == true) {
            hoi = false;
            HealthPla.TruMau ();
            ht1 += Time.deltaTime;
            if (ht1 > hu1) {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;

            }
        }
        if (hurt2 == true) {
            hoi = false;
            HealthPla.TruNhiuMau ();
            ht2 += Time.deltaTime;
            if (ht2 > hu2) {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;

            }
        }

    }

    /// <summary>
    /// speed is the absolute horizontal velocity, so it is non-negative whichever way the character
    /// moves.
    /// </summary>
    void Aniim () {
        myanim.SetBool ("ground", ground);
        myanim.SetBool ("att", att);
        myanim.SetBool ("skil1", sk1);
        myanim.SetBool ("skil2", sk2);
        myanim.SetBool ("skil3", sk3);
        myanim.SetBool ("hurt", hurt);
        myanim.SetBool ("die", die);
        myanim.SetBool ("hoi", hoi);
        myanim.SetBool ("chet", chet);

        myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
    }

    /// <summary>
    /// Faces left through an x scale of -3 and starts held movement; refused during skills 2 and 3.
    /// A press while not hurt, knocked down or dead adds to the dash counter.
    /// </summary>
    public void Left () {
        if (sk2 == false && sk3 == false) {
            transform.localScale = new Vector3 (-3, 3, 1);
            L = true;
            if (hurt == false && die == false && chet == false) {
                c++;
            }
        }
    }

    public void Right () {
        if (sk2 == false && sk3 == false) {
            transform.localScale = new Vector3 (3, 3, 1);
            R = true;
            if (hurt == false && die == false && chet == false) {
                c++;
            }
        }
    }

    /// <summary>
    /// Stops held movement and horizontal motion at once, leaving vertical velocity to physics.
    /// </summary>
    public void Thooi () {
        R = false;
        L = false;
        mybody.velocity = new Vector2 (0, mybody.velocity.y);
    }

    public void HoiSkil () {
        hoi = true;
    }
    public void ThoiHoi () {
        hoi = false;
    }

    /// <summary>
    /// On the ground only the first branch runs, because ground is still true for the second check.
    /// In the air one extra jump is allowed until Update sees ground and clears doubleJump.
    /// </summary>
    public void JuMp () {
        if (ground == true) {
            mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false) {
            mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// The forward push is a quarter of speed in the facing direction, read from the sign of the x
    /// scale: 2.5 with speed 10.
    /// </summary>
    public void ATTACKK () {
        att = true;
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
        } else {
            mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
        }

    }
    /// <summary>
    /// Requires ground, no hurt, no hoi and no other skill; t1 is reset but not compared with max1
    /// here.
    /// </summary>
    public void Skill1 () {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) {
            t1 = 0;
            sk1 = true;
            StartCoroutine ("SKK1");
        }
    }

    /// <summary>
    /// Spawns daa at ce after 0.2 seconds, then DaM at an, an1 and an2 after further 0.2, 0.1 and
    /// 0.1 seconds, ending 0.6 seconds in, inside the 1.5 second window. Started by name, so the
    /// method name must stay SKK1.
    /// </summary>
    IEnumerator SKK1 () {
        yield return new WaitForSeconds (0.2f);

        Instantiate (daa, ce.transform.position, Quaternion.identity);

        yield return new WaitForSeconds (0.2f);

        Instantiate (DaM, an.transform.position, Quaternion.identity);

        yield return new WaitForSeconds (0.1f);

        Instantiate (DaM, an1.transform.position, Quaternion.identity);

        yield return new WaitForSeconds (0.1f);

        Instantiate (DaM, an2.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Only sets the flag; the effect comes from Update holding the character still and from the
    /// skil2 animator parameter.
    /// </summary>
    public void Skill2 () {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true) {
            t2 = 0;
            sk2 = true;
        }
    }

    public void Skill3 () {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true) {
            t3 = 0;
            sk3 = true;
            StartCoroutine ("SKK3");
        }
    }

    /// <summary>
    /// When facing left, the spawned Oc has its x scale negated so it faces the same way.
    /// </summary>
    IEnumerator SKK3 () {
        yield return new WaitForSeconds (0.2f);

        GameObject BanC = Instantiate (Oc, be.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0) {
            float vt = BanC.transform.localScale.x;
            vt = -vt;
            BanC.transform.localScale = new Vector3 (vt, BanC.transform.localScale.y, 1);
        }

    }

    /// <summary>
    /// Random.Range(1, 9) on ints gives 1 to 8, so for danh, da and cau one hit in eight also sets
    /// die. That hit knocks the character away from the collider at (speed, jumpHigh). Other hits
    /// push sideways at speed / 2 with vertical speed zeroed.
    /// </summary>
    void OnTriggerEnter2D (Collider2D col) {
        if (col.tag == "danh") {
            GetComponent<AudioSource> ().Play ();
            hurt = true;
            hurt1 = true;
            int a = UnityEngine.Random.Range (1, 9);
            if (a == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2 (speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2 (-speed, jumpHigh);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2 (speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2 (-speed / 2, 0);
                }
            }
        }
        if (col.tag == "da") {
            hurt = true;
            hurt1 = true;
            int b = UnityEngine.Random.Range (1, 9);
            if (b == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2 (speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2 (-speed, jumpHigh);
                }

            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2 (speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2 (-speed / 2, 0);
                }
            }

        }

        if (col.tag == "cau") {
            hurt = true;
            hurt2 = true;
            int c = UnityEngine.Random.Range (1, 9);
            if (c == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2 (speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2 (-speed, jumpHigh);
                }

            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2 (speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2 (-speed / 2, 0);
                }
            }
        }
        // box, bay and kik always set die; bay and kik also launch away from the collider.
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
                mybody.velocity = new Vector2 (speed, jumpHigh);
            } else {
                mybody.velocity = new Vector2 (-speed, jumpHigh);
            }
        }
        if (col.tag == "kik") {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2 (speed, jumpHigh);
            } else {
                mybody.velocity = new Vector2 (-speed, jumpHigh);
            }
        }

    }

    /// <summary>
    /// Runs on each physics step while overlapping, so cau rerolls its one-in-eight knockdown every
    /// step and a longer stay makes one more likely. len launches straight up at twice jumpHigh.
    /// </summary>
    void OnTriggerStay2D (Collider2D col) {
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
            mybody.velocity = new Vector2 (0, jumpHigh * 2);
        }
        if (col.tag == "cau") {
            hurt = true;
            hurt2 = true;
            int c = UnityEngine.Random.Range (1, 9);
            if (c == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2 (speed, jumpHigh);
                } else {
                    mybody.velocity = new Vector2 (-speed, jumpHigh);
                }

            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2 (speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2 (-speed / 2, 0);
                }
            }
        }
    }
    /// <summary>
    /// dinh follows the latest contact: touching a wall while airborne sets it, and any other stay
    /// event clears it.
    /// </summary>
    void OnCollisionStay2D (Collision2D col) {
        if (col.gameObject.tag == ("wall") && ground == false) {
            dinh = true;
        } else
            dinh = false;
    }
    void OnCollisionExit2D (Collision2D col) {
        if (col.gameObject.tag == ("wall")) {
            dinh = false;

        }

    }
}
