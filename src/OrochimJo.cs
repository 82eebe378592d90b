/*
 * Drives one networked fighter through shared state flags. Button methods such as Left, JuMp and
 * Skill1 set flags, and Update advances the timers that end attacks, skills, dashes and damage.
 * Trigger callbacks set damage flags from the colliding object's tag. Each frame Update has every
 * peer redraw the health bar, and only the owning instance broadcasts its flags to Aniim. Skill
 * effects spawn on all peers through RPCs and are mirrored when the character faces left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class OrochimJo : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// Direction flags set by Left or Right and both cleared by Thooi; Update turns them into
    /// velocity each frame, and if both are set R wins because it is applied last.
    /// </summary>
    bool R, L;
    /// <summary>
    /// Recomputed every frame in Update; JuMp, the double-jump reset and OnCollisionStay2D all read
    /// this value.
    /// </summary>
    public bool ground;
    /// <summary>
    /// Set by an airborne jump and cleared whenever ground is true, which allows exactly one extra
    /// jump per time in the air.
    /// </summary>
    public bool doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// att stays true until attTimer exceeds MaxAttTimer, then both reset.
    /// </summary>
    public float attTimer;
    public float MaxAttTimer;
    public Transform dat;
    /// <summary>
    /// Seven spawn points; Attack3 places one copy of bom at each.
    /// </summary>
    public Transform bb, bb1, bb2, bb3, bb4, bb5, bb6;
    public Transform ban;
    public GameObject cong, ran, rannL, bom;
    public bool sk1, sk2, sk3;
    /// <summary>
    /// Elapsed time of each running skill; Update zeroes it when the skill ends or is not active.
    /// </summary>
    public float demSkil1, demSkil2, demSkil3;
    /// <summary>
    /// Time since each skill was last cast, reset to zero by the matching Skill method and grown in
    /// Update.
    /// </summary>
    public float t1, t2, t3;
    public float max1, max2, max3;
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// hurt1 and hurt2 each last until their own counter, ht1 or ht2, exceeds hu1 or hu2.
    /// </summary>
    public float hu1, hu2;
    float ht1, ht2;
    public bool die;
    public bool chet;
    public float MauMax;
    public float mau;
    /// <summary>
    /// While set, cooldown timers run three times as fast, no skill can start, and any damage tick
    /// clears it.
    /// </summary>
    public bool hoi;
    /// <summary>
    /// True while touching a wall in the air; it blocks the L/R velocity in Update.
    /// </summary>
    public bool dinh;
    GameObject plaa;

    public GameObject MMa;
    /// <summary>
    /// Counts direction presses; a second press within tapWindow seconds of the first triggers a
    /// dash in Update.
    /// </summary>
    int tapCount;
    float tapTimer;
    float tapWindow = 0.5f;

    // Use this for initialization
    void Start()
    {
        // Health starts full and all three cooldown timers start from zero.
        mau = MauMax;
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = gameObject.GetComponent<Rigidbody2D>();
        myanim = gameObject.GetComponent<Animator>();
        // The health bar object is found by tag, and Mauu scales it.
        MMa = GameObject.FindGameObjectWithTag("Mau1");
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps x inside [-8.4, 8.4]; for example, x = 9 becomes 8.4 while y and z are left
        // unchanged.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -8.4f, 8.4f), transform.position.y, transform.position.z);
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // Adds 2*deltaTime on top of the base rate, so with hoi set a 6-second cooldown fills in 2
        // seconds.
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
        // Every instance calls Mauu on all peers each frame, and each copy redraws the bar from
        // its own local mau.
        GetComponent<NetworkView>().RPC("Mauu", RPCMode.All);
        // Only the owner sends its flags and horizontal speed, so remote copies animate from the
        // owner's values, not their own.
        if (GetComponent<NetworkView>().isMine)
        {
            GetComponent<NetworkView>().RPC("Aniim", RPCMode.All, ground, att, sk1, sk2, sk3, hurt, die, hoi, chet, Mathf.Abs(mybody.velocity.x));
        }


        // A circle of radius 0.1 at ce; any collider on las counts as ground.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);

        // Steering is skipped while hurt, while stuck on a wall in the air, or while die is set.
        if (hurt == false && dinh == false && die == false)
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
        // The first tap opens a window of tapWindow (0.5 s); if no second tap arrives in time, the
        // count resets.
        if (tapCount == 1)
        {
            tapTimer += Time.deltaTime;
            if (tapTimer > tapWindow)
            {
                tapCount = 0;
                tapTimer = 0;
            }
        }
        else if (tapCount >= 2)
        {
            // On the second tap, velocity becomes 15 times speed in the held direction, which is
            // 150 when speed is 10. This happens once, and the next frame's steering sets it back
            // to speed if the direction is still held.
            if (L)
            {
                mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y);
            }
            if (R)
            {
                mybody.velocity = new Vector2(15 * speed, mybody.velocity.y);
            }
            tapTimer = 0;
            tapCount = 0;

        }




        // While a skill runs, speed and jumpHigh are zeroed every frame. After 1.5 s they are
        // restored to the fixed values 10 and 12.
        if (sk1)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f)
            {

                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else
        {
            demSkil1 = 0;
        }
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1.5f)
            {

                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        }
        else
        {
            demSkil2 = 0;
        }
        // sk3 lasts 3 s. Each frame it has a 1 in 9 chance (Random.Range(1,10) returns 1..9) of
        // calling Attack3 on all peers, which gives about 20 volleys at 60 frames per second.
        if (sk3)
        {
            int i = Random.Range(1, 10);
            if (i == 1)
            {
                GetComponent<NetworkView>().RPC("Attack3", RPCMode.All);
            }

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

        // Drains 1.5 health per second until ht1 exceeds hu1, so hu1 = 2 costs about 3 health.
        // Ending it clears hurt and also die.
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
        // Same as hurt1, but at 2.5 per second and timed by hu2.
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
    /// Sets the bar's x scale to the health fraction; for example, mau 30 of MauMax 100 gives 0.3.
    /// Zero or negative health pins it at 0, so the bar never flips.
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
    /// Runs on every peer with the owner's values; the parameter order must match the RPC call in
    /// Update.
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
    /// Ignored during skill 2 or 3. Facing is stored as the sign of the x scale (-3 here), which
    /// ATTACKK and the spawners read; a tap only counts when the character is not hurt, die or
    /// chet.
    /// </summary>
    public void Left()
    {
        if (sk2 == false && sk3 == false)
        {
            transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (hurt == false && die == false && chet == false)
            {
                tapCount++;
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
                tapCount++;
            }
        }
    }
    /// <summary>
    /// Releases both directions and stops horizontal motion while keeping vertical velocity.
    /// </summary>
    public void Thooi()
    {
        R = false;
        L = false;
        mybody.velocity = new Vector2(0, mybody.velocity.y);
    }

    /// <summary>
    /// Held-button pair: HoiSkil sets hoi and ThoiHoi clears it.
    /// </summary>
    public void HoiSkil()
    {
        hoi = true;
    }
    public void ThoiHoi()
    {
        hoi = false;
    }
    /// <summary>
    /// ground is read once, so at most one branch fires. A grounded jump leaves doubleJump false,
    /// which allows one more jump in the air.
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
    /// Lunges a quarter of speed in the facing direction (2.5 when speed is 10). attTimer is not
    /// reset, so calling again during an attack does not lengthen it.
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
    /// A skill cannot start while hurt, hoi or another skill is active. This resets t1 and has
    /// every peer spawn the effects.
    /// </summary>
    public void Skill1()
    {
        if (hurt == false && sk3 == false && sk2 == false && hoi == false)
        {
            t1 = 0;
            sk1 = true;
            GetComponent<NetworkView>().RPC("SK1K", RPCMode.All);
        }
    }

    [RPC]
    void SK1K()
    {
        StartCoroutine(SKK1());
    }
    /// <summary>
    /// Spawns cong at dat's x (keeping the prefab's own y and z) after 0.1 s, then ran at ce 0.3 s
    /// later. Each is mirrored if the character faces left at the moment it spawns.
    /// </summary>
    IEnumerator SKK1()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject BanC = Instantiate(cong, new Vector3(dat.transform.position.x, cong.transform.position.y, cong.transform.position.z), Quaternion.identity) as GameObject;

        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }

        yield return new WaitForSeconds(0.3f);
        GameObject BanC1 = Instantiate(ran, new Vector3(ce.transform.position.x, ce.transform.position.y, ran.transform.position.z), Quaternion.identity) as GameObject;

        if (transform.localScale.x < 0)
        {
            float x = BanC1.transform.localScale.x;
            x = -x;
            BanC1.transform.localScale = new Vector3(x, BanC1.transform.localScale.y, 1);
        }
    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false)
        {
            t2 = 0;
            sk2 = true;
            GetComponent<NetworkView>().RPC("SK2K", RPCMode.All);
        }
    }
    [RPC]
    void SK2K()
    {
        StartCoroutine(SKK2());
    }
    /// <summary>
    /// Spawns rannL at ban 0.4 s after the cast, mirrored when the character faces left.
    /// </summary>
    IEnumerator SKK2()
    {
        yield return new WaitForSeconds(0.4f);
        GameObject BanC = Instantiate(rannL, ban.transform.position, Quaternion.identity) as GameObject;

        if (transform.localScale.x < 0)
        {
            float x = BanC.transform.localScale.x;
            x = -x;
            BanC.transform.localScale = new Vector3(x, BanC.transform.localScale.y, 1);
        }

    }

    /// <summary>
    /// Sends no RPC itself; the volleys come from the random Attack3 calls in Update while sk3 is
    /// set.
    /// </summary>
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false)
        {
            t3 = 0;
            sk3 = true;
        }
    }

    [RPC]
    void Attack3()
    {
        GameObject Team = Instantiate(bom, bb.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = Team.transform.localScale.x;
            x = -x;
            Team.transform.localScale = new Vector3(x, Team.transform.localScale.y, 1);
        }
        GameObject Team1 = Instantiate(bom, bb1.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = Team1.transform.localScale.x;
            x = -x;
            Team1.transform.localScale = new Vector3(x, Team1.transform.localScale.y, 1);
        }
        GameObject Team2 = Instantiate(bom, bb2.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = Team2.transform.localScale.x;
            x = -x;
            Team2.transform.localScale = new Vector3(x, Team2.transform.localScale.y, 1);
        }
        GameObject Team3 = Instantiate(bom, bb3.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = Team3.transform.localScale.x;
            x = -x;
            Team3.transform.localScale = new Vector3(x, Team3.transform.localScale.y, 1);
        }
        GameObject Team4 = Instantiate(bom, bb4.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = Team4.transform.localScale.x;
            x = -x;
            Team4.transform.localScale = new Vector3(x, Team4.transform.localScale.y, 1);
        }
        GameObject Team5 = Instantiate(bom, bb5.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = Team5.transform.localScale.x;
            x = -x;
            Team5.transform.localScale = new Vector3(x, Team5.transform.localScale.y, 1);
        }
        GameObject Team6 = Instantiate(bom, bb6.transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x < 0)
        {
            float x = Team6.transform.localScale.x;
            x = -x;
            Team6.transform.localScale = new Vector3(x, Team6.transform.localScale.y, 1);
        }

    }

    /// <summary>
    /// Plays this object's AudioSource on every peer.
    /// </summary>
    [RPC]
    void AudiDau()
    {
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The tag picks the effect. danh and da start hurt1 with a 1 in 8 chance (Random.Range(1,9))
    /// of die plus a launch of (speed, jumpHigh); otherwise they push at speed/2 with vertical
    /// velocity zeroed. Only danh plays the hit sound. cau starts hurt2 with a push, box sets hurt2
    /// and die without moving, and bay and kik always launch.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<NetworkView>().RPC("AudiDau", RPCMode.All);
            hurt = true;
            hurt1 = true;
            int rr = Random.Range(1, 9);
            if (rr == 1)
            {
                die = true;
                // Pushes away from the hazard: being to its right sends the character right.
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
            int rr = Random.Range(1, 9);
            if (rr == 1)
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
    /// Runs every physics step during overlap, so these tags keep re-setting their flags, and
    /// damage over time continues as long as contact lasts. len launches straight up at twice
    /// jumpHigh on each step.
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
    /// dinh follows whichever contact reported last in the step: a wall while airborne sets it, and
    /// any other contact clears it.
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
    /// Leaving a wall clears dinh even when the character is still airborne.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
            dinh = false;
        }
    }
}
