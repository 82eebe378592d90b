/*
 * Drives a player-controlled 2D fighter. Public methods such as Left, Right, Thooi, JuMp, ATTACKK
 * and Skill1–3 only set flags or velocity. Update then advances every timer, applies walking, the
 * double-tap dash and skill durations, and drains health through HealthPla while a hurt timer
 * runs. Trigger and collision callbacks turn contact with tagged colliders into hurt, knockdown
 * and wall states, which Update uses to block movement. Facing is the sign of the transform's x
 * scale; attacks and spawned projectiles read it for direction, and Aniim mirrors every flag into
 * the Animator each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gara : MonoBehaviour {
    Rigidbody2D mybody;
    Animator myanim;
    public float speed;
    public float jumpHigh;
    /// <summary>
    /// R and L record which direction is held. Right and Left set them, Thooi clears both, and
    /// Update turns them into walk velocity every frame.
    /// </summary>
    bool R, L;
    public bool ground, doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    /// <summary>
    /// attTimer counts up while att is set; once it passes MaxAttTimer the attack flag is dropped
    /// and the timer restarts at zero.
    /// </summary>
    public float attTimer,MaxAttTimer;
    public Transform ba,dat;
    public GameObject Cat,CatAp;
    public bool sk1,sk2,sk3;
    public float demSkil1,demSkil2,demSkil3;
    /// <summary>
    /// t1–t3 count seconds since each skill was last started; Skill1–3 reset their counter to zero.
    /// </summary>
    public float t1, t2,t3, max1, max2,max3;
    /// <summary>
    /// hurt blocks walking and new skills. hurt1 and hurt2 each run their own timer (hu1 and hu2
    /// seconds) and call a different HealthPla method every frame while it runs.
    /// </summary>
    public bool hurt,hurt1,hurt2;
    public float hu1, hu2;
    float ht1, ht2;
    /// <summary>
    /// die marks a knockdown that ends with the hurt timer. chet is set once HealthPla.Mau drops
    /// below zero and is not cleared anywhere in this class.
    /// </summary>
    public bool die, chet;
    /// <summary>
    /// hoi marks charging, which speeds up the skill counters; dinh is set while pressed against a
    /// wall in the air.
    /// </summary>
    public bool hoi,dinh;

    // Use this for initialization
    void Start() {
        t1 = 0; t2 = 0;t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    /// <summary>
    /// c counts direction presses for the double-tap dash, a times the window after the first
    /// press, and b is that window in seconds.
    /// </summary>
    int c;
    float b = 0.5f, a;
    // Update is called once per frame
    void Update() {
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        // While charging, the counters gain an extra 2×deltaTime, so they run three times as fast:
        // one second of charging adds 3 to t1.
        if (hoi)
        {
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        }
        if (HealthPla.Mau < 0) { chet = true; }
        Aniim();
        
        // Grounded when any collider on layers las overlaps a 0.1-unit circle at ce.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Walk input is ignored while hurt, knocked down or against a wall in the air, so
        // knockback velocity set by the trigger callbacks is not overwritten.
        if (hurt==false&&dinh==false&&die==false) {
            if (L) { mybody.velocity = new Vector2(-speed, mybody.velocity.y); }
            if (R) { mybody.velocity = new Vector2(speed, mybody.velocity.y); }
        }
        
        if (ground) { doubleJump = false; }
        if (att) { attTimer += Time.deltaTime; 
            if (attTimer>MaxAttTimer) { attTimer = 0;att = false; }        
        }
        // The first press makes c 1 and starts a; if a passes 0.5 s, c resets. A second press
        // inside the window makes c 2, and the dash sets 15×speed, e.g. 150 with speed 10. This
        // runs after the walk step, so it overrides that frame's walk velocity; the next frame's
        // walk step replaces it while the key is held.
        if (c == 1) { a += Time.deltaTime;    
            if (a > b) { c = 0;a = 0; }       
        }else if (c >= 2) { 
            if (L) { mybody.velocity = new Vector2(-15 * speed, mybody.velocity.y); }
            if (R) { mybody.velocity = new Vector2(15 * speed, mybody.velocity.y); }
            a = 0;c = 0;
        }
        // Skill 1 lasts 1.5 s; when it ends the gravity scale is set to 3.
        if (sk1)
        { demSkil1 += Time.deltaTime;
            if (demSkil1 > 1.5f) {
                mybody.gravityScale = 3;
                demSkil1 = 0;
                sk1 = false;
            }
        }
        else { demSkil1 = 0; }
        // Skill 2 freezes walking and jumping by zeroing speed and jumpHigh for 1 s. At the end
        // they are set to 10 and 12, whatever they were before.
        if (sk2)
        {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f)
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
        if (sk3)
        {
            // Each frame of skill 3 rolls 1–4 and spawns a CatAp projectile on a 3, so roughly one
            // frame in four fires during its 2 s.
            int m = Random.Range(1, 5);
            if (m == 3)
            {
                Attack3();
            }
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            if (demSkil3 > 2f)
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

        // While hurt1 runs, charging is cancelled and HealthPla.TruMau is called every frame. When
        // ht1 passes hu1, the hurt and knockdown flags clear; hurt is shared, so whichever of the
        // two timers ends first clears it.
        if (hurt1)
        {
            hoi = false;
            HealthPla.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same as the hurt1 block, timed by hu2 and calling HealthPla.TruNhiuMau.
        if (hurt2)
        {
            hoi = false;
            HealthPla.TruNhiuMau();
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
        // The absolute value makes walking left or right report the same speed.
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    /// <summary>
    /// Flips the sprite with a negative x scale and starts walking left; ignored during skills 2
    /// and 3. The press counts toward the dash only when not hurt, knocked down or dead.
    /// </summary>
    public void Left() {
        if (sk2==false&&sk3==false) {
            this.transform.localScale = new Vector3(-3, 3, 1);
            L = true;
            if (hurt == false&& die == false&& chet == false)
            { c+=1; }
        }
    }
    public void Right() {
        if (sk2 == false && sk3 == false)
        {
            this.transform.localScale = new Vector3(3, 3, 1);
            R = true;
            if (hurt == false && die == false && chet == false)
            {
                c += 1;
            }
        }
    }
    /// <summary>
    /// Releases both directions and zeroes horizontal velocity, keeping vertical motion.
    /// </summary>
    public void Thooi() {
       R = false;L = false;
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
    /// A grounded call jumps without using up doubleJump; an airborne call jumps once, and the flag
    /// returns only when the ground check clears it.
    /// </summary>
    public void JuMp() {
        if (ground) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (ground==false &&doubleJump==false) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    /// <summary>
    /// Sets att for the attack timer and nudges forward at a quarter of speed in the facing
    /// direction.
    /// </summary>
    public void ATTACKK() {
        att = true;
        if (this.transform.localScale.x > 0) {
            mybody.velocity = new Vector2(speed/4, mybody.velocity.y);

        }else { mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
        }
    }
 
    /// <summary>
    /// Starts only when grounded, not hurt, not charging and with no other skill active; the
    /// projectile follows 0.2 s later through SKK1.
    /// </summary>
    public void Skill1() {
        if (hurt == false && sk3== false && sk2 == false && hoi == false && ground== true){
            t1 = 0;
            sk1 = true;
            StartCoroutine(SKK1());
        }
    }
    /// <summary>
    /// Spawns Cat at ba; when the player faces left the projectile's x scale is negated so it
    /// points the same way.
    /// </summary>
    IEnumerator SKK1() {
        yield return new WaitForSeconds(0.2f);
        GameObject BanC = Instantiate(Cat, ba.transform.position, Quaternion.identity) as GameObject;
        if (this.transform.localScale.x < 0)
        {
            float l = BanC.transform.localScale.x;
            l = -l;
            BanC.transform.localScale = new Vector3(l, BanC.transform.localScale.y, 1);

        }

    }
    public void Skill2()
    {
        if (hurt == false && sk3 == false && sk1 == false && hoi == false && ground == true)
        {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3()
    {
        if (hurt == false && sk1 == false && sk2 == false && hoi == false && ground == true)
        {
            t3 = 0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Spawns CatAp at dat, mirrored to the facing direction like the skill 1 projectile.
    /// </summary>
    public void Attack3() {
        GameObject UltB = Instantiate(CatAp, dat.transform.position, Quaternion.identity) as GameObject;
        if (this.transform.localScale.x < 0)
        {
            float l = UltB.transform.localScale.x;
            l = -l;
            UltB.transform.localScale = new Vector3(l, UltB.transform.localScale.y, 1);

        }
    }
    /// <summary>
    /// Each tag is checked separately. "danh" (which also plays the sound) and "da" start hurt1,
    /// and "cau" starts hurt2. Each rolls 1–8: on a 1 the player is knocked down and launched away
    /// at (speed, jumpHigh); otherwise they are pushed away at half speed with vertical velocity
    /// zeroed. "Away" means rightward when the player's x is greater than the collider's.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            int r= Random.Range(1,9);
            if (r == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
                {

                    mybody.velocity = new Vector2(speed /2, 0);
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
            int r = Random.Range(1, 9);
            if (r == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
            int r = Random.Range(1, 9);
            if (r == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
                {

                    mybody.velocity = new Vector2(speed / 2, 0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // "box" hurts and knocks down without changing velocity, while "bay" and "kik" always
        // knock down and launch away.
        if (col.tag == "box") { hurt = true;
            hurt2 = true;
            die = true;

        }
        if (col.tag == "bay") {
            hurt = true;
            hurt1 = true;
            die = true;
            if (this.transform.position.x> col.transform.position.x) {

                mybody.velocity = new Vector2(speed, jumpHigh);
            }
            else {
                mybody.velocity= new Vector2(-speed, jumpHigh);
            }
        }
        if (col.tag == "kik")
        {
            hurt = true;
            hurt2 = true;
            die = true;
            if (this.transform.position.x > col.transform.position.x)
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
    /// These checks run every physics step while overlapping. "cau" re-rolls its one-in-eight
    /// knockdown each step, and "box", "giu" and "len" set the hurt flags again even after a timer
    /// has cleared them.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "box")
        {
            hurt = true;
            hurt2 = true;
            die = true;

        }
        if(col.tag=="giu")
        {
            hurt = true;
            hurt1 = true;
        }
        if (col.tag == "len")
        {
            hurt = true;
            hurt1 = true;
            die = true;
            // "len" knocks down and launches straight up at twice the jump speed.
            mybody.velocity = new Vector2(0, jumpHigh * 2);

        }
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int r = Random.Range(1, 9);
            if (r == 1)
            {
                die = true;
                if (this.transform.position.x > col.transform.position.x)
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
                if (this.transform.position.x > col.transform.position.x)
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
    void OnCollisionStay2D(Collision2D col)
    {
        // dinh is true only while touching a "wall" collider and not grounded; staying in contact
        // with any other collider clears it.
        if (col.gameObject.tag == "wall"&&ground==false) { dinh = true; }else { dinh = false; }
    }
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall") { dinh = false; }
    }
}
