/*
 * Runs a stationary tower that lobs bullets while a line cast from startRay to endRay finds a Team
 * object. Update starts the repeating fire call when a target appears and cancels it when the line
 * is clear. LineCast sets fireForce from the target's distance each frame, so every shot uses the
 * latest range. hited lowers HP and shows effects; at zero it stops firing and removes the tower
 * after its destroy effect and sound. levelUp raises stats and turns on the lev2 and lev3 visuals.
 */
using UnityEngine;

public class cs_EnemyTower : MonoBehaviour {
	
		public Transform Target;			//子彈射往的 gameobj
		public Transform bullet;			// 子彈 prefab
		public Transform EFF_fire;
		public Transform EFF_Destroy;
		public Transform hitEff;
		public Transform firePoint;			// 發射點
		
		public Transform startRay;			// 射出點
		public Transform endRay;			// 射出後的落點
		public Transform airTargetZone;		//偵測空中目標的範圍
		public Transform HPBar;
		
		public GameObject lev2;
		public GameObject lev3;
		
		public tk2dTextMesh Number;
		
		public AudioClip S_fire;
		public AudioClip S_HitEFF;
		public AudioClip S_Destroy;
		
		int towerLevel = 1;
		
		float bulletDamage = 30f;		//tower 砲子彈之傷害值
		public string TargetName;
		float fireForce = 180;			//子彈發射力道
		bool IsFire;			// 正在攻擊狀態
		bool IsTarget;
		bool IsDie;
		public int ShowNum=0;
		
		public float HP;
		public float HPAmount = 0;
	
	void Start () {
		HPAmount = 1000;
		HP = HPAmount;
		// The upgrade visuals start hidden; levelUp turns them on.
		lev2.SetActive(false);
		lev3.SetActive(false);
	}
	
	void Update () {
		if(LineCast()){
			if(!IsFire){
				firePros();
			}
		}else{
			if(IsFire){
				cancelFire();
			}
		}
	}
	
	void levelUp(){
		if(towerLevel == 1){
			HPAmount = 2000;
			// Max HP doubles and current HP gains 1000, e.g. 400 of 1000 becomes 1400 of 2000, a
			// ratio of 0.7.
			HP += 1000;
			float tmp = HP/HPAmount;
			Vector3 TMPS = transform.localScale;
			TMPS.x = tmp;
			HPBar.transform.localScale = TMPS;
			bulletDamage =45f;
			lev2.SetActive(true);
			towerLevel ++;
		}else if(towerLevel == 2){
			// A second call only shows lev3; stats and towerLevel do not change.
			lev3.SetActive(true);
		}else{
			
		}
	}

	
	bool LineCast(){
		RaycastHit2D hit = Physics2D.Linecast(startRay.position, endRay.position, 1 << LayerMask.NameToLayer("Team"));
		if(hit)
		{
			IsTarget = true;
			TargetName = hit.transform.name;
			Target = GameObject.Find(TargetName).transform;
			float tmpDistance =  Vector2.Distance(transform.position,Target.transform.position); 
			// Nearer targets get less force: 5 to 6 gives 160, 4 to 5 gives 120, under 4 gives
			// 100. Distances of 6 or more, or exactly 5 or 4, keep the previous force.
			if(tmpDistance < 6 && tmpDistance > 5){
				fireForce = 160;
			}else if(tmpDistance < 5 && tmpDistance > 4){
				fireForce = 120;
			}else if(tmpDistance < 4){
				fireForce = 100;
			}
			return true;
		}else
		{
			IsTarget = false;
			return false;
		}
	}
		// 準備開火
	void firePros(){
		IsFire = true;
		// First shot two seconds after a target appears, then one every two seconds.
		InvokeRepeating("fire",2,2);
	}

		// 開火
	void fire(){
		
		Transform tmp = Instantiate(bullet, firePoint.transform.position, Quaternion.identity) as Transform;
		// Gravity scale 0.7 and a fixed (-1,1) direction give an arc whose reach depends only on
		// fireForce.
		tmp.GetComponent<Rigidbody2D>().gravityScale = 0.7f;
		tmp.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1,1) * fireForce);	// 發射力道 * 100
		tmp.SendMessage("setDamage",bulletDamage);

		Instantiate(EFF_fire, firePoint.transform.position, Quaternion.identity);
		
		GetComponent<AudioSource>().clip = S_fire;
		GetComponent<AudioSource>().Play();
	}
		
		// 取消攻擊
	void cancelFire(){
		Target = null;
		TargetName = null;
		CancelInvoke();
		IsFire = false;
	}
	void hited(float[] DamArr){
		if(IsDie) return;
		HP -= DamArr[0];
		ShowNum = (int)DamArr[0];
		if(HP <=0){
			IsDie = true;
			// Stops the fire loop so the dying tower does not shoot during its 0.3 s removal
			// delay.
			CancelInvoke();
			showDamageNumber();
			destroy();
		}else{
			Vector2 tmpPos2 = transform.position;
			tmpPos2.y +=0.5f;
			Instantiate(hitEff,tmpPos2,Quaternion.identity);
			GetComponent<AudioSource>().clip = S_HitEFF;
			GetComponent<AudioSource>().Play();
			showDamageNumber();
			float tmp = HP/HPAmount;
			Vector3 TMPS = transform.localScale;
			TMPS.x = tmp;
			HPBar.transform.localScale = TMPS;
		}

	}
	
	void showDamageNumber(){
		Vector2 tmppos=transform.position;
		tmppos.y = transform.position.y+1;
		
		tk2dTextMesh obj = (tk2dTextMesh)Instantiate(Number,tmppos,Quaternion.identity);
		
		obj.text = ShowNum.ToString();
		
		obj.Commit();
	}
	
	void destroy(){
		Instantiate(EFF_Destroy,transform.position,Quaternion.identity);
		GetComponent<AudioSource>().clip = S_Destroy;
		GetComponent<AudioSource>().Play();
		// The 0.3 s delay lets the destroy sound start before the object and its AudioSource are
		// removed.
		Destroy(gameObject,0.3f);
	}
}
