/*
 * Runs a two-cannon station with the same scan-and-fire loop as the single-cannon station. On each
 * unpaused frame it casts a line between two markers against the shield and team layers, with the
 * shield taking priority. While a target is found, one repeating invoke fires a pair of bullets
 * every second after a 1 s delay; each bullet carries 35 damage, and the force is set from the
 * target distance. Hits arrive through hited, which updates the HP bar and a floating number and,
 * at zero HP, tells the GM object the stage is cleared. Bullet and effect prefabs are GameObjects
 * here, not Transforms.
 */
using UnityEngine;

public class cs_EnemyStation_3 : MonoBehaviour {

	bool IsTarget =false;
	/// <summary>
	/// Keeps a second InvokeRepeating from being scheduled while one is running; it is cleared
	/// together with CancelInvoke.
	/// </summary>
	bool IsFire = false;

	public string Target;
	public int stageNum;
	int ShowNum;
	
	float FireTime = 1.0f;
	float FireDelay = 1.0f;
	float FireForce = 200.0f;
	
	float HP;
	float HPAmount;
	
	GameObject GM;
	
	public tk2dSprite eyeSprite;
	public GameObject Bullet;
	public GameObject Eff_meteorite;
	public GameObject hitEff;
	public GameObject fireEff;

	public Transform MKPoint;
	public Transform FirePoint1;
	public Transform FirePoint2;

	public Transform StartRay;
	public Transform EndRay;
	
	public Transform HPBar;
	public tk2dTextMesh Number;

	public AudioClip S_HitEFF;
	public AudioClip	s_Fire;
	
	public string[] EnemyArr = new string[100];
	
	public bool IsPause = false;
	bool IsDie = false;
	
	void Start () {
		GM = GameObject.Find("GM");
		stageNum = PlayerPrefs.GetInt("currentStage");
		if(stageNum == 18)
		{
			HP = 1000f;
		}
		else if(stageNum == 19)
		{
			HP = 1100f;
		}
		else if(stageNum == 20)
		{
			HP = 1200f;
		}
		else if(stageNum == 21)
		{
			HP = 1300f;
		}
		else if(stageNum == 22)
		{
			HP = 1400f;
		}
		else if(stageNum == 23)
		{
			HP = 1400f;
		}
		else if(stageNum == 24)
		{
			HP = 1400f;
		}
		else if(stageNum == 25)
		{
			HP = 1400f;
		}
		else if(stageNum == 26)
		{
			HP = 1500f;
		}
		HP = 2000f;
		HPAmount = HP;
	}
	
	// Update is called once per frame
	void Update () {
		// Pausing freezes both the scan and the schedule state. fire checks IsPause itself, so
		// invocations that come due during a pause do nothing.
		if(IsPause ==false)
		{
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
			// Both fire points use a y of 0.5. The second point draws x from the wider range -1 to
			// -0.5, so its shots can get a weaker leftward push.
			GameObject BulletEx = Instantiate(Bullet, FirePoint1.transform.position, Quaternion.identity) as GameObject;
			// Damage is set by message before the force is applied, and both shots carry 35.
			BulletEx.SendMessage("setDamage",35f);
			BulletEx.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1f,-0.7f),0.5f) * FireForce);
			
			Instantiate(fireEff,FirePoint1.transform.position,Quaternion.identity);
			GetComponent<AudioSource>().clip = s_Fire;
			GetComponent<AudioSource>().Play();
		
		
			BulletEx = Instantiate(Bullet, FirePoint2.transform.position, Quaternion.identity) as GameObject;
			BulletEx.SendMessage("setDamage",35f);
			BulletEx.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1f,-0.5f),0.5f) * FireForce);
			
			Instantiate(fireEff,FirePoint2.transform.position,Quaternion.identity);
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
			// Distance is measured from this station's origin to the hit object's origin, not to
			// the hit point; for example, 5.2 falls in the 150 band.
			float DistanceValue1 = Vector2.Distance(transform.position,Hit1.transform.position);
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
			// Returning false makes Update cancel the fire loop; Target keeps its last value.
			IsTarget = false;
			return false;
		}
				
		
	}
	
		
	void hited(float[] DamArr)
	{
		// IsDie is set before stageClearResult is sent, so further hits during the 0.1 s destroy
		// delay are ignored.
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
			// HPAmount holds the starting HP; with 1500 starting HP and 300 damage, the bar's x
			// scale is 1200 / 1500 = 0.8.
			float scaletempX = HP/HPAmount;
			Vector3 HPVec = transform.localScale;
			HPVec.x=scaletempX;
			HPBar.transform.localScale = HPVec;
		}
		
	}
	
	void showDamageNumber()
	{
		Vector2 ntemppos = transform.position;
		// The damage number appears one unit above the station, and ShowNum holds the truncated
		// integer of the last damage.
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
