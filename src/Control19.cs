/*
 * Drives the Tsunad found in the scene from UI button callbacks. Each button method forwards
 * straight to the matching Tsunad method. Update shows each skill button object only while that
 * skill's timer has reached its max, and hides Chan whenever Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI; 

public class Control19 : MonoBehaviour {

    // Use this for initialization
    public Tsunad player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    float a, b, c;
    float aMax, bMax, cMax;
	void Start () {
        // Replaces any inspector value with the first active Tsunad found.
        player = FindObjectOfType<Tsunad>();
        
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
        // A button is shown once t reaches max; using a skill resets t, which hides the button
        // again.
        if(player.t1 >= player.max1)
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
