/*
 * Gives the local player on-screen controls for the OnokiJo in the scene, shown only on the client
 * that owns this NetworkView. Each button handler forwards straight to the player. Update shows
 * skill buttons b1 to b3 once the matching timer t reaches its max.
 */
using UnityEngine;
using UnityEngine.UI;

public class DK27_27 : MonoBehaviour {
	public OnokiJo player;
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
	void Start () {
		if (GetComponent<NetworkView>().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<OnokiJo> ();
	}

	// Update is called once per frame
	void Update () {
		if (player == null) {
			player = FindObjectOfType<OnokiJo> ();
		} 
		// Chan hides only while time is stopped or player.mau is at or below zero, and no other
		// object has to exist first.
		if (Time.timeScale == 0 || player.mau <=0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}


		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		}else{
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		}else{
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		}else{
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
		player.Skill1 ();
	}
	public void iSkill2(){
		player.Skill2 ();
	}
	public void kSkill3(){
		player.Skill3 ();
	}
}
