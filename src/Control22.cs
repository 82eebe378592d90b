/*
 * Connects the on-screen controls to the one Tobiram in the scene. Each frame it hides Chan while
 * time is stopped, and shows each skill button only when that skill's timer has reached its
 * maximum. Its public handlers pass button events straight to the fighter's action methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control22 : MonoBehaviour
{
    public Tobiram player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    float a;
    float b;
    float c;
    float aMax;
    float bMax;
    float cMax;
    void Start()
    {
        // This replaces any inspector assignment with the first Tobiram found, so Update and every
        // handler act on that object.
        player = FindObjectOfType<Tobiram>();
    }
    void Update()
    {
        // Only a time scale of exactly zero hides Chan. A slowed but nonzero scale keeps it shown.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        //skil1
        if (player.t1 >= player.max1) {
            b1.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
        }
        //skil2
        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }
        else
        {
            b2.SetActive(false);
        }
        //skil3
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
