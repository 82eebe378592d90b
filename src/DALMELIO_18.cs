/*
 * Runs the on-screen control panel for a JirayaJo player. Each frame it hides Chan while the game
 * is paused or the player's mau is zero or less. It shows b1, b2 and b3 only while the matching t
 * value has reached its max. The public methods pass button presses straight on to the player.
 */
using UnityEngine;
using UnityEngine.UI; 
public class DALMELIO_18 : MonoBehaviour
{
    public JirayaJo player;
    public GameObject b1,b2,b3,Chan;
    float a,b,c;
    float aMax,bMax,cMax;
    void Start()
    {
        // Only the owning peer's copy of the panel stays active, so other players' panels never
        // appear or take input.
        if (GetComponent<NetworkView>().isMine)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
        player = FindObjectOfType<JirayaJo>();
    }
    void Update()
    {
               // The player is looked up again every frame while it is null, so the panel attaches
               // once a JirayaJo appears.
               if(player == null)
		{
		player = FindObjectOfType<JirayaJo>();
		}
   if(Time.timeScale == 0 || player.mau <= 0)
	{
		Chan.SetActive(false);
	}
	else
	{
		Chan.SetActive(true);
	}
	//skill
	
	if(player.t1 >= player.max1)
	{
		b1.SetActive(true);
	}
	else
	{
		b1.SetActive(false);
	}
	if(player.t2 >= player.max2)
	{
		b2.SetActive(true);
	}
	else
	{
		b2.SetActive(false);
	}
	if(player.t3 >= player.max3)
	{
		b3.SetActive(true);
	}
	else
	{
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
