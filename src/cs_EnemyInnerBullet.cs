using UnityEngine;

public class cs_EnemyInnerBullet : MonoBehaviour {

	//###################################
	//#
	//#     cs_Bullet 기본 변수값 표
	//#
	//#
	//#
	//#     Damage    : 총알의 공격력
	//#
	//###################################
	private float Damage;
    public GameObject range;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void setDamage(float _damage)
	{
		Damage = _damage;
        // Damage is forwarded to the range object, which must have a setDamage receiver.
        range.SendMessage("setDamage", Damage);
    }

	/// <summary>
	/// Trigger handler that checks for layer 15 but acts on nothing.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
        //해당 레이어에 부딞혔을 경우(적,팀원 공격 레이어)
		if(other.gameObject.layer == 15)
		{
        }

	}


}
