/*
 * The same control layer as DK3, bound to SakuraJo. It stays active only where its NetworkView is
 * its own and re-finds the SakuraJo when it is lost. Each frame it toggles Chan and b1–b3, and
 * each public method forwards one call to `player`.
 */
using UnityEngine;

public class DK3_3 : MonoBehaviour
{
    public SakuraJo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;



    // Use this for initialization
    void Start()
    {
        
        // Copies owned elsewhere deactivate, so their Update stops running.
        if(GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        player = FindObjectOfType<SakuraJo>();


    }



    void Update()
    {

        if (player == null)
        {
            player = FindObjectOfType<SakuraJo>();
        }

        // Unlike DK3 there is no "ene" check, so Chan hides only while time is paused or
        // player.mau is zero or less.
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }


        // Shows b1 once t1 reaches max1; for example, t1 = 5 with max1 = 5 shows it.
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
