/*
 * Drives an on-screen control overlay for a KilBeHo found in the scene. Each frame it shows or
 * hides Chan and the three b objects from that object's fields, and its public methods each pass
 * one input straight to a KilBeHo method. The overlay stays active only where its NetworkView
 * reports isMine.
 */
using UnityEngine;

public class DK29 : MonoBehaviour {

    public KilBeHo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    /// <summary>
    /// Looked up by the "ene" tag until one is found; while none exists Chan stays hidden.
    /// </summary>
    GameObject En;

    float a, b, c;
    float aMax, bMax, cMax;
	
	void Start () {

        if (GetComponent<NetworkView>().isMine)
        {
            this.gameObject.SetActive(true);
        }else this.gameObject.SetActive(false);
		player = FindObjectOfType<KilBeHo>();
        
	}
	

	void Update () {
        if (En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if (player == null)
        {
            player = FindObjectOfType<KilBeHo>();
        }
        if (Time.timeScale == 0 || En== null || player.mau <=0)
        {
            Chan.SetActive(false);
        }
        else Chan.SetActive(true);
        // Each of b1 to b3 is visible exactly while the matching t value has reached its max, e.g.
        // t1 = 4 with max1 = 4 shows b1.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }else b1.SetActive(false);


        if (player.t2 >= player.max2)
        {
            b2.SetActive(true);
        }else b2.SetActive(false);


        if (player.t3 >= player.max3)
        {
            b3.SetActive(true);
        }else b3.SetActive(false);
        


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
