/*
 * An AI-driven 2D fighter driven by random rolls each frame. Start and Update pick a random object
 * tagged "ene" as the target and pick again when none is held or the current one is destroyed.
 * Update advances the cooldown, rest, skill and hurt timers, pushes the flags to the Animator
 * through Aniim, and calls Movve only when the fighter is free to act. Movve rolls a number that
 * chooses a walk, stop, dash, jump, rest or one of three skills, and skill effects land through
 * coroutines 0.3 s later. The trigger callbacks set hurt flags and knockback, which Update times
 * out while calling HealthPla methods every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItachiPl : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Candidate targets tagged "ene"; m indexes the current one.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R, L;



    public bool ground;
    public bool doubleJump;
    public Transform ce;

    public LayerMask las;

    public bool att;
    public float attTimer, MaxAttTimer;
    public Transform ban;
    public GameObject kunai;
    public GameObject Mane;
    public GameObject Cau;

    public bool sk1, sk2, sk3;
    /// <summary>
    /// t1..t3 count up since each skill was last used and are compared with max1..max3 in Movve;
    /// demSkil1..3 count how long each skill flag has been set.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3, t1, t2, t3, max1, max2, max3;

    public bool hurt, hurt1, hurt2;
    /// <summary>
    /// hurt1 and hurt2 last hu1 and hu2 seconds, counted in ht1 and ht2.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;

    public bool chet;
    /// <summary>
    /// Counts from 0 to just past 3 s after Start, and Movve is blocked until it passes 3, so the
    /// fighter stands still at first.
    /// </summary>
    public float demm;

    public bool hoi;
    public float Hoii;
    /// <summary>
    /// A rest lasts hho seconds, a random value chosen in HoiSkil and counted in Hoii.
    /// </summary>
    float hho;

    /// <summary>
    /// stat and attt are the ends of the linecast against mas that sets sightAtt.
    /// </summary>
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;
    public bool tele;
    float a;
    /// <summary>
    /// After a dash, tele blocks another dash for b seconds, counted in a.
    /// </summary>
    float b = 1.5f;
    int    m;
    void Start () {
        demm = 0;
        // The array may be empty here, and then m stays 0 until Update finds targets.
        plaa = GameObject.FindGameObjectsWithTag ("ene");

        if (plaa.Length > 1) {

            // The integer Random.Range excludes its upper bound, so m lies in 0..Length-1.
            m = Random.Range (0, plaa.Length);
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
        // && binds tighter than ||, so this means "no targets, or the held target has been
        // destroyed". Unity's == null is true for destroyed objects, and the search repeats every
        // frame while none exist.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null) {
            plaa = GameObject.FindGameObjectsWithTag ("ene");
            if (plaa.Length > 1) {

                m = Random.Range (0, plaa.Length);
            } else {

                m = 0;
            }
        }
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi) {
            Hoii += Time.deltaTime;
            if (Hoii >= hho) {
                hoi = false;
                Hoii = 0;

            }
            // With the base increment above, cooldowns run at three times the normal rate while
            // resting. For example, max1 = 6 is reached after 2 s of rest.
            t1 += Time.deltaTime * 2;
            t2 += Time.deltaTime * 2;
            t3 += Time.deltaTime * 2;
        } else {
            Hoii = 0;
        }

        if (demm < 3) {
            demm += Time.deltaTime;
        }

        Aniim ();

        // Nothing shown clears chet, so once health reaches zero Movve is blocked for good.
        if (HealthPla.Mau <= 0) {
            chet = true;
        }
        if (!hurt && demm > 3 && !chet && !die && !sk2 && !hoi) {
            Movve ();
        }
        // The ground check runs after Aniim and Movve, so both use the value from the previous
        // frame.
        ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
        // A coroutine is started every frame while a target exists, and each one flips facing 0.5 s later. Turning
        // therefore lags the target by half a second. sk2 is read only when a coroutine starts,
        // not after its wait.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x) {
            StartCoroutine (XOOay1 ());
        } else if (plaa.Length > 0) {
            StartCoroutine (XOOay2 ());
        }
        if (ground) {
            doubleJump = false;
        }
        // sightAtt is only refreshed outside hurt and skills, and otherwise keeps its last value,
        // so Attackk can keep firing during a skill.
        if (!hurt && !sk1 && !sk2 && !sk3) {
            Debug.DrawLine (stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast (stat.transform.position, attt.transform.position, mas);
        }

        if (sightAtt) {
            Attackk ();

            // Seeing an opponent in attack range ends any rest at once.
            hoi = false;
        } else {
            att = false;
        }

        if (tele) {
            a += Time.deltaTime;
            if (a > b) {
                tele = false;
                a = 0;
            }

        }
        // sk1 clears after 1.5 s, sk2 after 1 s and sk3 after 10 s. Each counter resets to 0 while
        // its flag is off.
        if (sk1) {
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f) {
                demSkil1 = 0;
                sk1 = false;
            }
        } else {
            demSkil1 = 0;
        }
        if (sk2) {
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f) {
                demSkil2 = 0;
                sk2 = false;
            }
        } else {
            demSkil2 = 0;
        }
        if (sk3) {
            // While sk3 is active, speed and jumpHigh are forced to 5 and 0, and at its end they
            // are set to 10 and 12, whatever they were before. Knockback that uses jumpHigh
            // therefore has no vertical part during sk3.
            speed = 5;
            jumpHigh = 0;
            // Range(1, 10) yields 1..9, so about one frame in nine triggers an extra attack.
            int y = Random.Range (1, 10);
            if (y == 3 && !sk1 && !sk2) {
                Attackk ();
            }
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 10f) {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        } else {
            demSkil3 = 0;
        }
        if (hurt1) {
            hoi = false;
            // Called once per frame while hurt1 holds, so the number of calls depends on frame
            // rate and hu1.
            HealthPla.TruMau ();
            ht1 += Time.deltaTime;
            if (ht1 > hu1) {
                // Clearing die and hurt here lets Movve run again on the next frame, even if the
                // other hurt flag is still set.
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        if (hurt2) {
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
    /// The sign of localScale.x is the facing everywhere in this class: positive means forward is
    /// +x.
    /// </summary>
    IEnumerator XOOay1 () {
        if (!sk2) {
            yield return new WaitForSeconds (0.5f);
            transform.localScale = new Vector3 (-3, 3, 1);

        }
    }

    IEnumerator XOOay2 () {
        if (!sk2) {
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
        // Only horizontal speed matters to the Animator, so falling alone reads as standing.
        myanim.SetFloat ("speed", Mathf.Abs (mybody.velocity.x));
    }
    void Movve () {
        // y is 1..149. 1–10 walks at speed, 11–14 stops if grounded, 20/30/40 try skills 1/2/3
        // when their cooldown is met, 50–60 dash, 80 jumps, 83 rests. Other values leave the
        // velocity as it is, so a walk keeps going until another roll changes it.
        int y = Random.Range (1, 150);
        if (!hurt) {
            if (y >= 1 && y <= 10) {
                if (transform.localScale.x > 0) {
                    mybody.velocity = new Vector2 (speed, mybody.velocity.y);
                } else {
                    mybody.velocity = new Vector2 (-speed, mybody.velocity.y);

                }
            }
            if (y >= 50 && y <= 60 && !tele) {
                if (transform.localScale.x > 0) {
                    // A dash moves at five times speed (for example 50 units/s with speed 10),
                    // then tele blocks the next dash for 1.5 s.
                    mybody.velocity = new Vector2 ((5 * speed), mybody.velocity.y);
                } else {
                    mybody.velocity = new Vector2 ((-5 * speed), mybody.velocity.y);

                }
                tele = true;
            }
            if (y > 10 && y < 15) {
                if (ground) {
                    mybody.velocity = new Vector2 (0, mybody.velocity.y);

                }

            }
            if (y == 80) {
                Jumpp ();
            }

            if (y == 83 && !att) {
                HoiSkil ();
            }
            if (y == 20 && t1 >= max1) {
                // Velocity is zeroed even if Skill1 then refuses because of its own checks.
                mybody.velocity = new Vector2 (0, mybody.velocity.y);
                Skill1 ();
            }
            if (y == 30 && t2 >= max2) {

                Skill2 ();
            }
            if (y == 40 && t3 >= max3) {
                mybody.velocity = new Vector2 (0, mybody.velocity.y);
                Skill3 ();
            }
        }

    }
    public void HoiSkil () {

        // The float Random.Range includes both ends, so a rest lasts 1 to 3.5 s.
        hho = Random.Range (1.0f, 3.5f);
        hoi = true;
    }
    public void Jumpp () {

        // On the ground with doubleJump clear, both branches run and set the same velocity, and
        // doubleJump becomes true. Update clears it again while grounded, so one jump in the air
        // is still allowed after leaving the ground.
        if (ground) {
            mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump) {
            mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }

    }
    public void Attackk () {
        att = true;

        if (transform.localScale.x > 0) {
            // A forward nudge at a quarter of speed, for example 2.5 with speed 10.
            mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
        } else {
            mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
        }

    }
    public void Skill1 () {
        // Needs ground and no hurt, skill 2 or rest. During sk3 a single Cau is fired in place of
        // the kunai volley.
        if (!hurt && !sk2 && !hoi && ground) {
            t1 = 0;
            sk1 = true;
            if (!sk3) {
                StartCoroutine (SKK1 ());
            } else {
                StartCoroutine (SKK1K ());
            }
        }

    }
    /// <summary>
    /// Five kunai spawn at ban at the same moment and position. Facing is read after the 0.3 s
    /// wait, so each kunai has its x scale mirrored to the facing at spawn time.
    /// </summary>
    IEnumerator SKK1 () {
        yield return new WaitForSeconds (0.3f);
        GameObject BanC = Instantiate (kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0) {
            var T = BanC.transform.localScale.x;
            T = -T;
            BanC.transform.localScale = new Vector3 (T, BanC.transform.localScale.y, 1);
        }
        GameObject BanC1 = Instantiate (kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0) {
            var T = BanC1.transform.localScale.x;
            T = -T;
            BanC1.transform.localScale = new Vector3 (T, BanC1.transform.localScale.y, 1);
        }
        GameObject BanC2 = Instantiate (kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0) {
            var T = BanC2.transform.localScale.x;
            T = -T;
            BanC2.transform.localScale = new Vector3 (T, BanC2.transform.localScale.y, 1);
        }
        GameObject BanC3 = Instantiate (kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0) {
            var T = BanC3.transform.localScale.x;
            T = -T;
            BanC3.transform.localScale = new Vector3 (T, BanC3.transform.localScale.y, 1);
        }
        GameObject BanC4 = Instantiate (kunai, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0) {
            var T = BanC4.transform.localScale.x;
            T = -T;
            BanC4.transform.localScale = new Vector3 (T, BanC4.transform.localScale.y, 1);
        }
    }
    IEnumerator SKK1K () {
        yield return new WaitForSeconds (0.3f);
        GameObject BanC = Instantiate (Cau, ban.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0) {
            var T = BanC.transform.localScale.x;
            T = -T;
            BanC.transform.localScale = new Vector3 (T, BanC.transform.localScale.y, 1);
        }

    }
    public void Skill2 () {
        // sk2 also blocks Movve and the facing coroutines, so the fighter holds its direction for
        // the second the flag lasts.
        if (!hurt && !sk1 && !hoi && ground) {
            t2 = 0;
            sk2 = true;
            if (!sk3) {
                StartCoroutine (SKK2 ());
            } else {
                StartCoroutine (SKK2K ());
            }
        }
    }
    IEnumerator SKK2 () {
        // Plays the AudioSource on the ground-check object ce, then after the wait dashes at four
        // times speed.
        ce.gameObject.GetComponent<AudioSource> ().Play ();
        yield return new WaitForSeconds (0.3f);

        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2 (speed * 4, mybody.velocity.y);
        } else {
            mybody.velocity = new Vector2 ((-speed * 4), mybody.velocity.y);

        }

    }
    IEnumerator SKK2K () {
        yield return new WaitForSeconds (0.3f);
        // Mane spawns at the body's own position, not at ban.
        GameObject BanC = Instantiate (Mane, transform.position, Quaternion.identity);
        if (transform.localScale.x < 0) {
            var T = BanC.transform.localScale.x;
            T = -T;
            BanC.transform.localScale = new Vector3 (T, BanC.transform.localScale.y, 1);
        }

    }
    /// <summary>
    /// Only sets the flag and resets its cooldown; Update applies the slower speed, zero jump and
    /// random attacks for 10 s.
    /// </summary>
    public void Skill3 () {
        if (!hurt && !sk1 && !sk2 && !hoi && ground) {
            t3 = 0;
            sk3 = true;

        }
    }

    /// <summary>
    /// A hit knocks the fighter away from the collider along x. Range(1, 9) yields 1..8, so one hit
    /// in eight also sets die and launches at (speed, jumpHigh), and the rest push at half speed
    /// with vertical velocity zeroed. Only "danh" plays this object's AudioSource.
    /// </summary>
    void OnTriggerEnter2D (Collider2D col) {
        if (col.tag == "danh") {
            GetComponent<AudioSource> ().Play ();
            hurt = true;
            hurt1 = true;
            int x = Random.Range (1, 9);
            if (x == 1) {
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
            int x = Random.Range (1, 9);
            if (x == 1) {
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

        // "cau" also sets hurt2, whose timer calls HealthPla.TruNhiuMau in place of TruMau.
        if (col.tag == "cau") {
            hurt = true;
            hurt2 = true;
            int x = Random.Range (1, 9);
            if (x == 1) {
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
        // "box" sets the flags without any knockback.
        if (col.tag == "box") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // "bay" and "kik" always set die and launch, and differ only in which hurt timer they
        // start.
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
    /// Runs every physics step while the overlap lasts, so the flags are set again after the timers
    /// clear them. A stay on "cau" also repeats the one-in-eight roll each step, and the first
    /// contact is handled by OnTriggerEnter2D as well.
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
            // Launches straight up at twice jumpHigh each step, which is zero while sk3 is active.
            mybody.velocity = new Vector2 (0, jumpHigh * 2);

        }
        if (col.tag == "cau") {
            hurt = true;
            hurt2 = true;
            int x = Random.Range (1, 9);
            if (x == 1) {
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
