/*
 * Runs a single-cannon station for stages 9 to 17 that casts a line between two markers on each
 * unpaused frame and aims at what it finds. A shield-layer hit takes priority over a team-layer
 * hit; the hit object's name goes into Target and its distance sets FireForce. While something is
 * found, one repeating invoke fires a bullet every 3 s after a 1 s delay, and losing sight cancels
 * it. Damage, HP bar, death and pause handling work as in the other stations.
 */
using UnityEngine;

public class cs_EnemyStation_2 : MonoBehaviour {

	bool IsTarget =false;
	bool IsFire = false;

	public string Target;
	public int stageNum;
	int ShowNum;

	float FireTime = 1.0f;
	float FireDelay = 3.0f;
	/// <summary>
	/// Starting force only; LineCast replaces it from the target distance, so each shot uses the
	/// band from the most recent scan.
	/// </summary>
	float FireForce = 200.0f;
	
	public float HP;
	public float HPAmount;
	
	public GameObject GM;
	
	public Transform Bullet;
	public Transform Eff_meteorite;
	public Transform hitEff;
	public Transform fireEff;

	public Transform FirePoint;

	public Transform StartRay;
	public Transform EndRay;

	public Transform HPBar;
	public tk2dTextMesh Number;

	public AudioClip S_HitEFF;
	public AudioClip	s_Fire;
	
	public bool IsPause = false;
	bool IsDie = false;
	
	void Start () {
		GM = GameObject.Find("GM");
		stageNum = PlayerPrefs.GetInt("currentStage");
		// Stages outside 9 to 17 keep whatever HP the public field already holds, such as an
		// Inspector value.
		if(stageNum == 9)
		{
			HP = 1000f;
		}
		else if(stageNum == 10)
		{
			HP = 1100f;
		}
		else if(stageNum == 11)
		{
			HP = 1200f;
		}
		else if(stageNum == 12)
		{
			HP = 1300f;
		}
		else if(stageNum == 13)
		{
			HP = 1400f;
		}
		else if(stageNum == 14)
		{
			HP = 1400f;
		}
		else if(stageNum == 15)
		{
			HP = 1400f;
		}
		else if(stageNum == 16)
		{
			HP = 1400f;
		}
		else if(stageNum == 17)
		{
			HP = 1500f;
		}
		
		HPAmount = HP;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(IsPause ==false)
		{
			// LineCast runs on every unpaused frame and also refreshes Target and FireForce as
			// side effects.
			if(LineCast())
			{
				if(IsFire ==false)
				{
					fireInvoke();
				}
			}
			else
			{
				CancelInvoke("fire");
				IsFire =false;
			}
		}
	}
	
	void fireInvoke()
	{
		IsFire = true;
		InvokeRepeating("fire",FireTime,FireDelay);
	}
	
    void fire()
	{
		if(IsPause ==false)
		{
			Transform BulletEx = Instantiate(Bullet, FirePoint.transform.position, Quaternion.identity) as Transform;
			BulletEx.SendMessage("setDamage",30f);
			// x is drawn between -1 and -0.7, with y fixed at 0.5; at FireForce 150 and x = -0.8,
			// the force is (-120, 75).
			BulletEx.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1f,-0.7f),0.5f) * FireForce);
			
			Instantiate(fireEff,FirePoint.transform.position,Quaternion.identity);
			GetComponent<AudioSource>().clip = s_Fire;
			GetComponent<AudioSource>().Play();
		}
		
	}
	
	bool LineCast ()
	{
		RaycastHit2D Hit1 = Physics2D.Linecast (StartRay.position,EndRay.position, 1<< LayerMask.NameToLayer("TeamShield"));
		RaycastHit2D Hit2 = Physics2D.Linecast (StartRay.position,EndRay.position, 1<< LayerMask.NameToLayer("Team"));
		
		if(Hit1) // 일단 방어막이 잡히면 target을 방어막으로 해놓는다.
		{
			IsTarget = true;
			Target = Hit1.transform.name;
			float DistanceValue1 = Vector2.Distance(transform.position,Hit1.transform.position);
			// Bands: over 6.5 gives 200, between 4.5 and 6.5 gives 150, and under 4.5 gives 100. A
			// distance of exactly 6.5 or 4.5 matches no band and keeps the previous force.
			if(DistanceValue1 >6.5)
			{
				FireForce = 200f;
			}
			else if(DistanceValue1 < 6.5 && DistanceValue1 >4.5)
			{
				FireForce = 150f;
			}
			else if(DistanceValue1 < 4.5)
			{
				FireForce = 100f;
			}
			
			return true;
		}
		else if(Hit2)
		{
			IsTarget = true;
			Target = Hit2.transform.name;
			float DistanceValue2 = Vector2.Distance(transform.position,Hit2.transform.position);
			if(DistanceValue2 >6.5)
			{
				FireForce = 200f;
			}
			else if(DistanceValue2 < 6.5 && DistanceValue2 >4.5)
			{
				FireForce = 150f;
			}
			else if(DistanceValue2 < 4.5)
			{
				FireForce = 100f;
			}
			
			return true;
		}
		else
		{
			// Target keeps the last name seen; only IsTarget is cleared.
			IsTarget = false;
			return false;
		}	
	}
	
	void hited(float[] DamArr)
	{
		if(IsDie) return;
		HP -= DamArr[0];
		ShowNum = (int)DamArr[0];
		
		if(HP<=0f)
		{
			IsDie = true;
			showDamageNumber();
			
			Vector2 temppos = transform.position;
			temppos.y += 0.5f;
			Instantiate(Eff_meteorite, temppos, Quaternion.identity);
			GM.SendMessage("stageClearResult");
			Destroy(gameObject,0.1f);	
		}
		else
		{
			Vector2 temppos = transform.position;
			temppos.y += 0.5f;
			Instantiate(hitEff, temppos, Quaternion.identity);
			
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			
			showDamageNumber();
			// The remaining fraction of HP sets the bar's x scale; for example, 1000 max HP after
			// 250 damage gives 0.75.
			float scaletempX = HP/HPAmount;
			Vector3 HPVec = transform.localScale;
			HPVec.x=scaletempX;
			HPBar.transform.localScale = HPVec;
		}
		
	}
	
	void showDamageNumber()
	{
		Vector2 ntemppos = transform.position;
		ntemppos.y=transform.position.y+1;
		
		tk2dTextMesh TempText =  Instantiate(Number, ntemppos, Quaternion.identity) as tk2dTextMesh;
		TempText.text = ShowNum.ToString();
		TempText.Commit();
	}
	
	void setIsPauseTrue()
	{
		IsPause = true;
	}
	void setIsPauseFalse()
	{
		IsPause = false;
	}

}
