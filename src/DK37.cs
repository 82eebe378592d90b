/*
 * Runs the on-screen controls for the locally owned player. It stays active only on the owning
 * network instance. Each frame it shows or hides Chan and b1–b3 from state it reads off a KaguyaHo
 * found in the scene, and its public methods pass button presses straight to that KaguyaHo.
 */
using UnityEngine;

public class DK37 : MonoBehaviour
{
    public KaguyaHo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private GameObject En;
    float a;
    float b;
    float c;
    float aMax;
    float bMax;
    float cMax;
    void Start()
    {
        // Copies that are not owned locally disable their GameObject, so their Update never runs.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            transform.gameObject.SetActive(false);
        }

        player = FindObjectOfType<KaguyaHo>();
    }
    void Update()
    {
        // Both are looked up again on every frame while missing, because either may appear after
        // Start.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<KaguyaHo>();
        }
        // Chan hides while the game is paused, while no "ene"-tagged object exists, or when
        // player.mau is zero or below.
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // Each b object shows once its timer reaches its max. For example, t1 3 with max1 3 shows
        // b1.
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
