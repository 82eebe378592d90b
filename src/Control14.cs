/*
 * Connects on-screen buttons to the first Sasorii found in the scene by forwarding each press to
 * the matching method. Each frame it shows Chan only while the game is not paused, and shows each
 * skill indicator once that skill's timer reaches its max.
 */
using UnityEngine;
using UnityEngine.UI;
public class Control14 : MonoBehaviour {
    public Sasorii player;
    public GameObject b1, b2, b3, Chan;
    private float a, b, c;


    float aMax, bMax, cMax;
	// Use this for initialization
	void Start () {
        player = FindObjectOfType<Sasorii>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // A time scale of zero means paused, so Chan is hidden.
        if(Time.timeScale ==0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // The indicator stays hidden until the elapsed time reaches the cooldown, for example 6 of
        // 6 seconds.
        if(player.t1 >=player.max1)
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
