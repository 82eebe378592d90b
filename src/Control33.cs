/*
 * Offline touch controller for Momo. Each button forwards to the player found once in Start, with
 * no network ownership check. Every frame, b1 to b3 follow whether t1 to t3 have reached max1 to
 * max3. Chan is hidden only while time is paused.
 */
using UnityEngine;

public class Control33 : MonoBehaviour {
   public Momo player;
public GameObject b1, b2, b3, Chan;
    float a, b, c, aMax, bMax, cMax;
	// Use this for initialization
	void Start () {
        player = FindObjectOfType<Momo>();
        
    }
	
	// Update is called once per frame
	void Update () {
        
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Ready includes equality: max1 of 4 shows b1 once t1 reaches 4.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
        }
        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else
        {
            b2.SetActive(false);
        }
        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }
        else
        {
            b3.SetActive(false);
        }
    }
    public void cLeft()
    {
        player.Left();
    }
    public void cRight()
    {
        player.Right();
    }
    public void cThoi()
    {
        player.Thooi();

    }
    public void dJumpp()
    {
        player.JuMp();
    }
    public void eAttackkkk()
    {
        player.ATTACKK();
    }
    public void fHoi()
    {
        player.HoiSkil();
    }
    public void gThoiHoi()
    {
        player.ThoiHoi();
    }
    public void hSkill1()
    {
        player.Skill1();
    }
    public void iSkill2()
    {
        player.Skill2();
    }
    public void kSkill3()
    {
        player.Skill3();
    }
}
