/*
 * Forwards UI button events to the Painn found in the scene and, each frame, shows b1, b2 and b3
 * only while that object's t1, t2 and t3 have reached max1, max2 and max3. Chan is hidden whenever
 * Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class Control11 : MonoBehaviour {
public Painn player;
 
public GameObject b1;
public GameObject b2;
public GameObject b3;
public GameObject Chan;

  private	float a;
  private float b ;
  private float c ;
  private float aMax ;
  private float bMax ;
  private float cMax ;


   	
	
	// Use this for initialization
	void Start () {

		// Found once here, so every button handler below forwards to this one object.
		player =  GameObject.FindObjectOfType<Painn> ();
	 
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeScale == 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
		}
		// A button shows on any frame where its clock has reached its limit; with max1 = 5, b1
		// appears once t1 ≥ 5 and hides again when t1 drops below 5.
		if (player.t1 >= player.max1 ) {
			b1.SetActive (true);
		} else {
			b1.SetActive (false);
		}
		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else {
			b2.SetActive (false);
		}
		if (player.t3 >=player.max3) {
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
