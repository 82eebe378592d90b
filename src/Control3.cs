/*
 * Links UI input to a SakuR player looked up in Start. Each public method forwards to one SakuR
 * action. Every frame, Update hides Chan while Time.timeScale is zero, and shows b1, b2 or b3 only
 * while the player's matching t value has reached its max value.
 */
using UnityEngine;

public class Control3 : MonoBehaviour {
	public SakuR player;

	public GameObject b1,b2,b3;

	public GameObject Chan;


	private float timer1;
	private float timer2;
	private float timer3;

	private float aMax;
	private float bMax;
	private float cMax;
	// Use this for initialization
	void Start () {
		// Replaces any player set in the Inspector with the first SakuR found in the scene, so
		// Update assumes one exists.
		player = FindObjectOfType <SakuR>();
	}
	
	// Update is called once per frame
	void Update () {

		if (Time.timeScale == 0){
			Chan.SetActive(false);
		} else {
			Chan.SetActive(true);
		}
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else {
			b1.SetActive (false);

		}
		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else {
			b2.SetActive (false);
		}

		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		} else {
			b3.SetActive (false);

		}
	}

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
		player.HoiSkil ();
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
