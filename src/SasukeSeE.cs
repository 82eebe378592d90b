/*
 * Drives a computer-controlled fighter that hunts objects tagged "pla". Each frame, Update
 * advances its timers and calls Movve to roll a random action. It then faces the chosen target,
 * attacks when a linecast finds something on the mas layers, and ends skills, dashes and hurt
 * states once their timers pass. Movve and the trigger callbacks only set flags and velocities;
 * Update times those flags out, and Aniim copies them to Animator parameters. The flags gate one
 * another: hurt, die, chet, sk2 and hoi stop Movve, and most skills need the others off and the
 * body grounded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SasukeSeE : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Candidate targets, found by tag in Start and again in Update whenever the list is empty or
    /// the chosen one has been destroyed; m indexes the current one.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R;bool L;
    /// <summary>
    /// ground comes from an overlap circle at ce each frame; doubleJump is cleared while grounded
    /// and set by the air jump in Jumpp.
    /// </summary>
    public bool ground,doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// SS turns on once hoi has run for more than 1.7 s without a break, and it changes how long
    /// sk2 and sk3 last and whether Skill1 lunges.
    /// </summary>
    public bool SS;
    public bool sk1,sk2,sk3;
    /// <summary>
    /// Seconds each active skill has run; each is held at 0 while its skill is off.
    /// </summary>
    public float demSkil1,demSkil2,demSkil3;
    /// <summary>
    /// St counts unbroken hoi time toward SS; HetS counts SS time and is held at 0 while hoi runs.
    /// </summary>
    public float St;
    public float HetS;
    void Start()
    {
        demm=0;
        // With one target m is 0; with more, one is picked at random, and the int Range excludes
        // its upper bound, so m stays inside the array.
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if(plaa.Length>1){
        m=Random.Range(0,plaa.Length);
        }else{m=0;}
        t1=0;
        t2=0;
        t3=0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }
    /// <summary>
    /// Per-skill cooldown timers, compared with max1..max3 in Movve; a skill resets its own timer
    /// to 0 when it starts.
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    public float max1;
    public float max2;
    public float max3;
    int m;
    // Update is called once per frame
    void Update()
    {
        // Unity's == null is also true for a destroyed object, so losing the target triggers a
        // fresh search; if none is found, m is 0 and the plaa.Length checks below skip any use of
        // it.
        if(plaa.Length==0 || plaa.Length >0 && plaa[m]==null){
            plaa = GameObject.FindGameObjectsWithTag("pla");
        if(plaa.Length>1){
        m=Random.Range(0,plaa.Length);
        }else{m=0;}
        }
        t1+=Time.deltaTime;
        t2+=Time.deltaTime;
        t3+=Time.deltaTime;
        // St is zeroed whenever hoi is off, so SS needs more than 1.7 s of unbroken hoi. hho is
        // drawn from 1 to 3.5 s: hho = 1.5 ends hoi before SS can start, while hho = 3 reaches it.
        if(St>1.7f){
            SS=true;
        }
        if(SS==true){
            HetS+=Time.deltaTime;
            // SS ends after 10 s only when no hoi or skill is active; if one still is, SS carries
            // on until the first frame they are all off.
            if(HetS>10 && hoi==false && sk1==false && sk2==false && sk3==false){
            SS=false;
            HetS=0;
            }
        }
        // While hoi runs, cooldowns advance at three times the normal rate (1 from above plus 2
        // here), so 1 s of hoi adds 3 s to each of t1..t3.
        if(hoi==true){
            Hoii+=Time.deltaTime;
            if(Hoii>=hho){
                hoi=false;
                Hoii=0;
            }
            HetS=0;
            St+=Time.deltaTime;
            t1+=2*Time.deltaTime;
            t2+=2*Time.deltaTime;
            t3+=2*Time.deltaTime;
        }
        else{
            Hoii=0;
            St=0;
        }
        // Start-up delay: Movve is held off until demm passes 3 seconds.
        if(demm<3){
            demm+=Time.deltaTime;
        }
        Aniim();
        // chet is not cleared in this class, so once the static Mau of HealthEne reaches 0 the
        // fighter stops rolling actions for good.
        if(HealthEne.Mau<=0){
            chet=true;
        }
        if(hurt==false && demm >3 && chet==false && die==false && sk2==false && hoi==false){
        Movve();
        }
        // Ground is sampled after Movve, so this frame's jump and skill checks used last frame's
        // value.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        if(plaa.Length>0){
        // A scale x of -3 faces a target on the left and 3 faces one on the right; since a 0.5 s
        // coroutine is started every frame, the facing tracks the side the target was on half a
        // second earlier.
        if(transform.position.x > plaa[m].transform.position.x){
            StartCoroutine(XOOay1());
        }else{
            StartCoroutine(XOOay2());
        }
        }
        if(ground==true){
            doubleJump=false;
        }
        // The sight line is refreshed only outside hurt and skills; during those, sightAtt keeps
        // its last value, so an attack seen before a skill keeps calling Attackk.
        if(hurt==false && sk1==false && sk2==false && sk3==false){
        Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
        sightAtt= Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
        }
        // A hit cancels hoi, which also zeroes St next frame and stops SS from building.
        if (sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        { att = false; }
        // Dash cooldown: tele blocks another dash in Movve until a passes b (1.5 s).
        if(tele==true){
            a+=Time.deltaTime;
            if(a>b){
                tele=false;
                a=0;
            }
        }
        // sk1 lasts just over 1 s, or 3 s while sk3 is active.
        if(sk1==true){
            demSkil1+=Time.deltaTime;
            if(sk3==false){
            if(demSkil1>1){
                demSkil1=0;
                sk1=false;
            }
            }else{
            if(demSkil1>3){
                demSkil1=0;
                sk1=false;
            }
            }
        }else{demSkil1=0;}
        // sk2 lasts 1 s normally and 2 s in SS.
        if(sk2==true){
            demSkil2+=Time.deltaTime;
            if(SS==false){
            if(demSkil2>1){
                demSkil2=0;
                sk2=false;
            }
            }else{
            if(demSkil2>2){
                demSkil2=0;
                sk2=false;
            }
            }
        }else{demSkil2=0;}
        // Outside SS, sk3 lasts 2 s. In SS it lasts 10 s with speed 5 and no jump, and each frame
        // has a 1 in 9 chance (int Range 1..9) to call Attackk when no other skill runs. Either
        // way the end restores speed 10 and jumpHigh 12, replacing any inspector values.
        if(sk3==true){
            demSkil3+=Time.deltaTime;
            if(SS==false){
            if(demSkil3>2){
                speed=10;
                jumpHigh=12;
                demSkil3=0;
                sk3=false;
            }
            }else{
            // This local a is an int and hides the float field a used for the dash cooldown.
            int a=Random.Range(1,10);
            if(a==3 && sk1==false && sk2==false){
                Attackk();
            }
            speed=5;
            jumpHigh=0;
            if(demSkil3>10){
                speed=10;
                jumpHigh=12;
                demSkil3=0;
                sk3=false;
            }
            }
        }else{demSkil3=0;}
        // While hurt1 holds, HealthEne.TruMau is called every frame for hu1 seconds; the end
        // clears hurt and die as well as hurt1.
        if(hurt1==true){
            hoi=false;
             HealthEne.TruMau();
            ht1 += Time.deltaTime;
            if (ht1 > hu1)
            {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        // Same pattern for hurt2, calling TruNhiuMau for hu2 seconds.
        if(hurt2==true){
            hoi=false;
            HealthEne.TruNhiuMau();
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
    /// Overlapping calls from every frame each apply their scale when their own wait ends, so the
    /// latest decision wins.
    /// </summary>
    IEnumerator XOOay1 ()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(-3, 3, 1);
    }
    IEnumerator XOOay2 ()
    {
        yield return new WaitForSeconds(0.5f);
        transform.localScale = new Vector3(3, 3, 1);
    }
    /// <summary>
    /// Copies the state flags and absolute horizontal speed to the Animator each frame; the
    /// parameter names have to match the controller.
    /// </summary>
    void Aniim()
    {
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1",sk1);
        myanim.SetBool("skil2",sk2);
        myanim.SetBool("skil3",sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet",chet);
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        myanim.SetBool("SS",SS);
    }
    void Movve()
    {
        // Int Random.Range excludes 150, so a is 1..149 and each band gets that many chances out
        // of 149: walk 10, stop 4, dash 11, and jump, hoi and each skill 1.
        int a = Random.Range(1, 150);
        if(hurt==false){
        if (a >= 1 && a <= 10)
        {
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed, mybody.velocity.y);
            }
        }
        // A dash sets five times speed once, then waits out tele before the next.
        if(a>=50 && a<=60 && tele==false){
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(5*speed, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-5*speed, mybody.velocity.y);
            }
            tele=true;
        }
        if (a > 10 && a < 15)
        {
            if(ground==true){
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            }
        }
        if (a == 80)
        {
            Jumpp();
        }
        if(a==83 && att==false){
            HoiSkil();
        }
        // Skills fire only on their roll and once the cooldown has reached its max; the Skill
        // methods add their own gates, so a passing roll can still do nothing.
        if(a==20 && t1>=max1){
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            Skill1();
        }
        if(a==30 && t2>=max2){
            Skill2();
        }
        if(a==40 && t3>=max3){
            mybody.velocity = new Vector2(0, mybody.velocity.y);
            Skill3();
        }
        }
    }
    /// <summary>
    /// hho is the random length of the current hoi and Hoii the time spent in it.
    /// </summary>
    float hho;
    public float Hoii;
    public void HoiSkil(){
        // Float Random.Range gives 1 to 3.5 s; only lengths over 1.7 s let St reach the SS
        // threshold.
        hho=Random.Range(1,3.5f);
        hoi=true;
    }
    public void Jumpp()
    {
        // When grounded with doubleJump clear, both branches set the same velocity; in the air a
        // jump happens only while doubleJump is clear, and it is cleared only on the ground.
        if (ground == true)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
         if (doubleJump == false)
        {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    public void Attackk()
    {
        // att drives the animator; while it lasts the fighter drifts forward at a quarter of
        // speed.
        att=true;
        if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed/4, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed/4, mybody.velocity.y);
            }
    }
    public void Skill1()
    {
        // Needs ground and no hurt, sk2 or hoi; in SS the skill starts without the lunge.
        if (hurt ==false && sk2==false && hoi==false && ground==true)
        {
            t1=0;
            sk1 = true;
            if(SS==false){
            StartCoroutine(SKK1());
            }
        }
    }
    /// <summary>
    /// After 0.5 s, a lunge at three times speed in the facing direction.
    /// </summary>
    IEnumerator SKK1(){
        yield return new WaitForSeconds(0.5f);
        if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed*3, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed*3, mybody.velocity.y);
            }
    }
    public void Skill2(){
        if (hurt ==false && sk1==false && hoi==false && ground==true)
        {
            t2=0;
            sk2 = true;
        }
    }
    public void Skill3(){
        if (hurt ==false && sk1==false && sk2==false && hoi==false && ground==true)
        {
            t3=0;
            sk3 = true;
        }
    }
    /// <summary>
    /// Each tag sets hurt and one of two damage channels: hurt1 (danh, da, bay) runs TruMau for hu1
    /// seconds, and hurt2 (cau, box, kik) runs TruNhiuMau for hu2. Knockback, where given, points
    /// away from the collider's x.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col){
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Int Range 1..8, so 1 hit in 8 knocks down: die is set and the body is thrown by
            // (±speed, jumpHigh); otherwise it slides by speed/2 with vertical velocity zeroed.
            // With speed 10 and jumpHigh 12, standing right of the collider, that gives (10, 12)
            // or (5, 0).
            int  a = Random.Range(1, 9);
            if (a == 1)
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
                    mybody.velocity = new Vector2(speed / 2,0);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed / 2,0);
                }
            }
        }
        // Like danh but with no sound.
        if(col.tag=="da"){
            hurt=true;
            hurt1=true;
            int a=Random.Range(1,9);
            if(a==1){
                    die=true;
                if(transform.position.x>col.transform.position.x){
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }else{
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }else{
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
        // cau uses hurt2 and is applied again on every physics step in OnTriggerStay2D.
        if(col.tag=="cau"){
            hurt=true;
            hurt2=true;
            int a=Random.Range(1,9);
            if(a==1){
                    die=true;
                if(transform.position.x>col.transform.position.x){
                        mybody.velocity = new Vector2(speed, jumpHigh);
                }else{
                        mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }else{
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
        // box knocks down without changing velocity.
        if(col.tag=="box"){
            hurt=true;
            hurt2=true;
            die=true;
        }
        // bay and kik always knock down; during sk3 in SS jumpHigh is 0, so the throw is
        // horizontal only.
        if(col.tag=="bay"){
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x)
            {
                mybody.velocity = new Vector2(speed ,jumpHigh);
            }
            else
            {
                mybody.velocity = new Vector2(-speed,jumpHigh);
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
    /// Runs on each physics step while overlapping, so these flags keep being set again and the
    /// hurt states keep renewing until contact ends.
    /// </summary>
    void OnTriggerStay2D(Collider2D col){
        if(col.tag=="box"){
            hurt=true;
            hurt2=true;
            die=true;
        }
        if(col.tag=="giu"){
            hurt=true;
            hurt1=true;
        }
        if(col.tag=="len"){
            hurt=true;
            hurt1=true;
            die=true;
            // len launches straight up at twice jumpHigh.
            mybody.velocity = new Vector2(0,jumpHigh*2);
        }
        // The knockdown roll repeats every step, so long contact with cau is very likely to knock
        // down.
        if (col.tag == "cau")
        {
            hurt = true;
            hurt2 = true;
            int a = Random.Range(1, 9);
            if (a == 1)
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
    /// hurt blocks Movve and the sight check; hurt1 and hurt2 choose the damage call in Update, hu1
    /// and hu2 are their lengths in seconds, and ht1 and ht2 the time elapsed.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
     public float hu2;
    float ht1;
     float ht2;
    /// <summary>
    /// die is a knockdown cleared when a hurt timer ends; chet stays set once health runs out.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Seconds since Start, growing only while below 3.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Ends of the sight line tested against mas.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    public bool tele;
    float a;
    float b=1.5f;
}
