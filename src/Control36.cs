/*
 * Forwards each public call to one method on the MadaraRiku found at Start. Each frame, Update
 * shows Chan only while time is running. It also shows b1, b2 or b3 only while the matching
 * cooldown counter t1–t3 has reached max1–max3.
 */
using UnityEngine;

public class Control36 : MonoBehaviour
{
    public MadaraRiku player;
    public GameObject b1, b2, b3, Chan;
    float a, b, c, aMax, bMax, cMax;

    void Start()
    {
        // Takes the first MadaraRiku found; every method here dereferences player, so one must
        // exist in the scene.
        player = FindObjectOfType<MadaraRiku>();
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
        // A counter at or above its threshold turns the object on. For example, t1 = 4.2 with max1
        // = 4 shows b1, and once Skill1 resets t1 to 0 the next frame hides it.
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
