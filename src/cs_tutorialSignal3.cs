/*
 * When any collider enters, spawns three enemies at x offsets 15, 18 and 21 and y 3.1. Their
 * sorting orders are EnemyNum, +5 and +10, and then the trigger destroys itself.
 */
using UnityEngine;
using System.Collections;

public class cs_tutorialSignal3 : MonoBehaviour {

    public GameObject enemy1;
    public int EnemyNum;
    int tutorialStageNum;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        for (int i = 0; i < 3; i++)
        {

            Vector2 Pos = transform.position;
            Pos.x = Pos.x + 15 +( i*3);
            Pos.y = 3.1f;

            GameObject enemy = Instantiate(enemy1, Pos, Quaternion.identity) as GameObject;
            enemy.SendMessage("setEnemyLayerNum", EnemyNum);
            EnemyNum += 5;
        }

        Destroy(gameObject);
    }
    IEnumerator destroyInfoSkill()
    {
        yield return new WaitForSeconds(3.0f);
    }

}
