/*
 * Connects the on-screen buttons to the Jiraya found at Start. Each frame it also shows b1 to b3
 * when the player's t1 to t3 reach max1 to max3, and hides them otherwise.
 */
using UnityEngine;

public class Control18 : MonoBehaviour {
	public Jiraya player;

	public GameObject b1;
	public GameObject b2;
	public GameObject b3;

	public GameObject Chan;
	// Use this for initialization
	void Start () {
		player = FindObjectOfType<Jiraya> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Chan is hidden while timeScale is 0 and shown otherwise.
		if (Time.timeScale == 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		// A button shows once the timer reaches its maximum, for example t1 5 with max1 5.
		if (player.t1 >= player.max1) {
			b1.SetActive(true);
		}else{
			b1.SetActive(false);
		}
		if (player.t2 >= player.max2) {
			b2.SetActive(true);
		}else{
			b2.SetActive(false);
		}
		if (player.t3 >= player.max3) {
			b3.SetActive(true);
		}else{
			b3.SetActive(false);
		}
	}
	float a;
	float b;
	float c;
	float aMax;
	float bMax;
	float cMax;
	
	/// <summary>
	/// Each public method forwards one button event to the player.
	/// </summary>
	public void cLeft(){
		player.Left ();
	}
	public void cRight(){
		player.Right ();
	}
	public void cThoi(){
		player.Thooi ();
	}
	public void dJumpp(){
		player.JuMp ();
	}
	public void eAttackkkk(){
		player.ATTACKK ();
	}
	public void fHoi(){
		player.HoiSkil();
	}
	public void gThoiHoi(){
		player.ThoiHoi ();
	}
	public void hSkill1(){
		player.Skill1();
	}
	public void iSkill2(){
		player.Skill2();
	}
	public void kSkill3(){
		player.Skill3();
	}
}
