/*
 * Connects on-screen buttons to the Borutoo found in Start. Update hides Chan while Time.timeScale
 * is 0 and shows b1..b3 only when the matching cooldown on the player has reached its maximum. The
 * public methods pass button presses on to the player.
 */
using UnityEngine;

public class Control32 : MonoBehaviour
{
    public Borutoo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;

    private float a;
    private float b;
    private float c;
    private float aMax; private float bMax; private float cMax;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Borutoo>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Time.timeScale == 0f)
        {
            Chan.SetActive(false);

        }
        else
        {
            Chan.SetActive(true);
        }

        // Comparing t against max matches the ready check used before a skill can be picked, so
        // each button appears only when its skill is ready.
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
