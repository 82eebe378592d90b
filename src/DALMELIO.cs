/*
 * Shows and hides a control panel for the local JirayaHo player and forwards button presses to it.
 * Start keeps the object active only when its NetworkView reports isMine. Update re-finds the
 * player and an object tagged "ene" while either is missing, then toggles Chan and b1–b3 each
 * frame. Each one-line public method calls one player method, so UI events can target them.
 */
using UnityEngine;

public class DALMELIO : MonoBehaviour
{

    public JirayaHo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private GameObject En;

    private float a;
    private float b;
    private float c;
    private float aMax;
    private float bMax;
    private float cMax;

    // Use this for initialization
    void Start()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        player = FindObjectOfType<JirayaHo>();
    }

    // Update is called once per frame
    void Update()
    {
        if (En==null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }

        if (player==null)
        {
            player = FindObjectOfType<JirayaHo>();
        }

        // Chan is shown only while time runs, an "ene" object exists and player.mau is above zero.
        if (Time.timeScale == 0 || En == null || player.mau<=0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // Each button follows its own counter. For example, with t1 = 4.2 and max1 = 5, b1 stays
        // hidden until t1 reaches 5.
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
