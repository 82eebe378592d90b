/*
 * Drives an on-screen control layer for the KybeHo found in the scene. Start keeps the object
 * active only where the attached NetworkView reports isMine; elsewhere the object is deactivated,
 * so its Update never runs. Each frame Update shows or hides Chan and the three b objects from the
 * player's state. The public parameterless methods each forward one call to that player.
 */
using UnityEngine;
using UnityEngine.UI;

public class DK17 : MonoBehaviour
{


    public KybeHo player;


    public GameObject b1, b2, b3;
    public GameObject Chan;

    GameObject En;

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

        player = FindObjectOfType<KybeHo>();
    }

    // Update is called once per frame
    void Update()
    {
        // FindGameObjectWithTag returns null while no "ene"-tagged object exists, so the search
        // repeats every frame and Chan stays hidden until one appears.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");

        }

        if (player == null)
        {
            player = FindObjectOfType<KybeHo>();
        }

        // Chan is hidden while Time.timeScale is 0, while no "ene" object has been found, or once
        // player.mau is 0 or less.
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // Each b object mirrors its own counter: b1 shows once t1 reaches max1, so t1 = 4 with
        // max1 = 5 keeps it hidden.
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
    /// This and the methods below use whichever KybeHo Start or Update last found.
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
