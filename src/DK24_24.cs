/*
 * Binds on-screen controls to one MinatoJo fighter. Only the owning machine keeps this panel
 * active. Its public methods pass each press straight to the fighter, and Update shows b1, b2 and
 * b3 only while the matching cooldown has reached its maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class DK24_24 : MonoBehaviour
{

    public MinatoJo player;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;


    float a, b, c;
    float aMax, bMax, cMax;

    // Use this for initialization
    void Start()
    {
        // On other machines the panel switches itself off at start, so its Update and its
        // forwarding methods never run there.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        // FindObjectOfType returns one active MinatoJo; Update looks again for as long as none
        // exists.
        player = FindObjectOfType<MinatoJo>();
    }
    void Update()
    {
        if (player == null)
        {
            player = FindObjectOfType<MinatoJo>();
        }



        // Chan is hidden while the game is paused through timeScale, or once the fighter has no
        // health left.
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }



        // Each indicator shows once tN has reached maxN. For example, t1 = 4 with max1 = 5 keeps
        // b1 hidden, and t1 = 5 shows it.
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
