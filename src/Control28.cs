/*
 * Drives a Terumi found at startup from on-screen buttons and shows which of its skills are ready.
 * Each frame b1, b2 and b3 are shown only while the matching counter t1, t2 or t3 has reached
 * max1, max2 or max3. The public methods forward button events one-to-one.
 */
using UnityEngine;

public class Control28 : MonoBehaviour {

    public Terumi player;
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
	void Start () {
        player = FindObjectOfType<Terumi>();
	}
	
	// Update is called once per frame
	void Update () {
        // Hides the Chan panel whenever time is paused (timeScale 0) and shows it otherwise.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
        

        // Readiness is shown by comparing t to max, and comparing again every frame. For example,
        // with t1 = 2.5 and max1 = 3, b1 stays hidden.
        if (player.t1 >= player.max1)
        {
            b1.SetActive(true);
        }
        else{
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
    /// Each handler only forwards to the same-named action.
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
