/*
 * When a Player-tagged object collides with it, spawns three enemies ahead of it, shows the skill
 * and special buttons, and destroys itself so it triggers only once.
 */
using UnityEngine;

public class cs_TutorialSignal_mkEnemy : MonoBehaviour {
	public GameObject enemy1;
	public GameObject enterSkill;
	public GameObject specialButton;
	public int EnemyNum;
	public int tutorialStageNum;
	

	void Start () {
		specialButton.SetActive (false);
		enterSkill.SetActive (false);
		// A missing key reads 0, which takes the 1.5 spacing below.
		tutorialStageNum = PlayerPrefs.GetInt ("tutorialStageNum");
	}

	void Update () {
	
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "Player") {
			float dis;
			if(tutorialStageNum == 1)
			{
				dis =3.0f;
			}
			else{
				dis = 1.5f;
			}
			for(int i =0; i<3; i++)
			{
				Vector2 enemyP = this.transform.position;
				// Stage 1 places enemies at x+5, x+8 and x+11; any other stage places them at x+5,
				// x+6.5 and x+8.
				enemyP.x = enemyP.x+5.0f +(i*dis);
				GameObject Enemy = Instantiate(enemy1,enemyP,Quaternion.identity)as GameObject;
				Enemy.SendMessage("setEnemyLayerNum",EnemyNum);
				// Each enemy gets a base sorting order 5 above the previous one's.
				EnemyNum = EnemyNum + 5;
			}
			enterSkill.SetActive(true);
			specialButton.SetActive(true);
			Destroy(this.gameObject);
		}
	}


}
