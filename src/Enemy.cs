/*
 * Drives a jumping enemy that faces the player, jumps at random (with one extra jump in the air),
 * reacts to tagged triggers, and is removed one second after its health runs out. Update first
 * rolls for a jump, then refreshes the ground check, facing, attack timer, health drain and
 * walking, in that order. Trigger handlers only set hurt and die flags and knockback velocity, and
 * Update turns these into health loss. No gold is credited here.
 */
using UnityEngine;
using System.Collections;
public class Enemy : MonoBehaviour
{
    public float speed;                      //speed Qui
    public float jumpHigh;                   //NhayCao
    public bool di;
    private Rigidbody2D mybody;              //No
    private Animator myanim;                 //con ẩn

    public float ScaleX;                   //XoayX
    public float ScaleY;                   //XoayY
    public GameObject plaa;

    /// <summary>
    /// ground comes from an overlap test each frame. doubleJump records that the one air jump has
    /// been used and is cleared while grounded.
    /// </summary>
    public bool ground;                      //nhay
    public bool doubleJump;
    public bool die;                         //dva
    public bool hurt;
    public bool chet;                       //hetmau
    public bool att;
    public float attTimer;
    public float MaxAttTimer;

    /// <summary>
    /// ce marks the point checked for ground contact, and mas selects which layers count as ground.
    /// </summary>
    public Transform ce;                     //DaChem
    public LayerMask mas;                    //chayHamCoTrongTanCuar

    public float hu;
    float ht1;
    public float diee;
    public float Mau;
    public float maumax;
    void Start()
    {
        Mau = maumax;
        mybody = GetComponent<Rigidbody2D>();      //Gán cho bienNo = SuaBoDphanCuaCon
        myanim = GetComponent<Animator>();
        plaa = GameObject.FindGameObjectWithTag("pla");
    }
    void Update()
    {
        // The integer range gives 1 to 168, so a jump is tried on about 1 frame in 168.
        int SoNgauNhien = Random.Range(1, 170);
        if (SoNgauNhien == 3)
        {
            Jumph();
        }
        // This reads the ground value from the previous frame, because ground is only refreshed
        // further down in Update.
        if (ground == true)
        {
            doubleJump = false;
        }
        if(plaa==null)
        {
            plaa = GameObject.FindGameObjectWithTag("pla");
        }
            // A circle of radius 0.1 at ce's position; ground becomes true when any collider on a
            // layer in mas touches it.
            ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, mas);                  //ChamDath?=ThoiGianBamChơ(ChamPheya.tri?ChamPhaiSeNhu.DaChem,KhoangCahCham,ChamDattheo,ChamNhuThe)
        Aniim();                                      //chayHamAn
        if(plaa != null && plaa.transform.position.x > transform.position.x)
        {
            StartCoroutine(XOay1());
        }
        else if(plaa != null)
        {
            StartCoroutine(XOay());
        }                                                             
        if(att==true)
        {
            attTimer += Time.deltaTime;
            if(attTimer>MaxAttTimer)
            {
                attTimer = 0f;
                att = false;
            }
        }
        if(Mau<=0)
        {
            chet = true;
        }
        // Removal is delayed one second, which leaves time for a death animation to play.
        if(chet==true)
        {
            Destroy(gameObject,1f);
        }
            // Health drains at 2 per second until ht1 passes hu. Then die and hurt both clear and
            // walking can resume.
            if(hurt==true)
            {
                Mau -= 2f * Time.deltaTime;
                ht1 += Time.deltaTime;
                if(ht1>hu)
                {
                    die = false;
                    ht1 = 0f;
                    hurt = false;
                }
            }
        // di is only set by Movee, which opens a one-second walk window.
        if (die == false && chet==false && hurt==false && di == true)                         //neuNguoiChoiToHoVaChetluoKH
            {
                if (transform.localScale.x > 0)                               //xoayTreifsPhaii
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);   //toC=tocDo + FuNo 
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
    }
    /// <summary>
    /// Only ground, hurt and die reach the animator here. This class has no speed or attack
    /// parameters.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground", ground);             //chayHamAn(BooL-Ten)
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
    }
    /// <summary>
    /// Trace from the ground: the first branch jumps, and the second is skipped because ground is
    /// still true this frame. On a later call while airborne, the second branch jumps again and
    /// sets doubleJump, which blocks further air jumps until the enemy lands.
    /// </summary>
    public void Jumph()
    {
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);          //nhayCao
        }
        if (ground == false && doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Sets di for one second through thoi; no call to it appears in this class.
    /// </summary>
    void Movee()
    {
        di = true;
        StartCoroutine(thoi());
    }
    IEnumerator thoi()
    {
        yield return new WaitForSeconds(1f);
        di = false;
    }
    /// <summary>
    /// Sets att so Update can time it, and pushes the enemy forward at a third of walking speed in
    /// the direction its x scale faces.
    /// </summary>
    public void Attackk()                                             //BaobaoGio?
    {
        att = true;
        if (transform.localScale.x > 0)
        {
            mybody.velocity = new Vector2(speed / 3, mybody.velocity.y);
        }
        else
        {
            mybody.velocity = new Vector2(-speed / 3, mybody.velocity.y);
        }
    }
    /// <summary>
    /// Applies the left-facing scale half a second after it is started. Update starts one of these
    /// every frame.
    /// </summary>
    IEnumerator XOay()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-ScaleX, ScaleY, 1);
    }                                                             //XOay
    IEnumerator XOay1()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(ScaleX, ScaleY, 1);
    }                                                             //XOay
    /// <summary>
    /// "danh", "da" and "cau" knock the enemy down and launch it with a 1-in-8 chance (TiLe from 1
    /// to 8); otherwise it slides 5 units per second away from the collider. "danh" also plays the
    /// attached AudioSource.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            int TiLe = Random.Range(1, 9);
            if (TiLe == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-5f, 0f);
                }
            }
        }
        if(col.tag=="da")
        {
            hurt = true;
            int TiLe = Random.Range(1, 9);
            if (TiLe == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-5f, 0f);
                }
            }
        }
        if (col.tag == "cau")
        {
            hurt = true;
            int TiLe = Random.Range(1, 9);
            if (TiLe == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-5f, 0f);
                }
            }
        }
        // A "box" hit knocks the enemy down but leaves its velocity as it was.
        if (col.tag == "box")
        {
            hurt = true;
            die = true;
        }
        // "bay" and "kik" always knock the enemy down and launch it away from the collider.
        if (col.tag == "bay")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10f, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10f, jumpHigh);
            }
        }
        if (col.tag == "kik")
        {
            hurt = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(10f, jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-10f, jumpHigh);
            }
        }
    }
    /// <summary>
    /// Repeats every physics step while contact lasts, so these tags keep resetting the hurt state
    /// and keep the health draining.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col)                 //changAgiu
    {
        if (col.tag == "box")
        {
            hurt = true;
            die = true;
        }
        if(col.tag=="giu")
        {
            hurt = true;
        }
        // "len" lifts the enemy straight up at twice the jump speed on every step of contact.
        if (col.tag == "len")
        {
            hurt = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh*2);
        }
        if (col.tag == "cau")
        {
            hurt = true;
            int TiLe = Random.Range(1, 9);
            if (TiLe == 1)
            {
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(10f, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-10f, jumpHigh);
                }
            }
            else
            {
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(5f, 0f);
                }
                else
                {
                    mybody.velocity = new Vector2(-5f, 0f);
                }
            }
        }
    }
}
