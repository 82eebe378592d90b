/*
 * Connects on-screen buttons to the first player component found at start, with each public method
 * forwarding one button event to the matching player method. Every frame it shows each skill
 * button when the player's tN has reached maxN. It also hides Chan whenever Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control21 : MonoBehaviour
{
    public Tobii player;
    public GameObject b1, b2, b3;
    public GameObject Chan;
    float a, b, c;
    float aMax, bMax, cMax;
    // Use this for initialization
    void Start()
    {
        // Only the first matching object in the scene is used, and the reference is never
        // refreshed.
        player = FindObjectOfType<Tobii>();
    }


    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Reaching the value counts as ready, so t1 equal to max1 shows b1.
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
