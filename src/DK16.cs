/*
 * Connects on-screen buttons to a HidanHo component. Start keeps this object active only for the
 * NetworkView owner, and Update refreshes indicator objects from the player's state. Each public
 * method forwards one press to the matching player call.
 */
using UnityEngine;

public class DK16 : MonoBehaviour {

    public HidanHo player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private GameObject En;
    private float a;
    private float b;
    private float c;

    private float aMax;
    private float bMax;
    private float cMax;
	// Use this for initialization
	void Start () {
        // Only the owner's copy stays active; on other peers the whole object is disabled, so its
        // Update and button handlers do not run there.
        if (GetComponent<NetworkView>().isMine){
            gameObject.SetActive(true);
        }
        else{
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<HidanHo>();
    }

    // Update is called once per frame
  void Update () {
        if(En == null)
        {
            En = GameObject.FindGameObjectWithTag("ene");
        }
        if(player == null)
        {
            player = FindObjectOfType<HidanHo>();
        }
        // Chan is hidden while the game is paused (timeScale 0), while no object tagged "ene"
        // exists, or once player.mau is zero or below; otherwise it is shown.
        if (Time.timeScale == 0||En==null || player.mau <=0)
        {
            Chan.SetActive(false);
        }
        else
        {
           Chan.SetActive(true);
        }
        // Each b object is shown exactly when its timer has reached its limit, e.g. t1 = 2.1 with
        // max1 = 2 turns b1 on.
        if (player.t1 >= player.max1) b1.SetActive(true);
        else b1.SetActive(false);
        if (player.t2 >= player.max2) b2.SetActive(true);
        else b2.SetActive(false);
        if (player.t3 >= player.max3) b3.SetActive(true);
        else b3.SetActive(false);
	}
    //left
    public void cLeft ()
    {
        player.Left();
    }
    //right
    public void cRight()
    {
        player.Right();
    }
    //thoi
    public void cThoi()
    {
        player.Thooi();
    }
    //jumpp
    public void dJumpp ()
    {
        player.JuMp();
    }
    //attack
    public void eAttackkkk()
    {
        player.ATTACKK();
    }
    //hoi
    public void fHoi()
    {
        player.HoiSkil();
    }
    //thoihoi
    public void gThoiHoi()
    {
        player.ThoiHoi();
    }
    //skill1
    public void hSkill1()
    {
        player.Skill1();
    }
    //skill2
    public void iSkill2()
    {
        player.Skill2();
    }
    //skill3
    public void kSkill3()
    {
        player.Skill3();
    }
}
