/*
 * Represents the player's base, which takes hits reduced by a defence value, shows the reduced
 * damage and scales its HP bar. At zero HP it tells the cannon to remove itself and tells the game
 * manager that the player died. Upgrade levels 1 to 3 set the defence, swap the body sprite at 2
 * and 3, and show a level-up effect for three seconds.
 */
using UnityEngine;
using System.Collections;

public class cs_TeamStation : MonoBehaviour {

	public GameObject GM;

	public GameObject Canon;

	public Transform HPBar;

	public Transform hitPoint;

	public float HPAmount;

	public float HPBarNum;

	public Transform hitEff;
	public Transform desEff;
	
	public float HP = 2000F;
	
	public GameObject EFF_levelUP;
	
	public AudioClip S_HitEFF;
	
	public AudioClip S_levelUPEFF;
	
	public tk2dTextMesh Number;
	int ShowNum;
	
	int defence;
	
	bool IsDie;
	
	public tk2dSprite body;
	
	void Start () {
		
		HPAmount = HP;
		
		// Lets the station collide with Canon-layer objects while passing through Team and
		// Resource objects.
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Station"), LayerMask.NameToLayer("Canon"), false);
		
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Station"), LayerMask.NameToLayer("Team"), true);
		
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Station"), LayerMask.NameToLayer("Resource"), true);
		
		transform.GetComponent<Rigidbody2D>().isKinematic = true;
		
		EFF_levelUP.SetActive(false);
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Other values change nothing. Levels 2 and 3 each lift the HP bar 0.5, so going through both
	/// raises it by 1.
	/// </summary>
	void setUpgrade(int num){
		
		if(num == 1){
			defence = 50;
			EFF_levelUP.SetActive(true);
			StartCoroutine("offLevelEff");
			levelUPSound();
		}else if(num == 2){
			defence = 150;
			body.SetSprite("59_station2");
			
			EFF_levelUP.SetActive(true);
			StartCoroutine("offLevelEff");
			
			levelUPSound();
			
			Vector2 barPos = HPBar.transform.position;
			barPos.y += 0.5f;
			HPBar.transform.position = barPos;
		}else if(num == 3){
			defence = 300;
			body.SetSprite("60_station3");
			
			EFF_levelUP.SetActive(true);
			StartCoroutine("offLevelEff");
			
			levelUPSound();
			
			Vector2 barPos = HPBar.transform.position;
			barPos.y += 0.5f;
			HPBar.transform.position = barPos;
		}else{}
	}
	
	void levelUPSound(){
		GetComponent<AudioSource>().clip = S_levelUPEFF;
		GetComponent<AudioSource>().Play();
	}
	
	IEnumerator offLevelEff(){
		
		yield return new WaitForSeconds(3f);
		
		EFF_levelUP.SetActive(false);
	}
	
	void hited(float[] DamArr){
		
		if(IsDie) return;
		// Damage multiplier from defence: 0 keeps full damage, 50 gives about 0.67, 150 gives 0.4
		// and 300 gives 0.25. For example, a 40 hit at defence 150 removes 16 HP.
		float num = 100f / (100f + defence);
		
		HP = HP - (DamArr[0] * num);
		if(HP <= 0){
			IsDie = true;
			
			Instantiate(desEff, transform.position, Quaternion.identity);
			
			// The cannon removes itself after 0.5 seconds, the same delay as this object's own
			// Destroy.
			Canon.SendMessage("destroy");
			GM.SendMessage("PlayerDie");
			Destroy(gameObject, 0.5f);
		}else{
			
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			
			ShowNum = (int)(DamArr[0] * num);
			
			Vector2 pos = transform.position;
			pos.y = hitPoint.position.y + 2f;
			pos.x = hitPoint.position.x - 0.5f;
			
			tk2dTextMesh text = Instantiate(Number, pos	, Quaternion.identity) as tk2dTextMesh;
			
			text.text = ShowNum.ToString();
			
			text.Commit();
			
			float num1 = HP/HPAmount;
			
			Vector3 scale = transform.localScale;
			
			scale.x = num1;
			
			HPBar.transform.localScale = scale;
		}
	}
	
	void destroy(){
	}

}
