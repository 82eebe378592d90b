/*
 * Shows or hides on-screen controls for the PainJo in the scene and passes button presses on to
 * it. Start keeps the object active only when its NetworkView reports isMine. Update searches for
 * the player again while it is null. Chan is shown while Time.timeScale is not 0 and player.mau is
 * above zero, with no check for other objects. b1, b2 and b3 appear once t1, t2 and t3 reach max1,
 * max2 and max3. Each public method calls one PainJo method.
 */
using UnityEngine;

public class DK11_11 : MonoBehaviour
{
    public PainJo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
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

        player = FindObjectOfType<PainJo>();
    }

    // Update is called once per frame
    void Update()
    {


        // The search runs again every frame until a PainJo exists.
        if (player == null)
        {
            player = FindObjectOfType<PainJo>();
        }

        if (Time.timeScale == 0 || player.mau <= 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }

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
