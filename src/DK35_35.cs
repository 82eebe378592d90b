/*
 * Drives the on-screen controls for one SasukeSJo fighter. Start keeps this object active only
 * when its NetworkView isMine, and takes the first SasukeSJo it finds. Each Update looks again for
 * the player if it is missing, then turns Chan and the three skill buttons on or off. The public
 * methods pass each button press straight to the player.
 */
using UnityEngine;

public class DK35_35 : MonoBehaviour
{
	public SasukeSJo player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
   
	
	
	
	private float timerA;
	private float timerB;
	private float timerC;
	
	float aMax;
	float bMax;
	float cMax;
	void Start ()
	{
		if(GetComponent<NetworkView>().isMine){
			gameObject.SetActive (true);
		}
		else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<SasukeSJo>();
		
		

	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
					if(player == null){
							player = FindObjectOfType<SasukeSJo>();
						}
		// Unlike DK35, Chan does not wait for an "ene" object. It hides only while the game is
		// paused or once player.mau reaches 0.
		if(Time.timeScale == 0  || player.mau <= 0){
			Chan.SetActive(false);
		}
		else{
		Chan.SetActive(true);
		}
		
		// A skill button shows once its counter reaches its max. Skill1–3 reset the counter to 0,
		// which hides the button again.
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
	
	
	
	public void 	cLeft(){	player.Left();}
	public void 	cRight(){player.Right();}
	public void 	cThoi(){player.Thooi();}
	public void 	dJumpp(){player.JuMp();}
	public void 	eAttackkkk(){player.ATTACKK();}
	public void 	fHoi(){player.HoiSkil();}
	public void 	gThoiHoi(){player.ThoiHoi();}
	
	public void 	hSkill1(){player.Skill1();}
	public void 	iSkill2(){player.Skill2();}
	public void 	kSkill3(){player.Skill3();}
	
}
