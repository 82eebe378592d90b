/*
 * Connects on-screen buttons to the ShiSu found at start, with one method forwarding each button
 * event. Every frame Update shows each skill button only once that skill's timer has reached its
 * max, and hides Chan while time is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control6 : MonoBehaviour {
	public ShiSu player;
	private float a,b,c,aMax,bMax,cMax;
    public GameObject b1, b2, b3,Chan;
	// Use this for initialization
	void Start () {
		player = FindObjectOfType<ShiSu> ();
	}
	
	// Update is called once per frame
	void Update () {
        // A timeScale of 0 means paused, so Chan stays hidden until time runs again.
        if (Time.timeScale == 0)
        {
            Chan.SetActive(false);
        }
        else
        {
            Chan.SetActive(true);
        }
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else {
			b1.SetActive (false);
		} if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else {
			b2.SetActive (false);
		} if (player.t3 >= player.max3) {
			b3.SetActive (true);
		} else {
			b3.SetActive (false);
		}
	}
	public void cLeft()
	{
		player.Left ();
	}
	public void cRight()
	{
		player.Right ();
	}
	public void cThoi()
	{
		player.Thooi ();
	}
	public void dJumpp()
	{
		player.JuMp ();
	}
	public void eAttackkkk()
	{
		player.ATTACKK ();
	}
	public void fHoi()
	{
		player.HoiSkil ();
	}
    public void gThoiHoi()
    {
        player.ThoiHoi();
    }
    public void hSkill1()
	{
		player.Skill1 ();
	}
	public void iSkill2()
	{
        player.Skill2();
    }
	public void kSkill3()
	{
		player.Skill3 ();
	}
}
