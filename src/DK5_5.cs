/*
 * Acts as the touch panel for a MadarJo player. It is shown only where its NetworkView is owned
 * locally, lights b1 to b3 when each t value reaches its max, and forwards every button directly
 * to the player.
 */
using UnityEngine;

public class DK5_5: MonoBehaviour {
	public MadarJo player;
	public GameObject b1, b2, b3, Chan;
	float a, b, c;
	float aMax; float bMax; float cMax;

	void Start () {
		if (GetComponent<NetworkView>().isMine){
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);
		}
		player = FindObjectOfType <MadarJo> ();
	}
	void Update () {

		if (player == null){
			player = FindObjectOfType <MadarJo> ();
		}
		// Unlike the MadarHo panel, this one does not need an object tagged ene before it shows
		// Chan. It hides Chan only while paused or once player.mau is zero or less.
		if (Time.timeScale == 0 || player.mau <= 0){
			Chan.SetActive(false);
		} else { 
			Chan.SetActive(true);
		}
		if (player.t1 >= player.max1){
			b1.SetActive (true);
		}else {
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2){
			b2.SetActive (true);
		}else {
			b2.SetActive (false);
		}
		if (player.t3 >= player.max3){
			b3.SetActive (true);
		}else {
			b3.SetActive (false);
		}
	}
	public void cLeft (){
		player.Left ();
	}
	public void cRight (){
		player.Right ();
	}
	public void cThoi (){
		player.Thooi ();
	}
	public void dJumpp (){
		player.JuMp ();
	}
	public void eAttackkkk (){
		player.ATTACKK ();
	}
	public void fHoi (){
		player.HoiSkil ();
	}
	public void gThoiHoi (){
		player.ThoiHoi ();
	}
	public void hSkill1 (){
		player.Skill1 ();
	}
	public void iSkill2 (){
		player.Skill2 ();
	}
	public void kSkill3 (){
		player.Skill3 ();
	}
}
