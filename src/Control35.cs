/*
 * Drives the SasukeSe fighter from on-screen buttons: each handler forwards to the matching
 * fighter method. Each frame the three skill buttons show only once the fighter's t1 to t3 reach
 * max1 to max3, and Chan hides while time is paused.
 */
using UnityEngine;

public class Control35 : MonoBehaviour
{
	public SasukeSe player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	float cooldown1;
	float cooldown2;
	float cooldown3;

	float cooldownMax1;
	float cooldownMax2;
	float cooldownMax3;

	// Use this for initialization
	void Start () {
		// Takes the first SasukeSe found in the scene, replacing any inspector assignment.
		player = FindObjectOfType<SasukeSe> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (Time.timeScale == 0f) {
			
			Chan.SetActive (false);

		} else {
			Chan.SetActive (true);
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
		player.Skill1 ();
	}

	public void iSkill2(){
		player.Skill2 ();
	}

	public void kSkill3(){
		player.Skill3 ();
	}

}
