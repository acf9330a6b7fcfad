/*
 * When any collider enters, spawns one enemy 15 units ahead and 3.1 up, sends it EnemyNum as its
 * sorting order, then removes itself after 0.5 s.
 */
using UnityEngine;

public class cs_tutorialSignal2 : MonoBehaviour {

    public GameObject enemy1;
    public int EnemyNum;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	

	}
    void OnTriggerEnter2D(Collider2D other)
    {

        Vector2 Pos = transform.position;
        Pos.x += 15;
        Pos.y += 3.1f;
      
        GameObject enemy = Instantiate(enemy1, Pos, Quaternion.identity) as GameObject;
        enemy.SendMessage("setEnemyLayerNum", EnemyNum);
        // Further enters within that half second each spawn another enemy, ordered 5 higher.
        EnemyNum += 5;
        Destroy(gameObject, 0.5f);
    }
}
