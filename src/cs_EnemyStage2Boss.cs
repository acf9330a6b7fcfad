/*
 * Runs a stationary boss. Start reads the current stage from PlayerPrefs to set its hit points. On
 * each unpaused frame it casts a line between two markers against the shield and team layers.
 * While either layer is hit, a single InvokeRepeating loop fires three-bullet volleys; losing the
 * target cancels the loop, so the next sighting starts over with the initial delay. Damage arrives
 * through hited, which shrinks the HP bar, spawns a floating number and, on death, notifies the GM
 * object once.
 */
using UnityEngine;

public class cs_EnemyStage2Boss : MonoBehaviour {

	bool IsTarget1 =false;
	bool IsTarget2 =false;
	/// <summary>
	/// True while the repeating fire invoke is scheduled; it keeps Update from stacking a second
	/// InvokeRepeating on every frame that sees a target.
	/// </summary>
	bool IsFire = false;
	
	public int stageNum;
	int ShowNum;
	
	/// <summary>
	/// FireTime is the wait before the first volley after a target appears, and FireDelay is the
	/// wait between later volleys.
	/// </summary>
	float FireTime = 2.0f;
	float FireDelay = 2.0f;
	float FireForce = 100.0f;
	
	float HP;
	/// <summary>
	/// Full HP kept for the bar ratio; Start replaces this default with the stage HP.
	/// </summary>
	float HPAmount = 1000f;
	
	GameObject GM;
	
	public tk2dSprite head1Sprite;
	public tk2dSprite head2Sprite;
	public tk2dSprite head3Sprite;
	public tk2dSprite head3CanonSprite;
	
	public tk2dSprite eye1Sprite;
	public tk2dSprite eye2Sprite;
	public tk2dSprite eye3Sprite;
	
	public Transform Bullet;
	public Transform Eff_Destroy;
	public Transform hitEff;
	public Transform fireEff;
	
	public Transform Fire1Point;
	public Transform Fire2Point;
	public Transform Fire3Point;
	
	public Transform StartRay;
	public Transform EndRay;
	
	public Transform MKPoint;
	public Transform HPBar;
	public tk2dTextMesh Number;
	
	public AudioClip S_HitEFF;
	public AudioClip	s_Fire;
	
	public bool IsPause = false;
	bool IsDie = false;
	
	void Start () {
		GM = GameObject.Find("GM");
		stageNum = PlayerPrefs.GetInt("currentStage");
		// Stages 45 to 53 have their own HP; any other stage leaves HP at 0, so the first positive
		// hit kills the boss.
		if(stageNum == 45)
		{
			HP = 2000f;
		}
		else if(stageNum == 46)
		{
			HP = 2100f;
		}
		else if(stageNum == 47)
		{
			HP = 2200f;
		}
		else if(stageNum == 48)
		{
			HP = 2300f;
		}
		else if(stageNum == 49)
		{
			HP = 2400f;
		}
		else if(stageNum == 50)
		{
			HP = 2400f;
		}
		else if(stageNum == 51)
		{
			HP = 2400f;
		}
		else if(stageNum == 52)
		{
			HP = 2400f;
		}
		else if(stageNum == 53)
		{
			HP = 2500f;
		}
		
		HPAmount = HP;
	}
	
	// Update is called once per frame
	void Update () {
		
		// While paused, nothing is scanned and a running fire loop is neither started nor
		// cancelled; fire checks IsPause itself, so volleys that come due are skipped rather than
		// queued.
		if(IsPause ==false)
		{
			LineCast();
			
			if(IsTarget1==true || IsTarget2==true)
			{
				if(IsFire==false)
				{
					fireInvoke();
				}
			}
			else
			{
				// Cancelling and clearing IsFire together means the next sighting waits the full
				// FireTime again.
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
			Transform BulletEx = Instantiate(Bullet, Fire1Point.transform.position, Quaternion.identity) as Transform;
			// Each fire point gets a random leftward x and a fixed upward y of 2, scaled by
			// FireForce; x = -0.6 gives a force of (-60, 200). The three points use widening x
			// ranges, so the shots spread.
			BulletEx.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-0.4f,-0.8f),2f) * FireForce);
			// Damage 12 is passed to the bullet by message name, so the bullet prefab needs a
			// setDamage receiver.
			BulletEx.SendMessage("setDamage",12f);
			
			Instantiate(fireEff,Fire1Point.transform.position,Quaternion.identity);
			GetComponent<AudioSource>().clip = s_Fire;
			GetComponent<AudioSource>().Play();
			
			BulletEx = Instantiate(Bullet, Fire2Point.transform.position, Quaternion.identity) as Transform;
			BulletEx.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-0.8f,-1.2f),2f) * FireForce);
			BulletEx.SendMessage("setDamage",12f);
			
			Instantiate(fireEff,Fire2Point.transform.position,Quaternion.identity);
			GetComponent<AudioSource>().clip = s_Fire;
			GetComponent<AudioSource>().Play();
			
			BulletEx = Instantiate(Bullet, Fire3Point.transform.position, Quaternion.identity) as Transform;
			BulletEx.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1.2f,-1.4f),2f) * FireForce);
			BulletEx.SendMessage("setDamage",12f);
			
			Instantiate(fireEff,Fire3Point.transform.position,Quaternion.identity);
			GetComponent<AudioSource>().clip = s_Fire;
			GetComponent<AudioSource>().Play();
		}
	}
	
	void LineCast ()
	{
		
		// Both casts use the same segment and differ only in layer mask; Update treats a hit on
		// either one as a target.
		IsTarget1 = Physics2D.Linecast (StartRay.position,EndRay.position, 1<< LayerMask.NameToLayer("TeamShield"));
		IsTarget2 = Physics2D.Linecast (StartRay.position,EndRay.position, 1<< LayerMask.NameToLayer("Team"));
		
	}
	
	void hited(float[] DamArr)
	{
		// Stops further hits during the 0.1 s destroy delay, so stageClearResult is sent only
		// once.
		if(IsDie) return;
		// Only the first element of the array is used as damage.
		HP -= DamArr[0];
		ShowNum = (int)DamArr[0];
		
		if(HP<=0f)
		{
			IsDie = true;
			showDamageNumber();
			
			Vector2 temppos = transform.position;
			temppos.y += 0.5f;
			Instantiate(Eff_Destroy, temppos, Quaternion.identity);
			GM.SendMessage("stageClearResult");
			Destroy(gameObject, 0.1f);	
		}
		else
		{
			Vector2 temppos = transform.position;
			temppos.y += 0.5f;
			Instantiate(hitEff, temppos, Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			showDamageNumber();
			// Bar width is the remaining fraction: with 2000 max HP and 500 damage, the x scale
			// becomes 1500 / 2000 = 0.75. The y and z values come from this object's own scale,
			// not the bar's.
			float scaletempX = HP/HPAmount;
			Vector3 HPVec = transform.localScale;
			HPVec.x=scaletempX;
			HPBar.transform.localScale = HPVec;
		}
		
	}
	
	
	
	void showDamageNumber()
	{
		Vector2 ntemppos = transform.position;
		// The number spawns one unit above the boss.
		ntemppos.y=transform.position.y+1;
		
		tk2dTextMesh TempText =  Instantiate(Number, ntemppos, Quaternion.identity) as tk2dTextMesh;
		TempText.text = ShowNum.ToString();
		// Commit applies the new text to the tk2d mesh.
		TempText.Commit();
	}
	
	void setHead1SortingLayer()
	{
		// Uses head1's current order as the state. It toggles the head group between in front (2,
		// with the cannon at 3 so it draws over the heads) and behind (-1).
		if(head1Sprite.SortingOrder == 2)
		{
			head1Sprite.SortingOrder = -1;
			head2Sprite.SortingOrder = -1;
			head3Sprite.SortingOrder = -1;
			head3CanonSprite.SortingOrder = -1;
		}
		else
		{
			head1Sprite.SortingOrder = 2;
			head2Sprite.SortingOrder = 2;
			head3Sprite.SortingOrder = 2;
			head3CanonSprite.SortingOrder = 3;
		}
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
