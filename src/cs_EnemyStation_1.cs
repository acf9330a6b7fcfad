/*
 * Runs a passive station with no attack. Start reads the current stage to pick HP for stages 0 to
 * 8. hited subtracts the first array element, spawns a hit effect and a damage number, and scales
 * the HP bar. When HP reaches zero, it spawns the destruction effect, tells the GM object the
 * stage is cleared and destroys itself after 0.1 s.
 */
using UnityEngine;

public class cs_EnemyStation_1 : MonoBehaviour {

	int stageNum;
	int ShowNum;
	
	float HP;
	float HPAmount;
	
	GameObject GM;
	
	public Transform Eff_meteorite;
	public Transform hitEff;
	
	public Transform HPBar;
	public tk2dTextMesh Number;

	public AudioClip S_HitEFF;
	
	public bool IsPause = false;
	/// <summary>
	/// Set at death so that hits arriving before the delayed Destroy cannot send stageClearResult
	/// again.
	/// </summary>
	bool IsDie = false;
	
	void Start () {
		GM = GameObject.Find("GM");
		stageNum = PlayerPrefs.GetInt("currentStage");
		if(stageNum == 0)
		{
			HP = 300f;
		}
		else if(stageNum == 1)
		{
			HP = 330f;
		}
		else if(stageNum == 2)
		{
			HP = 370f;
		}
		else if(stageNum == 3)
		{
			HP = 420f;
		}
		else if(stageNum == 4)
		{
			HP = 500f;
		}
		else if(stageNum == 5)
		{
			HP = 600f;
		}
		else if(stageNum == 6)
		{
			HP = 720f;
		}
		else if(stageNum == 7)
		{
			HP = 900f;
		}
		else if(stageNum == 8)
		{
			HP = 1000f;
		}
		
		HPAmount = HP;
	}
	
	// Update is called once per frame
	void Update () {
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
			// For example, 300 max HP after 90 damage gives 210 / 300 = 0.7 as the bar's x scale.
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


}
