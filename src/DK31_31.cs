/*
 * Runs the on-screen control panel for one fighter. It keeps itself active only on the peer that
 * owns it, and hides Chan while the game is paused or the fighter's mau is zero or less. It shows
 * each skill button only when the matching timer has reached its maximum, and passes every button
 * press to the NejiiJo it finds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DK31_31 : MonoBehaviour {

	public NejiiJo player;	
	public GameObject b1,b2, b3;
	public GameObject Chan;

	private float a;
	private float b;
	private float c;
	private float aMax;
	private float bMax;
	private float cMax;


	// Use this for initialization
	void Start () {
		// Copies owned by other peers switch themselves off, so each player sees only their own
		// controls.
		if(GetComponent<NetworkView>().isMine)
		{
			gameObject.SetActive(true);
		}else
		{
			gameObject.SetActive(false);
		}
		player = FindObjectOfType<NejiiJo>();



	}
	
	// Update is called once per frame
	void Update () {
		
		if(player == null)
		{
			player = FindObjectOfType<NejiiJo>();
		}

		if(Time.timeScale == 0 || player.mau <=0)
		{
			Chan.SetActive(false);
		}else{
			Chan.SetActive(true);
		}


		// The same rule applies to all three buttons: a button is shown only while its timer t is
		// at least its max.
		if(player.t1 >= player.max1)	{
			b1.SetActive(true);		
		}else	{
			b1.SetActive(false);
			}
		

		if(player.t2 >= player.max2)	{
			b2.SetActive(true);		
		}else	{
			b2.SetActive(false);
			}
		

		if(player.t3 >= player.max3)	{
			b3.SetActive(true);		
		}else	{
			b3.SetActive(false);
			}
		

	}
	 public void cLeft()
	{
		player.Left();
	}
	public void cRight()
	{
		player.Right();
	}

	public void cThoi()
	{
		player.Thooi();
	}
	public void dJumpp()
	{
		player.JuMp();
	}
	public void eAttackkkk()
	{
		player.ATTACKK();
	}
	public void fHoi()
	{
		player.HoiSkil();
	}

	public void gThoiHoi()
	{
		player.ThoiHoi();
	}


	public void hSkill1()
	{
		player.Skill1();
	}
	public void iSkill2()
	{
		player.Skill2();
	}
	public void kSkill3()
	{
		player.Skill3();
	}



}
