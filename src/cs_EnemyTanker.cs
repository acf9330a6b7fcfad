/*
 * Drives a ranged enemy that walks left until a line cast from StartRay to EndRay touches a Team
 * or TeamShield object, then stands and fires volleys. Update picks between a walk step and
 * starting the fire loop. The repeating fire call checks the line again and either triggers the
 * FIRE animation or cancels itself so Update resumes walking. LineCast records the target object
 * and sets the launch direction by distance, which fireEFF uses for its bullets and sendDMG for a
 * direct hit. Incoming hits reach hited, which updates HP, the HP bar and the damage number, and
 * removes the enemy at zero.
 */
using UnityEngine;

public class cs_EnemyTanker : MonoBehaviour {
	
		public Transform StartRay;			// 射出點
		public Transform EndRay;			// 射出後的落點		
		public Transform firePoint;
		public Transform HPBar;
		public GameObject bullet;			// 子彈 prefab
		float fireForce1 = 180;			//發射力道
		float fireForce2 = 170;			//發射力道
		float MoveForce = 0.01f;		//移動距離
		float fireDelay = 2;			//開火前延遲時間
		float fireTime = 2;			//每次開火間隔時間
		float HP = 500.0f;
		public float HPAmount = 0;
		public float HPBarNum;
		float Damage = 10.0f;
		
		bool IsTarget;				//是否有目標
		bool IsFire;				//是否正在開火
		bool IsMove;
		bool IsDie;
		public string Target;
		GameObject TargetOBJ;
		public Vector2 fireVector = new Vector2(-1,0.5f);
		Animator anim;
		
		public AudioClip S_fireEFF;
		public AudioClip S_HitEFF;

		public GameObject fireEff;
		public GameObject hitEff;
		public GameObject desEff;
		
		public tk2dTextMesh Number;
		int ShowNum =0;
		
		public tk2dSprite _horn;			//角
		public tk2dSprite _line;			//線
		public tk2dSprite _fire;			//噴射口
		public tk2dSprite _tail;			//尾巴
		public tk2dSprite _body2;			//身體 上層
		public tk2dSprite _body1;			//身體 下層
		public tk2dSprite _head;			//頭
		
		public bool IsPause;
		
		void Start () {
			anim = GetComponent<Animator>();
			HPAmount = HP;
			// Moves EndRay's x by up to 0.3 either way, so each copy's detection reach differs
			// slightly.
			EndRay.position = new Vector2 ( EndRay.position.x + Random.Range(-0.3f, 0.3f),EndRay.position.y) ;
		}

		void Update () {
			if(!IsPause){
				// IsFire stops Update from restarting the fire loop while it runs; only fire
				// clears it, once the line finds nothing.
				if(!LineCast() && !IsFire){
					move();
				}else if(LineCast() && !IsFire){
					firePros();
				}
			}
		}
		
		/// <summary>
		/// Parts share or step up the sort order, e.g. num 10 gives horn, line and fire 10, tail
		/// 11, body2 12, body1 13, head 14.
		/// </summary>
		void setEnemyLayerNum(int num){
			_horn.SortingOrder = num;
			_line.SortingOrder = num;
			_fire.SortingOrder = num;
			num++;
			_tail.SortingOrder = num;
			num++;
			_body2.SortingOrder = num;
			num++;
			_body1.SortingOrder = num;
			num++;
			_head.SortingOrder =num;
		}
		
		void move(){
			// A fixed 0.01 step per frame, so walking speed follows the frame rate.
			transform.Translate(new Vector2(-0.01f,0));
			anim.SetTrigger("MOVE");
			IsMove = true;
		}
		
		void firePros(){
			IsFire = true;
			anim.SetTrigger("IDEL");
			// First call one second later, then every four seconds until fire cancels it.
			InvokeRepeating("fire",1,4);
		}
				//開火test
		void fire(){
			if(!IsPause){
				if(LineCast()){
					anim.SetTrigger("FIRE");
				}else{
					// CancelInvoke with no name stops every pending Invoke on this component,
					// which here is the fire loop.
					CancelInvoke();
					anim.SetTrigger("IDEL");
					IsFire = false;
				} 
			}
		}
		
		void fireEFF(){
			// Integer Random.Range gives 0 to 9, so rolls 6 to 9 (four in ten) pick fireForce1.
			float tmpNum = Random.Range(0,10);
			float tmpforce = 0;
			if(tmpNum >5){
				tmpforce = fireForce1;
			}else{
				tmpforce = fireForce2;
			}
			Vector2 firePos = firePoint.transform.position;
			
			// Three bullets leave the same point at tmpforce, tmpforce-10 and tmpforce-30 along
			// fireVector, e.g. 180, 170 and 150, so they land spread out; each is told to deal 50.
			GameObject tmpTile = Instantiate(bullet,firePos,Quaternion.identity) as GameObject;
			tmpTile.GetComponent<Rigidbody2D>().AddForce(fireVector * tmpforce);	// 發射力道 * fireTile
			tmpTile.SendMessage("setDamage",50f);
			
			Instantiate(fireEff,firePos,Quaternion.identity);
			
			GameObject tmpTile2 = Instantiate(bullet,firePos,Quaternion.identity) as GameObject;
			tmpTile2.SendMessage("setDamage",50f);
			tmpTile2.GetComponent<Rigidbody2D>().AddForce(fireVector * (tmpforce-10));	// 發射力道 * fireTile
			
			Instantiate(fireEff,firePos,Quaternion.identity);
			
			GameObject tmpTile3 = Instantiate(bullet,firePos,Quaternion.identity) as GameObject;
			tmpTile3.GetComponent<Rigidbody2D>().AddForce(fireVector * (tmpforce-30));	// 發射力道 * fireTile2
			tmpTile3.SendMessage("setDamage",50f);
			
			Instantiate(fireEff,firePos,Quaternion.identity);
			
			GetComponent<AudioSource>().clip = S_fireEFF;
			GetComponent<AudioSource>().Play();
		}
		
		void sendDMG(){
			// Hits the object LineCast last found, not one found again by its name (which several
			// may share); once it is gone the blow is skipped.
			if(TargetOBJ != null) TargetOBJ.SendMessage("hited",new float[]{Damage,0,transform.position.x,0});
			anim.SetTrigger("IDEL");
		}

		bool LineCast(){
			RaycastHit2D hitTeam = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("Team"));
			RaycastHit2D hitTeam2 = Physics2D.Linecast(StartRay.position, EndRay.position, 1 << LayerMask.NameToLayer("TeamShield"));
			if(hitTeam || hitTeam2)
			{
				IsTarget = true;
				float tmpNum=0;
				// When both lines hit, the Team hit takes priority over the TeamShield hit.
				if(hitTeam){
					Target = hitTeam.transform.name;
					TargetOBJ = hitTeam.transform.gameObject;
					tmpNum = Vector2.Distance(transform.position,hitTeam.transform.position);
				}else{
					Target = hitTeam2.transform.name;
					TargetOBJ = hitTeam2.transform.gameObject;
					tmpNum = Vector2.Distance(transform.position,hitTeam2.transform.position);
				}
				// Farther targets get a flatter launch: over 6.5 gives (-1,1), 4.5 to 6.5 gives
				// (-0.5,1.4), under 4.5 gives (-0.2,1.5). A distance of exactly 6.5 or 4.5 keeps
				// the previous vector.
				if(tmpNum > 6.5){
					fireVector = new Vector2(-1,1);
				}else if(tmpNum <6.5 && tmpNum > 4.5){
					fireVector = new Vector2(-0.5f,1.4f);
				}else if(tmpNum <4.5){
					fireVector = new Vector2(-0.2f,1.5f);
				}
				return true ;
			}else
			{
				IsTarget = false;
				return false;
			}
		}
		
		/// <summary>
		/// Only DamArr[0], the damage, is read here. IsDie stops hits that land in the 0.1 s before
		/// removal from spawning more effects.
		/// </summary>
		void hited(float[] DamArr){
			if(IsDie) return;
			HP -= DamArr[0];
			ShowNum = (int)DamArr[0];
			if(HP <=0){
				IsDie = true;
				showDamageNumber();
				Vector2 tmpPos = transform.position;
				tmpPos.y +=0.5f;
				GameObject tmpMet = Instantiate(desEff,tmpPos,Quaternion.identity)as GameObject;
				tmpMet.SendMessage("setMaxNum",5);
				Destroy(gameObject,0.1f);
			}else{
				Vector2 tmpPos2 = transform.position;
				tmpPos2.y +=0.5f;
				Instantiate(hitEff,tmpPos2,Quaternion.identity);
				GetComponent<AudioSource>().clip = S_HitEFF;
				GetComponent<AudioSource>().Play();
				showDamageNumber();
				float tmp = HP/HPAmount;
				Vector3 TMPS = HPBar.transform.localScale;
				// HP bar width is remaining HP over max HP, e.g. 300 of 500 gives 0.6, keeping the
				// bar's own Y and Z scale.
				TMPS.x = tmp;
				HPBar.transform.localScale = TMPS;
			}

		}
		
		void showDamageNumber(){
			Vector2 tmppos=transform.position;
			tmppos.y = transform.position.y+1;
			
			// Shows the last hit's damage one unit above the enemy; Commit applies the new text to
			// the tk2d mesh.
			tk2dTextMesh obj = (tk2dTextMesh)Instantiate(Number,tmppos,Quaternion.identity);
			obj.text = ShowNum.ToString();
			obj.Commit();
		}
		
		/// <summary>
		/// While IsPause is set, Update does nothing and queued fire calls do nothing, though the
		/// loop keeps running.
		/// </summary>
		void setIsPauseTrue(){
			IsPause = true;
		}
		
		void setIsPauseFalse(){
			IsPause = false;
		}
}
