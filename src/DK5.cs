/*
 * Acts as the touch panel for a MadarHo player. Start hides the panel on instances whose
 * NetworkView is not owned locally. Update looks up missing references, shows Chan only during
 * play against an enemy, and lights b1 to b3 once each t value reaches its max. The button methods
 * forward directly to the player.
 */
using UnityEngine;

public class DK5: MonoBehaviour {
	public MadarHo player;
	public GameObject b1, b2, b3, Chan; GameObject En;
	float a, b, c;
	float aMax; float bMax; float cMax;

	void Start () {
		if (GetComponent<NetworkView>().isMine){
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);
		}
		player = FindObjectOfType <MadarHo> ();
	}
	void Update () {
		if (En == null){
			En = GameObject.FindGameObjectWithTag ("ene");
		}
		if (player == null){
			player = FindObjectOfType <MadarHo> ();
		}
		// Chan is hidden while paused, while no object is tagged ene, or once player.mau is zero
		// or less.
		if (Time.timeScale == 0 || En == null || player.mau <= 0){
			Chan.SetActive(false);
		} else { 
			Chan.SetActive(true);
		}
		// A skill button shows once its timer reaches its limit, for example t1 of 4 against max1
		// of 4.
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
