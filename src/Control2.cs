/*
 * Drives the on-screen pad. Each frame it hides Chan while Time.timeScale is 0 and shows each
 * skill button b1–b3 only once the player's matching t has reached its max. The public handlers
 * forward presses to the player's methods.
 */
using UnityEngine;

public class Control2 : MonoBehaviour {

    public Sasukke player;
    public GameObject b1,b2,b3,Chan;

    private float a, b, c;
    private float aMax, bMax, cMax;

	// Use this for initialization
	void Start () {
        // Uses the first active Sasukke found in the scene.
        player = FindObjectOfType<Sasukke>();
    }
	
	// Update is called once per frame
	void Update () {
        if (Time.timeScale == 0) Chan.SetActive(false);
        else Chan.SetActive(true);
        // A button shows when t equals max as well, for example t1 = 5 with max1 = 5.
        if (player.t1 >= player.max1) { b1.SetActive(true); }
        else { b1.SetActive(false); }
        if (player.t2 >= player.max2) { b2.SetActive(true); }
        else { b2.SetActive(false); }
        if (player.t3 >= player.max3) { b3.SetActive(true); }
        else { b3.SetActive(false); }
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
