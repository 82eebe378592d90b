/*
 * Connects the on-screen pad to the Gara object found at start: each button method forwards to one
 * player call. Every frame it shows a skill button only when the player's matching t value has
 * reached its max value, and it hides Chan while time is paused.
 */
using UnityEngine;

public class Control26 : MonoBehaviour {
    public Gara player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;


    float a, b, c;
    float aMax, bMax, cMax;
    void Start()
    {

        player = FindObjectOfType<Gara>();

    }

    // Update is called once per frame
    void Update()
    {
        // Chan is hidden only while timeScale is 0.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // A skill button is shown once t reaches max, for example t1 = 5 with max1 = 5.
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
