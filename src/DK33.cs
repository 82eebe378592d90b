/*
 * Drives on-screen elements for a MomoHo found in the scene and passes calls through to it. Start
 * hides the object unless its NetworkView belongs to the local side. Each Update looks up any
 * missing references again. It shows Chan only while time runs, an object tagged "ene" exists and
 * player.mau is above zero, and shows b1, b2 or b3 once the matching player.t counter has reached
 * its max. The public c to k methods each call one player method, so player must be found before
 * any of them runs.
 */
using UnityEngine;

public class DK33 : MonoBehaviour
{
    public MomoHo player;
   
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject Chan;
    private GameObject En;

    private float a,b,c;
    private float aMax, bMax, cMax;
    void Start()
    {
        // With isMine false the object is deactivated, so Update stops running for it on that
        // side.
        if (this.GetComponent<NetworkView>().isMine)
        {
            this.gameObject.SetActive(true);
            
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        player = GameObject.FindObjectOfType<MomoHo>();
    
    }
        // Update is called once per frame
    void Update()
    {
        // Both lookups repeat every frame until they succeed, which picks up objects that appear
        // only after Start.
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = GameObject.FindObjectOfType<MomoHo>();
        }
        if (Time.timeScale == 0 || En == null || player.mau <= 0)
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
