/*
 * Passes on-screen button presses to the NarutoHo found at startup and shows which of its skills
 * are ready. Each frame Update hides Chan while the game is paused and shows each of b1..b3 once
 * the matching t timer has reached its max. The public methods call the fighter's methods one to
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control34 : MonoBehaviour {

    public NarutoHo player;
    public GameObject b1, b2, b3, Chan;
    float a, b, c;
    float aMax, bMax, cMax;

    // Use this for initialization
    void Start () {
        // Looked up only here; Update reads its t and max fields every frame.
        player = FindObjectOfType<NarutoHo>();
    }
	
	// Update is called once per frame
	void Update () {
        // Chan here depends only on the pause state, not on the fighter's health.
        if(Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // A button shows as soon as its timer equals or passes its max.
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
