/*
 * Shows or hides on-screen controls for the PainHo in the scene and passes button presses on to
 * it. Start keeps the object active only when its NetworkView reports isMine. Each frame, Update
 * looks again for the "ene"-tagged object and for the player while either is null. It shows Chan
 * only while Time.timeScale is not 0, an "ene" object exists and player.mau is above zero. It
 * shows b1, b2 and b3 once t1, t2 and t3 reach max1, max2 and max3. Each public method calls one
 * PainHo method.
 */
using UnityEngine;

public class DK11 : MonoBehaviour
{
    public PainHo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    GameObject En;

    float timer1;
    float timer2;
    float timer3;
    float timerMax1;
    float timerMax2;
    float timerMax3;
    // Start is called before the first frame update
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

        player = FindObjectOfType<PainHo>();
    }

    // Update is called once per frame
    void Update()
    {
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }

        if (player == null)
        {
            player = FindObjectOfType<PainHo>();
        }

        if (Time.timeScale == 0 ||En == null || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

        // For example, with max1 at 5, b1 appears when t1 reaches 5 and hides again if t1 drops
        // below 5.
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
