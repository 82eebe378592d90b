/*
 * Binds on-screen controls to the Rakage fighter found at start. Public methods forward each press
 * to it, and Update toggles b1, b2 and b3 every frame to match its cooldowns.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control25 : MonoBehaviour
{

    public Rakage player;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;


    float a, b, c;
    float aMax, bMax, cMax;

    void Start()
    {
        // Looked up once; Update does not search again if none was found.
        player = FindObjectOfType<Rakage>();
    }
    void Update()
    {


        // Chan is hidden only while timeScale is 0.
        if(Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }

        else
        {
            Chan.SetActive(true);
        }
        

        // Each indicator is active while the matching t is at least its max. For example, t2 = 3
        // with max2 = 3 shows b2.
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
