/*
 * Drives a computer-controlled fighter aimed at objects tagged "ene", with damage routed through
 * HealthPla. Update ticks cooldowns, hoi, SS, skill, dash and hurt timers, and lets Movve roll one
 * random action per frame when no blocking state is set. It then turns toward the target and
 * attacks when the stat-to-attt linecast hits the mas layers. Trigger callbacks set hurt, damage
 * and knockdown flags plus knockback velocity, and Update clears them after hu1 or hu2 seconds.
 * Aniim publishes the flags and horizontal speed to the Animator every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SasukeSeP : MonoBehaviour
{
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// Targets found by tag; searched again when empty or when the indexed one is destroyed, with m
    /// holding the chosen index.
    /// </summary>
    public GameObject[] plaa;
    public float speed;
    public float jumpHigh;
    bool R;bool L;
    /// <summary>
    /// ground comes from a 0.1-radius overlap at ce on las; doubleJump marks a used air jump and
    /// resets on landing.
    /// </summary>
    public bool ground,doubleJump;
    public Transform ce;
    public LayerMask las;
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    /// <summary>
    /// Empowered mode reached through more than 1.7 s of continuous hoi; it lengthens sk2 and sk3
    /// and drops the Skill1 lunge.
    /// </summary>
    public bool SS;
    public bool sk1,sk2,sk3;
    /// <summary>
    /// Elapsed seconds of each running skill, forced to 0 while that skill is off.
    /// </summary>
    public float demSkil1,demSkil2,demSkil3;
    /// <summary>
    /// St builds toward SS during hoi and resets when hoi stops; HetS measures SS and is zeroed
    /// during hoi.
    /// </summary>
    public float St;
    public float HetS;
    void Start()
    {
        demm=0;
        // int Random.Range excludes its maximum, so m always falls inside plaa; a single target
        // gives m = 0.
        plaa = GameObject.FindGameObjectsWithTag("ene");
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
    /// Cooldowns checked against max1..max3 in Movve; each skill zeroes its own on start.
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
        // A destroyed target compares equal to null in Unity, forcing a new search; an empty
        // result leaves m at 0 and later code skips targeting through its plaa.Length checks.
        if(plaa.Length==0 || plaa.Length >0 && plaa[m]==null){
            plaa = GameObject.FindGameObjectsWithTag("ene");
            if(plaa.Length>1){
             m=Random.Range(0,plaa.Length);
            }else{m=0;}
        }
        t1+=Time.deltaTime;
        t2+=Time.deltaTime;
        t3+=Time.deltaTime;
        // Because St is zeroed whenever hoi is off, only a hoi longer than 1.7 s reaches SS; with
        // hho from 1 to 3.5 s, a draw of 1.2 never does, a draw of 2.5 does.
        if(St>1.7f){
            SS=true;
        }
        if(SS==true){
            HetS+=Time.deltaTime;
            // SS expires after 10 s only in a frame free of hoi and skills; otherwise it waits for
            // such a frame.
            if(HetS>10 && hoi==false && sk1==false && sk2==false && sk3==false){
            SS=false;
            HetS=0;
            }
        }
        // Cooldowns run triple speed during hoi: one second here adds three to t1..t3.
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
        // Movve is suppressed until demm exceeds 3 s after Start.
        if(demm<3){
            demm+=Time.deltaTime;
        }
        Aniim();
        // chet is not reset in this class, so reaching zero HealthPla.Mau ends all random actions
        // permanently.
        if(HealthPla.Mau<=0){
            chet=true;
        }
        if(hurt==false && demm >3 && chet==false && die==false && sk2==false && hoi==false){
        Movve();
        }
        // Measured after Movve, so Jumpp and the skills saw the previous frame's ground.
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // Each frame with a target queues a coroutine that sets facing 0.5 s later, giving a half-second turning
        // delay. Movement reads forward from the sign of localScale.x.
        if(plaa.Length>0){
        if(transform.position.x > plaa[m].transform.position.x){
            StartCoroutine(XOOay1());
        }else{
            StartCoroutine(XOOay2());
        }
        }
        if(ground==true){
            doubleJump=false;
        }
        // Skipped during hurt and skills, which leaves sightAtt at its last value and can keep
        // Attackk running through a skill.
        if(hurt==false && sk1==false && sk2==false && sk3==false){
        Debug.DrawLine(stat.transform.position,attt.transform.position,Color.red);
        sightAtt= Physics2D.Linecast(stat.transform.position,attt.transform.position,mas);
        }
        // Attacking cancels hoi, so St falls back to 0 and SS stops building.
        if (sightAtt == true)
        {
            Attackk();
            hoi = false;
        }
        else
        { att = false; }
        // After a dash, tele blocks the next until a exceeds b, 1.5 s.
        if(tele==true){
            a+=Time.deltaTime;
            if(a>b){
                tele=false;
                a=0;
            }
        }
        // sk1 ends after 1 s, or 3 s if sk3 is also running.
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
        // sk2 ends after 1 s, or 2 s in SS.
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
        // Without SS, sk3 ends after 2 s. With SS it runs 10 s at speed 5 and jumpHigh 0, calling
        // Attackk on a 1 in 9 roll each frame while no other skill runs. Both endings set speed 10
        // and jumpHigh 12, overriding inspector values.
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
            // An int local that shadows the float field a of the dash cooldown.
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
        // hurt1 calls HealthPla.TruMau every frame for hu1 seconds, then clears hurt1, hurt and
        // die.
        if(hurt1==true){
            hoi=false;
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
        // hurt2 does the same with TruNhiuMau over hu2 seconds.
        if(hurt2==true){
            hoi=false;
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
    /// <summary>
    /// Several of these run at once; whichever finishes last sets the scale.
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
    /// Animator parameter names must match the controller; speed is sent as the absolute horizontal
    /// velocity.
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
        // a is 1..149, giving per-frame odds out of 149: forward walk 10, stop 4, dash 11, jump 1,
        // hoi 1 and each skill 1.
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
        // Dash at five times speed for one frame's push, then tele starts its 1.5 s lockout.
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
        // Skill rolls also need the matching cooldown done, and the Skill methods can still refuse
        // on hurt, other skills, hoi or being airborne.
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
    /// hho holds the random hoi length and Hoii the elapsed part.
    /// </summary>
    float hho;
    public float Hoii;
    public void HoiSkil(){
        // Values run from 1 to 3.5 s; anything over 1.7 s can trigger SS.
        hho=Random.Range(1,3.5f);
        hoi=true;
    }
    public void Jumpp()
    {
        // On the ground both branches may set the same jump velocity; off the ground only an
        // unused double jump lifts, and landing is the only reset.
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
        // Sets the attack flag for the animator and slows forward drift to speed/4.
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
        // Requires ground and no hurt, sk2 or hoi; under SS no lunge coroutine starts.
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
    /// Lunge at triple speed in the facing direction, 0.5 s after the skill starts.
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
    /// Tags split into two damage channels: danh, da and bay set hurt1 (TruMau), cau, box and kik
    /// set hurt2 (TruNhiuMau). Any knockback pushes away from the collider along x.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col){
        if (col.tag == "danh")
        {
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // Values 1..8, so a 1-in-8 knockdown throws the body by (±speed, jumpHigh); otherwise
            // (±speed/2, 0). With speed 10 and jumpHigh 12, left of the collider, that is (-10,
            // 12) or (-5, 0).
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
        // Same as danh, silent.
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
        // cau feeds hurt2 and repeats in OnTriggerStay2D for as long as it overlaps.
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
        // box forces a knockdown but keeps the current velocity.
        if(col.tag=="box"){
            hurt=true;
            hurt2=true;
            die=true;
        }
        // bay and kik knock down every time; with jumpHigh at 0 during SS sk3, the throw has no
        // vertical part.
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
    /// Called every physics step during overlap, so the hurt states keep being renewed until the
    /// contact ends.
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
        // len throws the body straight up at twice jumpHigh.
        if(col.tag=="len"){
            hurt=true;
            hurt1=true;
            die=true;
            mybody.velocity = new Vector2(0,jumpHigh*2);
        }
        // A fresh 1-in-8 knockdown roll each step makes a knockdown likely during long contact.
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
    /// hurt blocks Movve and the sight check; hurt1 and hurt2 pick the damage call, hu1 and hu2 set
    /// how long, and ht1 and ht2 count it.
    /// </summary>
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    public float hu1;
     public float hu2;
    float ht1;
     float ht2;
    /// <summary>
    /// die marks a knockdown cleared by either hurt timer; chet marks zero health and stays set.
    /// </summary>
    public bool die;
    public bool chet;
    /// <summary>
    /// Start-up timer, increased only while below 3.
    /// </summary>
    public float demm;
    public bool hoi;
    /// <summary>
    /// Sight-line endpoints checked against mas.
    /// </summary>
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    /// <summary>
    /// Dash lockout: a counts while tele is set and resets once it passes b.
    /// </summary>
    public bool tele;
    float a;
    float b=1.5f;
}
