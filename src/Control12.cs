/*
 * Binds the on-screen buttons to the first Konann found at Start. Update shows each skill button
 * only once that fighter's t1 to t3 reaches max1 to max3. It hides Chan while time is paused
 * (timeScale 0). The handlers just forward to the fighter's matching methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control12 : MonoBehaviour
{
    public Konann player;
    public GameObject b1, b2, b3,Chan;
    float a, b, c;
    float aMax, bMax, cMax;

    void Start()
    {
        player = FindObjectOfType<Konann>();
    }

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
        // With the >= test, the button appears on the frame the clock reaches its threshold.
        // Starting a skill resets the clock and hides the button again.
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
