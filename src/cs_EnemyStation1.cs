/*
 * Spawns copies of Enemy1 here, named Enemy1 to Enemy6, five seconds in and every ten seconds
 * after, stopping after six.
 */
using UnityEngine;

public class cs_EnemyStation1 : MonoBehaviour {

	int EnemyNum;
	public Transform Enemy1;

	void Start () {
		InvokeRepeating("mkAirUnit",5f,10f);
	}

	void Update () {
		if(EnemyNum > 5){
			CancelInvoke();
		}
	}

	void mkAirUnit(){
		EnemyNum ++;
		string tmpStr = "Enemy"+EnemyNum;
		Transform tmp = Instantiate(Enemy1 , transform.position,Quaternion.identity)as Transform;
		tmp.name = tmpStr;
	}
}
