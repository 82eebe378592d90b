/*
 * Shows or hides UI objects each frame from the state of an OrochimHo found in the scene, and
 * forwards each public method one-to-one to a method of that instance. Start deactivates the
 * object unless its NetworkView is owned by this client, so only the owning copy keeps running.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DK20 : MonoBehaviour {
  public OrochimHo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	GameObject En;
	float a;
	float b;
	 float c;
	 float aMax;
	 float bMax;
	float cMax;
	// Use this for initialization
	void Start () {
		if(GetComponent<NetworkView>().isMine) {
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);
		}
	 player = FindObjectOfType<OrochimHo>();
	}
	
	// Update is called once per frame
	void Update () {
		// En is used only to hide Chan while no object tagged "ene" exists; the search repeats
		// every frame until one is found.
		if(En ==null){
			En=GameObject.FindGameObjectWithTag("ene");
		}
		if (player == null) {
			player = FindObjectOfType<OrochimHo>();
		}
		if (Time.timeScale == 0 ||  En==null || player.mau<=0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		// Each of b1 to b3 is shown exactly while its counter has reached its max, e.g. t1 = 4.9
		// with max1 = 5 keeps b1 hidden.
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
	  player.Left();
	}
	public void cRight(){
	  player.Right();
	}
	public void cThoi(){
	  player.Thooi();
	}
	public void dJumpp(){
	  player.JuMp();
	}
	public void eAttackkkk(){
	  player.ATTACKK();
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
