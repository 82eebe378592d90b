/*
 * Does the same work as DK6 for the scene's ShiSuJo, but decides Chan only from a paused timeScale
 * or player.mau at or below zero, with no check for an "ene"-tagged object. Each frame it also
 * shows b1 to b3 by comparing the player's t1 to t3 with max1 to max3. Its public methods each
 * forward to one player method.
 */
using UnityEngine;

public class DK6_6 : MonoBehaviour
{
    public ShiSuJo player;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private float a;
    private float b;
    private float c;
    private float aMax;
    private float bMax;
    private float cMax;


    // Use this for initialization
    void Start()
    {
        // Only the peer that owns the NetworkView keeps this object active; elsewhere Update never
        // runs.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<ShiSuJo>();
    }

    // Update is called once per frame
    void Update()
    {
        if (player == null)
        {
            player = FindObjectOfType<ShiSuJo>();
        }

        // Chan reappears on the first frame when time is running again and player.mau is above
        // zero.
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
