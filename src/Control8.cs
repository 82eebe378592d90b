/*
 * Each frame it hides Chan while the game is paused and shows each of b1, b2 and b3 only while the
 * matching player counter t1, t2 or t3 has reached its max. The public methods forward one to one
 * to the player's methods.
 */
using UnityEngine;

public class Control8 : MonoBehaviour
{
    public Kisamee player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    float a, b, c;
    float aMax, bMax, cMax;
    // Use this for initialization
    void Start()
    {
    // Overwrites any player assigned in the Inspector with the first active Kisamee found in the
    // scene.
    player = FindObjectOfType<Kisamee>();
    
    }
    void Update()
    {
        // Time.timeScale is 0 only when the game is paused, so Chan is visible in every running
        // frame.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        // The test is >=, so b1 appears on the exact frame the counter reaches its limit. For
        // example, t1 = 3 with max1 = 3 shows it.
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
    /// These parameterless wrappers add no logic of their own. Each one calls a single player
    /// method.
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
