/*
 * Runs an enemy base whose stage, read from PlayerPrefs in Start, sets its HP and how often mkUnit
 * spawns a random enemy prefab at MKPoint. Each spawned unit gets a sorting base and a name, and
 * the name is stored in EnemyArr. Damage arrives as a float array in hited, which shows numbers,
 * effects and the HP bar. When HP runs out, stage 8 turns the base into a boss that Update raises
 * and that plays a repeating fire sound. In every other case the base tells GM the stage is
 * cleared. Both cases remove all recorded units. On touching layer 15 objects it sends them its
 * own damage array.
 */
using UnityEngine;
using System;

public class _cs_EnemyStation_3 : MonoBehaviour {
	/// <summary>
	/// Delay before the first fire call and the interval between later calls, both in seconds, used
	/// by fireInvoke.
	/// </summary>
	private float FireTime=5;         //미사일 발사속도 
	private float FireDelay=5;        //미사일 발사속도 
	private float FireForce=200;      //미사일 발사힘 

	public tk2dSprite headSprite;
	public Transform Enemy1;
	public Transform Enemy1_Attack;
	public Transform Enemy2;
	public Transform Enemy2_Defence;
	public Transform Enemy2_Attack;
	public Transform Eff_meteorite;
	public Transform hitEff;
	public Transform MKPoint;
	public Transform HPBar;
	public tk2dTextMesh Number;

	public AudioClip S_HitEFF;
	public AudioClip s_Fire;
 


	private bool IsTarget;		//거리
	private bool IsFire;		//발사가능
	private bool IsChageBoss;   //보스전환 
	private bool IsDie;
	public int stageNum;


	private int EnemyNum;  //스프라이트 레이어간격  EnemyNum+=5;
	/// <summary>
	/// Incremented before each store, so slot 0 is never filled and the first unit goes to slot 1.
	/// </summary>
	private int EnemyArrNum;//배열후 삭제를 위해 
	private int ShowNum;	//데미지 표시 
	private float HP;
	private float HPAmount; // HPbar;

	/// <summary>
	/// Names of every spawned unit, looked up later with GameObject.Find so they can all be removed
	/// at once.
	/// </summary>
	public string[] EnemyArr=new string[100];
	private GameObject GM;


	public float DamForceRandom = 0.1f;      //데미지 포제확률입력
	private float Damage=30;
	/// <summary>
	/// Payload sent to objects hit in OnCollisionEnter2D: [0] damage, [1] push chance, [2] this
	/// base's x at the hit, [3] set to Damage.
	/// </summary>
	private float[] DamArr=new float[4]; 
	public Animator anim;
	void Start () {
		GM=GameObject.Find("GM");
		anim=GetComponent<Animator>();
		// Stage 9 spawns every 10 s with 300 HP. Stages 18–20 spawn every 9, 8 and 7 s, and stages
		// 21–25 use 500 HP with intervals from 8 s down to 5 s. The first spawn happens
		// immediately.
		stageNum=PlayerPrefs.GetInt("currentStage");

		if(stageNum==9)
		{
			InvokeRepeating("mkUnit", 0.0f, 10.0f);		 
			HP=300;
		}else if(stageNum==18)
		{
			InvokeRepeating("mkUnit", 0.0f, 9.0f);		 
			HP=300;
		}
		else if(stageNum==19)
		{
			InvokeRepeating("mkUnit", 0.0f, 8.0f);		 
			HP=300;
		}
		else if(stageNum==20)
		{
			InvokeRepeating("mkUnit", 0.0f, 7.0f);		 
			HP=300;
		}else if(stageNum==21)
		{
			InvokeRepeating("mkUnit", 0.0f, 8.0f);		 
			HP=500;
		}
		else if(stageNum==22)
		{
			InvokeRepeating("mkUnit", 0.0f, 7.0f);		 
			HP=500;
		}
		else if(stageNum==23)
		{
			InvokeRepeating("mkUnit", 0.0f, 6.0f);		 
			HP=500;
		}
		else if(stageNum==24)
		{
			InvokeRepeating("mkUnit", 0.0f, 5.0f);		 
			HP=500;
		}
		else if(stageNum==25)
		{
			InvokeRepeating("mkUnit", 0.0f, 5.0f);		 
			HP=500;
		}
		// HPAmount keeps the starting HP as the bar's full value. Stages without a branch, stage 8
		// among them, leave HP at 0 here, so the first hit takes the death branch of hited.
		HPAmount=HP;
		DamArr[0]=Damage;	//데미지
		DamArr[1]=DamForceRandom;//포제확율
		DamArr[3]=Damage;
	}
	
	// Update is called once per frame
	void Update () {
		// Boss mode comes only from ChangeBoss. The IsFire check makes fireInvoke start the
		// repeating fire just once.
		if(IsChageBoss)
		{
			PositionBoss();
			if(!IsFire)
			{
				fireInvoke();
			}
		}
	}
	private void fireInvoke(){
		IsFire=true;
		InvokeRepeating("fire", FireTime, FireDelay);
	}
	
	/// <summary>
	/// Only plays the fire sound; no projectile is created here.
	/// </summary>
	private void fire(){

		Debug.Log("fire");

		GetComponent<AudioSource>().clip=s_Fire;
		GetComponent<AudioSource>().Play();
	}
	private void LineCast(){
		
	}
	private void ChangeBoss(){
		IsChageBoss=true;

	}

	private void PositionBoss (){
		// Rises 0.1 units per frame until y reaches 4.5. The IDEL trigger is set every frame, also
		// after arriving.
		if(gameObject.transform.position.y<4.5f)
		{
			transform.Translate(new Vector2(0,0.1f));
		}
		anim.SetTrigger("IDEL");
	}

	private void mkUnit(){

		Debug.Log("mkunit");
		EnemyNum+=5;
		EnemyArrNum++;
		// Doubling keeps the index in range: on the 100th spawn the index is 100, so the array
		// grows from 100 to 200 slots and the name goes into slot 100.
		if(EnemyArrNum>=EnemyArr.Length) Array.Resize(ref EnemyArr, EnemyArr.Length*2);
		// rand is 0–9: 0–2 gives Enemy1 (30%), 3–5 Enemy1_Attack (30%), 6–7 Enemy2 (20%), 8
		// Enemy2_Attack (10%), 9 Enemy2_Defence (10%).
		int rand = UnityEngine.Random.Range(0,10);

		// Every branch below does the same four steps with a different prefab: spawn at MKPoint,
		// pass the sorting base, rename, and record the name.
		string EnemyName="Enemy"+EnemyNum;
		if(rand<3){
			Transform clone = Instantiate(Enemy1,MKPoint.transform.position,Quaternion.identity) as Transform;
			clone.SendMessage("setEnemyLayerNum",EnemyNum);
			clone.name=EnemyName;
			EnemyArr[EnemyArrNum]=EnemyName;
		}
		else if(rand>=3 && rand<6){
			Transform clone = Instantiate(Enemy1_Attack,MKPoint.transform.position,Quaternion.identity) as Transform;
			clone.SendMessage("setEnemyLayerNum",EnemyNum);
			clone.name=EnemyName;
			EnemyArr[EnemyArrNum]=EnemyName;
		}
		else if(rand>=6 && rand<8){
			Transform clone = Instantiate(Enemy2,MKPoint.transform.position,Quaternion.identity) as Transform;
			clone.SendMessage("setEnemyLayerNum",EnemyNum);
			clone.name=EnemyName;
			EnemyArr[EnemyArrNum]=EnemyName;
		}
		else if(rand>=8 && rand<9){
			Transform clone = Instantiate(Enemy2_Attack,MKPoint.transform.position,Quaternion.identity) as Transform;
			clone.SendMessage("setEnemyLayerNum",EnemyNum);
			clone.name=EnemyName;
			EnemyArr[EnemyArrNum]=EnemyName;
		}
		else{
			Transform clone = Instantiate(Enemy2_Defence,MKPoint.transform.position,Quaternion.identity) as Transform;
			clone.SendMessage("setEnemyLayerNum",EnemyNum);
			clone.name=EnemyName;
			EnemyArr[EnemyArrNum]=EnemyName;
		}
	}


	void OnCollisionEnter2D(Collision2D other) {
		Debug.Log(other.gameObject.name);
		// Objects on layer 15 receive this base's damage array through their hited message, with
		// [2] updated to the current x so they can be pushed away from it.
		if (other.gameObject.layer==15) {
			DamArr[2]=transform.position.x;
			other.gameObject.SendMessage("hited",DamArr);
		}
	}
	private void hited(float[] DamArr){
		// Once IsDie is set before the 0.1 s delayed Destroy, hits arriving in that window do
		// nothing.
		if(IsDie) return;
		HP-=DamArr[0];
		ShowNum=(int)DamArr[0];
		if(HP<=0){
			showDamageNumber();
			Vector2 v2=transform.position;
			v2.y+=0.5f;
			Instantiate(Eff_meteorite,v2,Quaternion.identity);
			// On stage 8 the base does not die the first time. It becomes the boss with 1000 HP (a
			// full bar), and the spawned units are removed; the boss then dies as any other base.
			if(stageNum==8 && !IsChageBoss){
				GM.SendMessage("stageBossAudioClip",1);
				ChangeBoss();
				HP=1000;
				HPAmount=HP;

				// Names of units already destroyed are not found and are skipped.
				for(int i=0;i<EnemyArr.Length;i++){
					GameObject obj=GameObject.Find(EnemyArr[i]);
					if(obj!=null){
						Destroy(obj);
					}
				}
			}
			else{
				IsDie=true;
				GM.SendMessage("stageClearResult");
				Destroy(gameObject,0.1f);

				for(int i=0;i<EnemyArr.Length;i++){
					GameObject obj=GameObject.Find(EnemyArr[i]);
					if(obj!=null){
						Destroy(obj);
					}
				}
			}
		}
		else{	
			Vector2 v2=transform.position;
			v2.y+=0.5f;
			Instantiate(hitEff,v2,Quaternion.identity);

			GetComponent<AudioSource>().clip =S_HitEFF;
			GetComponent<AudioSource>().Play();
			
			showDamageNumber();
			// Bar width is current HP over full HP: 470 of 500 gives 0.94. The y and z scale come
			// from this base's own transform, not the bar's.
			float hpPoint=HP/HPAmount;
			Vector3 v3= transform.localScale;
			v3.x=hpPoint;
			HPBar.transform.localScale = v3;

		}
	}

	/// <summary>
	/// Shows ShowNum one unit above the base; Commit applies the new text to the tk2d mesh.
	/// </summary>
	private void showDamageNumber(){
		Vector2 v2=transform.position;
		v2.y=transform.position.y+1;
		tk2dTextMesh clone=Instantiate(Number,v2,Quaternion.identity) as tk2dTextMesh;
		clone.text=ShowNum.ToString();
		clone.Commit();
	}

	private void setHeadSortingLayer(){
		// Flips the head between sorting orders 1 and -1; any value other than 1 becomes 1.
		if(headSprite.SortingOrder==1){
			headSprite.SortingOrder=-1;
		}else{
			headSprite.SortingOrder=1;
		}
	}

	
}
