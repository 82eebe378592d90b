/*
 * Drives a 2D player character from UI-style calls (Left, Right, Thooi, JuMp, ATTACKK, Skill1 to
 * Skill3, HoiSkil, ThoiHoi) and from physics callbacks. Those calls only set flags, counters or
 * velocity. Update then turns the flags into movement, the double-tap dash, skill lockout and hurt
 * recovery, and Aniim copies them into Animator parameters each frame. The trigger callbacks set
 * hurt, hurt1, hurt2 and die and apply knockback. Update later clears these flags once ht1 passes
 * hu1 or ht2 passes hu2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SakuR : MonoBehaviour
{
    private Rigidbody2D mybody;
    private Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Held-direction flags set by Left and Right and cleared only by Thooi; if both are true,
    /// Update applies R last, so rightward movement wins.
    /// </summary>
    private bool R = false, L = false;
    public bool ground;
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    public Transform an;
    public Transform an1;
    public Transform an2;
    public Transform an3;
    public GameObject daa;
    public GameObject DaM;
    public GameObject Xoay;
    /// <summary>
    /// Each skN is true for just over one second after its skill starts; while it is set, Update
    /// holds speed and jumpHigh at zero.
    /// </summary>
    public bool sk1, sk2, sk3;
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// t1 to t3 count up from the last cast of each skill and are set to zero when that skill
    /// starts.
    /// </summary>
    public float t1, t2, t3, max1, max2, max3;
    /// <summary>
    /// hurt blocks walking and skills; hurt1 and hurt2 choose which HealthPla method Update calls
    /// every frame until ht1 exceeds hu1 or ht2 exceeds hu2.
    /// </summary>
    public bool hurt, hurt1, hurt2;
    public float hu1, hu2;
    private float ht1, ht2;
    public bool die;
    public bool chet;
    public bool hoi;
    public bool dinh;
    /// <summary>
    /// A second counted Left or Right press within this many seconds of the first triggers the
    /// dash.
    /// </summary>
    float doubleTapWindow = 0.5f;
    int tapCount = 0;
    float tapTimer = 0;
    private float baseSpeed, baseJumpHigh;
    void Start()
    {
        baseSpeed = speed;
        baseJumpHigh = jumpHigh;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // While hoi is true each timer gains three times the frame time: a 0.02 s frame adds 0.02
        // plus 0.04, for 0.06 in total.
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }

        if (HealthPla.Mau < 0)
        {
            chet = true;
        }
        Aniim();

        // Grounded means any collider on the las layers lies within a 0.1 radius circle at ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Horizontal velocity is only written while not hurt, not wall-touching in the air (dinh)
        // and not in die knockback. Without this check, knockback velocity would be overwritten in
        // the same frame.
        if (hurt == false && dinh == false && die == false)
        {
            if (L == true)
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
            if (R == true)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
        }
        // Landing re-arms the single air jump that JuMp allows.
        if (ground == true)
        {
            doubleJump = false;
        }

        if (att == true)
        {
            attTimer += Time.deltaTime;
            if (attTimer > MaxAttTimer)
            {
                attTimer = 0;
                att = false;
            }
        }
        // The first tap starts the window timer. If a second tap arrives before tapTimer passes
        // 0.5, tapCount reaches 2. The else branch then sets horizontal velocity to 15 times speed
        // in the held direction, for example 150 when speed is 10, and resets the counter.
        if (tapCount == 1)
        {
            tapTimer += Time.deltaTime;
            if (tapTimer > doubleTapWindow)
            {
                tapCount = 0;
                tapTimer = 0;
            }
        }
        else
        {
            if (tapCount >= 2)
            {
                if (L == true)
                {
                    mybody.velocity = new Vector2(-15f * speed, mybody.velocity.y);
                }
                if (R == true)
                {
                    mybody.velocity = new Vector2(15f * speed, mybody.velocity.y);
                }
                tapTimer = 0; tapCount = 0;
            }
        }
        // The skill lock ends once demSkil1 passes 1 second. It then restores speed and
        // jumpHigh to the values they held at Start.
        if (sk1 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1)
            {
                speed = baseSpeed;
                jumpHigh = baseJumpHigh;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1)
            {
                speed = baseSpeed;
                jumpHigh = baseJumpHigh;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        if (sk3 == true)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 1)
            {
                speed = baseSpeed;
                jumpHigh = baseJumpHigh;
                demSkil3 = 0;
                sk3 = false;
            }
        }
        else
        {
            demSkil3 = 0;
        }
        // HealthPla.TruMau runs on every frame of the hurt window, not once per hit. Any hoi in
        // progress is cancelled each frame.
        if (hurt1 == true)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                // Recovery clears die along with hurt unless the other window still runs, so
                // movement input works again after the windows.
                die = die && hurt2;
                ht1 = 0;
                hurt = hurt2;
                hurt1 = false;
            }
        }
        if (hurt2 == true)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2)
            {
                die = die && hurt1;
                ht2 = 0;
                hurt = hurt1;
                hurt2 = false;
            }
        }

    }
    /// <summary>
    /// Pushes the state flags into Animator parameters with matching names. The speed parameter is
    /// the absolute horizontal velocity, so facing direction does not affect it.
    /// </summary>
    private void Aniim()
    {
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
    /// Facing is set by the sign of the x scale (-3 left, 3 right). Input is ignored while skill 2
    /// or 3 runs. A press adds to the dash count only when not hurt, dying or chet.
    /// </summary>
    public void Left()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                tapCount += 1;
            }
        }
    }
    public void Right()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                tapCount += 1;
            }
        }

    }
    /// <summary>
    /// Clears both held directions and stops horizontal motion, keeping vertical velocity so a jump
    /// or fall continues.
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
    /// On the ground the first branch jumps. In the air the second allows exactly one more jump
    /// until landing clears doubleJump. The two conditions exclude each other, so one call never
    /// jumps twice.
    /// </summary>
    public void JuMp()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// The lunge is a quarter of speed in the facing direction, for example 2.5 when speed is 10.
    /// Update clears att after MaxAttTimer.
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
    /// A skill starts only when grounded, not hurt, not in hoi, and the other two skills are idle.
    /// The projectile appears 0.2 s later through the coroutine.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false && ground == true)
        {
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    IEnumerator SKK1()
    {

        yield return new WaitForSeconds(0.2f);
        Instantiate(daa, ce.transform.position, Quaternion.identity);

    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
            StartCoroutine(SKK2());
        }
    }
    /// <summary>
    /// Spawns four DaM instances at an, an1, an2 and an3, at 0.2, 0.3, 0.4 and 0.5 s after the
    /// cast.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.2f);
        Instantiate(DaM, an.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, an1.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, an2.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(0.1f);
        Instantiate(DaM, an3.transform.position, Quaternion.identity);
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
            StartCoroutine(SKK3());
        }
    }
    /// <summary>
    /// The spawned Xoay keeps its prefab x scale when facing right. It is mirrored when the
    /// player's x scale is negative, so it faces the same way as the player.
    /// </summary>
    IEnumerator SKK3()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = (GameObject)Instantiate(Xoay, ce.transform.position, Quaternion.identity);
        if (transform.localScale.x < 0)
        {
            float scaleX;
            scaleX = BanC.transform.localScale.x;
            scaleX = -scaleX;
            BanC.transform.localScale = new Vector3(scaleX, BanC.transform.localScale.y, 1);
        }
    }
    /// <summary>
    /// Each tag sets a hurt flag whose recovery timer Update runs. Knockback always pushes away
    /// from the collider's x position. During a skill, speed and jumpHigh are zero, so knockback
    /// then has no effect.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            this.GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int da;
            // The upper bound of the int overload is exclusive, giving 1 to 8. One roll in eight
            // (da == 1) throws the player up and away with die set; the rest give a flat push at
            // half speed.
            da = Random.Range(1, 9);
            if (da == 1)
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
            int da;
            da = Random.Range(1, 9);
            if (da == 1)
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
            int da;
            da = Random.Range(1, 9);
            if (da == 1)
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
        // box, bay and kik always set die. box changes no velocity, while bay and kik apply the
        // full up-and-away throw.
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
    /// This runs on every physics step of the overlap, so cau re-rolls its one-in-eight throw each
    /// step. len keeps setting upward velocity to twice jumpHigh, for example 24 when jumpHigh is
    /// 12.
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
            int da;
            da = Random.Range(1, 9);
            if (da == 1)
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
    }
    /// <summary>
    /// The else branch runs for every contact that is not a wall while airborne, including a
    /// grounded wall contact. As a result, dinh stays true only while airborne against a wall.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall" && ground == false)
        {
            dinh = true;
        }
        else
        {
            dinh = false;
        }
    }
    /// <summary>
    /// Leaving the wall releases the movement lock that dinh places on Update.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
