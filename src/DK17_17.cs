/*
 * Shows or hides Chan and three b objects from the state of the KybeJo found in the scene. Start
 * keeps the object active only where the NetworkView reports isMine. Unlike DK17, Chan here
 * depends only on Time.timeScale and player.mau. Each public method forwards one call to the
 * player.
 */
using UnityEngine;
using UnityEngine.UI;

public class DK17_17 : MonoBehaviour
{


    public KybeJo player;


    public GameObject b1, b2, b3;
    public GameObject Chan;

    float a, b, c;
    float aMax, bMax, cMax;



    // Use this for initialization
    void Start()
    {
        if (GetComponent<NetworkView>().isMine == true)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        player = FindObjectOfType<KybeJo>();
    }

    // Update is called once per frame
    void Update()
    {

        // A missing player is searched for again every frame.
        if (player == null)
        {
            player = FindObjectOfType<KybeJo>();
        }

        // Chan is hidden while Time.timeScale is 0 or once player.mau is 0 or less.
        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // Each b object shows once its t counter reaches the matching max, e.g. t2 = 6 with max2 =
        // 6 shows b2.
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


    /// <summary>
    /// These forward to the KybeJo held in player.
    /// </summary>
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
