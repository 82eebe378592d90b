/*
 * Drives a computer-controlled fighter with the same skills, hurt handling and triggers as Tsunad,
 * using HealthEne instead of HealthPla. Instead of input methods, Update picks a target among
 * objects tagged pla and turns toward it. It attacks when a linecast from stat to attt hits the
 * mas layers. Otherwise it calls Movve, which rolls a random number each frame to walk, dash,
 * stop, jump, enter hoi or start a skill. Movement waits three seconds after Start, counted by
 * demm, and hoi ends on its own after a random time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class TsunadEne : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;
    /// <summary>
    /// Candidate targets; m indexes the current one.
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

    public Transform an, an1, an2; // skill1
    public Transform be;             // skill3

    public GameObject daa;           // skill1
    public GameObject DaM;           // skill1
    public GameObject Oc;            // skill3

    public bool sk1, sk2, sk3;

    public float demSkil1, demSkil2, demSkil3;
    public float t1, t2, t3;
    public float max1, max2, max3;

    public bool hurt, hurt1, hurt2, hoi;
    /// <summary>
    /// Seconds since Start, capped near 3; Movve runs only once it passes 3.
    /// </summary>
    public float demm;
    /// <summary>
    /// Time spent in the current hoi; it ends at hho seconds.
    /// </summary>
    public float Hoii;
    public float hu1, hu2;
    private float ht1, ht2, hho;
    public bool die, chet;

    public Transform stat;
    public Transform attt;

    /// <summary>
    /// Result of the stat-to-attt linecast; while true the enemy attacks every frame.
    /// </summary>
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Set by a Movve dash and cleared 1.5 seconds later (b), so dashes are at least that far
    /// apart.
    /// </summary>
    public bool tele;
    private float a, b = 1.5f;
    private int m;

    void Start () {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag ("pla");
        // With one target m is 0; with several Random.Range(0, Length) picks any index from 0 to
        // Length - 1.
        if (plaa.Length > 1) {
            m = UnityEngine.Random.Range (0, plaa.Length);
        } else {
            m = 0;
        }

        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D> ();
        myanim = GetComponent<Animator> ();
    }

    void Update () {
        // Targets are searched again when none were found or the chosen one is destroyed. Unity's
        // == null is true for destroyed objects, so a removed target causes a new pick.
        if (plaa.Length == 0 || (plaa.Length > 0 && plaa[m] == null)) {
            plaa = GameObject.FindGameObjectsWithTag ("pla");
            if (plaa.Length > 1) {
                m = UnityEngine.Random.Range (0, plaa.Length);
            } else {
                m = 0;
            }
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Unlike the player, hoi clears itself once Hoii reaches hho, a random 1 to 3.5 seconds.
        // It still triples cooldown speed while active.
        if (hoi == true) {
            Hoii += Time.deltaTime;
            if (Hoii >= hho) {
                hoi = false;
                Hoii = 0;
            }
            t1 += (Time.deltaTime) * 2;
            t2 += (Time.deltaTime) * 2;
            t3 += (Time.deltaTime) * 2;
        } else {
            Hoii = 0;
        }

        if (demm < 3) {
            demm += Time.deltaTime;
        }

        Aniim ();
        // Uses <= 0, so an exact zero in HealthEne.Mau sets chet.
        if (HealthEne.Mau <= 0) {
            chet = true;
        }
        // Random movement is skipped while hurt, during the first three seconds, when dead or
        // knocked down, during skill 2, and during hoi.
        if (hurt == false && demm > 3 && chet == false && die == false && sk2 == false && hoi == false) {
            Movve ();
        }

        ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);

        // A turning coroutine is started every frame, and each waits half a second before setting
        // the scale. Turns therefore follow the target's side about 0.5 seconds late, with many
        // such coroutines running at once.
        if (plaa.Length > 0) {
            if (transform.position.x > plaa[m].transform.position.x) {
                StartCoroutine ("XOOay1");
            } else {
                StartCoroutine ("XOOay2");
            }
        }

        if (ground == true) {
            doubleJump = false;
        }

        // The sight check is not refreshed while hurt or during a skill, so sightAtt keeps its
        // last value then.
        if (hurt == false && sk1 == false && sk2 == false && sk3 == false) {
            Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
        }
        // Seeing a target calls Attackk every frame and cancels hoi. Losing sight clears att at
        // once, so no attack timer is used here.
        if (sightAtt == true) {
            Attackk ();
            hoi = false;
        } else {
            att = false;
        }

        if (tele == true) {
            a += Time.deltaTime;
            if (a > b) {
                tele = false;
                a = 0;
            }
        }

        // Same skill timing as the player: speed and jumpHigh are held at 0, then set to 10 and 12
        // after 1.5, 1 or 0.5 seconds.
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
        // HealthEne.TruMau is called on every frame of the hurt period; the timer ends it as for
        // the player.
        if (hurt1 == true) {
            hoi = false;
            HealthEne.TruMau ();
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
            HealthEne.TruNhiuMau ();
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
    /// The skill check runs before the wait, so a skill started during the half second does not
    /// stop the turn.
    /// </summary>
    IEnumerator XOOay1 () {
        if (sk2 == false && sk3 == false) {
            yield return new WaitForSeconds (0.5f);
            transform.localScale = new Vector3 (-3, 3, 1);
        }
    }

    IEnumerator XOOay2 () {
        if (sk2 == false && sk3 == false) {
            yield return new WaitForSeconds (0.5f);
            transform.localScale = new Vector3 (3, 3, 1);
        }
    }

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
    /// Random.Range(1, 150) gives 1 to 149. Per frame: 1 to 10 (10 of 149) walks forward, and 11 to
    /// 14 stops when grounded. 50 to 60 (11 values) dashes at 5 times speed unless tele is set. 80
    /// jumps and 83 enters hoi when not attacking. 20, 30 and 40 start skills 1, 2 and 3 only once
    /// t1, t2 or t3 has reached max1, max2 or max3.
    /// </summary>
    private void Movve () {
        int a = UnityEngine.Random.Range (1, 150);
        if (hurt == false) {
            if (a >= 1 && a <= 10) {
                if (transform.localScale.x > 0) {

                    mybody.velocity = new Vector2 (speed, mybody.velocity.y);

                } else {
                    mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
                }
            }
            if (a >= 50 && a <= 60 && tele == false) {
                if (transform.localScale.x > 0) {
                    mybody.velocity = new Vector2 (5 * speed, mybody.velocity.y);
                } else {
                    mybody.velocity = new Vector2 (-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }
            if (a > 10 && a < 15) {
                if (ground == true) {
                    mybody.velocity = new Vector2 (0, mybody.velocity.y);
                }
            }
            if (a == 80) {
                Jumpp ();
            }
            if (a == 83 && att == false) {
                HoiSkil ();
            }
            if (a == 20 && t1 >= max1) {
                mybody.velocity = new Vector2 (0, mybody.velocity.y);
                Skill1 ();
            }
            if (a == 30 && t2 >= max2) {
                Skill2 ();
            }
            if (a == 40 && t3 >= max3) {
                mybody.velocity = new Vector2 (0, mybody.velocity.y);
                Skill3 ();
            }
        }
    }

    public void HoiSkil () {
        // Random.Range with floats picks hoi's length between 1 and 3.5 seconds.
        hho = UnityEngine.Random.Range (1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// When grounded both branches run, so doubleJump is set at once; Update clears it again while
    /// ground stays true, leaving one air jump after leaving the ground.
    /// </summary>
    public void Jumpp () {
        if (ground == true) {
            mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
        }
        if (doubleJump == false) {
            mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Pushes forward at a quarter of speed in the facing direction each frame the target is seen.
    /// </summary>
    public void Attackk () {
        att = true;
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
        } else {
            mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
        }

    }
    /// <summary>
    /// Same conditions as the player; Movve checks the cooldown before calling.
    /// </summary>
    public void Skill1 () {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true) {
            t1 = 0;
            sk1 = true;
            StartCoroutine ("SKK1");
        }
    }

    /// <summary>
    /// Same spawn sequence as the player's: daa at ce, then DaM at an, an1 and an2, ending 0.6
    /// seconds in.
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
    /// Only sets the flag; Update then holds the enemy still and blocks Movve for one second.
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
    /// When facing left, the spawned Oc has its x scale negated to match.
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
    /// Same hit rules as the player: danh, da and cau knock down one hit in eight (Random.Range(1,
    /// 9) gives 1 to 8). box, bay and kik always set die.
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
    /// Runs each physics step while overlapping, so cau rerolls its knockdown chance every step;
    /// len launches straight up at twice jumpHigh.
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
}
