/*
 * Runs a computer-controlled fighter. Each frame it picks or re-picks a target among objects
 * tagged "ene" and turns to face it. It then rolls a random number to choose walking, dashing,
 * jumping, resting or one of three skills, and it attacks when a line cast in front of it hits the
 * mask layers. Skills, rest and hurt are boolean flags that timers in Update clear; the same flags
 * gate movement and are copied to the Animator by Aniim. Trigger callbacks set the hurt and die
 * flags and apply knockback, while Update reads the static HealthPla.Mau and calls HealthPla's
 * methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KakkaShiPl : MonoBehaviour {
    private Rigidbody2D mybody;
    private Animator myanim;


    /// <summary>
    /// Candidate targets, filled by a tag lookup in Start and refilled in Update whenever the array
    /// is empty or the chosen entry has been destroyed.
    /// </summary>
    public GameObject[] plaa;

    public float speed;
    public float jumpHigh;

    private bool R;
    private bool L;
    public bool ground;
    /// <summary>
    /// Set once the air jump is used; Update clears it in every frame where the ground check
    /// succeeds.
    /// </summary>
    public bool doubleJump;

    public Transform ce;
    public LayerMask las;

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

    /// <summary>
    /// Skill-active flags. While a flag is set, speed and jumpHigh are held at zero, and its own
    /// counter clears it after 1 s (demSkil1, demSkil2) or 3 s (demSkil3).
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;

    /// <summary>
    /// Cooldown clocks that Movve compares with max1..max3. They run at triple speed while hoi is
    /// set, so with max1 = 6 a rest makes Skill1 ready after 2 s instead of 6.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;

    /// <summary>
    /// hurt blocks movement and the attack line cast. hurt1 calls HealthPla.TruMau and hurt2 calls
    /// HealthPla.TruNhiuMau each frame, until ht1 passes hu1 or ht2 passes hu2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;

    /// <summary>
    /// die marks a knockdown and is cleared when a hurt timer expires; chet is set when
    /// HealthPla.Mau drops to zero or below, and nothing here clears it.
    /// </summary>
    public bool die;
    public bool chet;

    /// <summary>
    /// Seconds since Start, which stop growing once they reach 3; Movve stays off until this passes
    /// 3, giving a start-up delay.
    /// </summary>
    public float demm;
    /// <summary>
    /// Rest state: Hoii counts up to the random length hho that HoiSkil picks.
    /// </summary>
    public bool hoi;
    public float Hoii;
    private float hho;

    /// <summary>
    /// Ends of the attack line cast. sightAtt holds the result and keeps its last value while hurt
    /// or while a skill runs.
    /// </summary>
    public Transform stat, attt;
    public bool sightAtt;
    public LayerMask mas;

    /// <summary>
    /// Dash lockout: the dash in Movve sets it, and it clears once a passes b = 1.5 s.
    /// </summary>
    public bool tele;
    private float a, b = 1.5f;

    /// <summary>
    /// Index into plaa of the current target.
    /// </summary>
    int m;

    void Start() {
        demm = 0;
        plaa = GameObject.FindGameObjectsWithTag("ene");

        // Random.Range with int bounds excludes the maximum, so m is always a valid index from 0
        // to Length - 1.
        if (plaa.Length > 1) {
            m = Random.Range(0, plaa.Length);
        } else {
            m = 0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;

        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    void Update() {

        // && binds tighter than ||, so this re-scans when there are no targets or the chosen one
        // has been destroyed; if the scan finds none, m is 0 and later reads of plaa[m] sit behind
        // Length checks.
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null) {

            plaa = GameObject.FindGameObjectsWithTag("ene");
            if (plaa.Length > 1) {
                m = Random.Range(0, plaa.Length);
            } else {
                m = 0;
            }
        }

        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;

        // Hoii resets when a rest ends and whenever hoi is off, so each rest counts from zero.
        if (hoi) {
            Hoii += Time.deltaTime;
            if (Hoii >= hho) {
                hoi = false;
                Hoii = 0;
            }
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        } else {
            Hoii = 0;
        }


        if (demm < 3) {
            demm += Time.deltaTime;
        }



        Aniim();
        if (HealthPla.Mau <= 0) {
            chet = true;
        }

        // Movement needs the start-up delay to be over and no hurt, death, knockdown, Skill2 or
        // rest. Skill1 and Skill3 do not stop Movve, but they have zeroed speed.
        if (!hurt && demm > 3) {
            if (!chet && !die && !sk2 && !hoi) {
                Movve();
            }
        }

        // Ground check: a circle of radius 0.1 at ce, tested against the layers in las.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f,las);

        // A new delayed facing coroutine starts every frame, so the sprite turns toward the target
        // about 0.5 s after the target crosses to the other side.
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x) {
            StartCoroutine(XOOay1());
        } else if (plaa.Length > 0) {
            StartCoroutine(XOOay2());
        }

        if (ground) {
            doubleJump = false;
        }




        // The attack line is re-cast only while free of hurt and of all three skills.
        if (!hurt && !sk1 && !sk2 && !sk3) {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }

        // Seeing a target cancels any rest and sets att; att drops in the first frame the cast
        // misses.
        if (sightAtt) {
            Attackk();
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





        // Each skill block restores speed to 10 and jumpHigh to 12 when its timer passes, whatever
        // values they had before the skill.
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




        // HealthPla.TruMau is called once per frame until ht1 passes hu1; at 60 fps with hu1 = 0.5
        // that is about 30 calls. Any active hurt timer also cancels the rest state.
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

    /// <summary>
    /// Turns left after 0.5 s. Skill2 and Skill3 are checked only when the coroutine starts, not
    /// after the wait.
    /// </summary>
    IEnumerator XOOay1() {
        if (!sk2 && !sk3) {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-3.7f, 3.7f, 1f);
        }
    }

    IEnumerator XOOay2() {
        if (!sk2 && !sk3) {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(3.7f, 3.7f, 1f);
        }
    }

    /// <summary>
    /// Copies the state flags and the absolute horizontal speed into Animator parameters; runs
    /// every frame before the movement logic.
    /// </summary>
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
    /// Rolls an int from 1 to 149 each frame and acts on separate bands: 1-10 walk forward at
    /// speed, 11-14 stop if grounded, 50-60 dash if tele is clear, 80 jump, 83 rest if not
    /// attacking, and 20/30/40 a skill if its cooldown is done. The remaining 119 values change
    /// nothing, so about four frames in five keep the current velocity. Forward is the sign of
    /// localScale.x.
    /// </summary>
    void Movve() {
        int a = Random.Range(1, 150);

        if (!hurt) {
            if (a >= 1 && a <= 10) {
                if (transform.localScale.x > 0) {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                } else {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }

            if (a >= 50 && a <= 60 && tele == false) {
                if (transform.localScale.x > 0) {
                    // The dash sets horizontal velocity to five times speed in the facing
                    // direction (50 with speed 10) and then blocks further dashes for 1.5 s.
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                } else {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }

            if (a > 10 && a < 15 && ground) {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
            }

            if (a == 80) {
                Jumpp();
            }

            if (a == 83 && !att) {
                HoiSkil();
            }

            // The horizontal stop happens even when Skill1 then refuses because of its own checks.
            if (a == 20 && t1 >= max1) {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }

            if (a == 30 && t2 >= max2) {
                Skill2();
            }


            if (a == 40 && t3 >= max3) {
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill3();
            }
        }
    }

    /// <summary>
    /// Picks a rest length between 1 and 3.5 s; Update ends the rest when Hoii reaches it.
    /// </summary>
    public void HoiSkil() {
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }

    /// <summary>
    /// On the ground both branches run and doubleJump is set, but Update clears it again in any
    /// grounded frame. In the air only an unused double jump gives lift.
    /// </summary>
    public void Jumpp() {
        if (ground) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }

    /// <summary>
    /// Sets att and moves forward at a quarter of speed; Update calls this in every frame the
    /// attack line hits.
    /// </summary>
    public void Attackk() {
        att = true;
        if (transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        } else {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }

    /// <summary>
    /// Starts only when grounded with no hurt, rest or other skill. It resets the cooldown clock,
    /// and the projectile appears 0.1 s later.
    /// </summary>
    public void Skill1() {
        if (!hurt && !sk3 && !sk2 && !hoi && ground) {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }

    /// <summary>
    /// Spawns daCho at dat's x and y with the prefab's z, and negates the spawn's x scale when this
    /// object faces left.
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
        if (!hurt && !sk3 && !sk1 && !hoi && ground) {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }

    /// <summary>
    /// Same spawn-and-mirror steps as SKK1, using Rong at bb after 0.2 s.
    /// </summary>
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
        if (!hurt && !sk1 && !sk2 && !hoi && ground) {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }

    /// <summary>
    /// After 0.2 s spawns Xoay at ba. After another 0.2 s it moves this object to (0, 4), keeping
    /// z; with a limit of 100, MoveTowards reaches the point outright from anywhere within 100
    /// units. After a further 0.2 s it spawns Set at x = 0 with the prefab's y and z.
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
    /// Each hit tag sets hurt plus one hurt timer. For "danh", "da" and "cau", Random.Range(1, 9)
    /// gives 1..8, so one hit in eight knocks down and launches at (speed, jumpHigh) away from the
    /// collider; the rest push at speed / 2 with vertical speed zeroed. Away means +x when this
    /// object is to the right of the collider.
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

        // "box" sets a knockdown without changing velocity, while "bay" and "kik" always launch.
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
    /// Runs every physics step while overlapping, so these tags keep re-arming the hurt timers and
    /// "cau" rolls its one-in-eight launch again on each step.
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
            // Launches straight up at twice jumpHigh, which is 24 with the restored value of 12.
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
}
