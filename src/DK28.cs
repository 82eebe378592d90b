/*
 * Keeps the control panel in step with the player each frame. It re-finds the enemy tagged "ene"
 * and the TerumHo player whenever either is missing. It hides Chan while time is paused, no enemy
 * exists, or the player's mau is zero or below. It shows each of b1 to b3 only once the matching t
 * counter reaches its max.
 */
using UnityEngine;

public class DK28 : MonoBehaviour {
	public TerumHo player;
	public GameObject b1,b2,b3,Chan;
	GameObject En;
	float a,b,c,aMax,bMax,cMax;
	void Start () {
		// Only the instance whose NetworkView is local stays active.
		if(GetComponent<NetworkView>().isMine){
			gameObject.SetActive (true);
		}
		else{
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<TerumHo> ();
	}
	void Update () {
		if(En == null){
			En = GameObject.FindGameObjectWithTag ("ene");
		}
		if (player == null) {
			player = FindObjectOfType<TerumHo>();
		}
		if (Time.timeScale == 0 || En==null || player.mau <= 0) {
			Chan.SetActive (false);
		} 
		else {
			Chan.SetActive (true);
		}
		if(player.t1 >= player.max1){
			b1.SetActive (true);
		}
		else{
			b1.SetActive (false);
		}
		if(player.t2 >= player.max2){
			b2.SetActive (true);
		}
		else{
			b2.SetActive (false);
		}
		if(player.t3 >= player.max3){
			b3.SetActive (true);
		}
		else{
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
