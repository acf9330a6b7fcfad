/*
 * Spawns ten enemies on a timer started in Start, with no trigger needed. The first comes at 1 s,
 * then one every 2 s, so the last arrives at 19 s. Each appears 28 units to the right of this
 * object's current x at y 3.1 and is given EnemyNum as its sorting order. From 0, the orders run
 * 0, 5, … 45. The coroutine runs on this object, so destroying it earlier stops the remaining
 * spawns.
 */
using UnityEngine;
using System.Collections;

public class cs_tutorialSignal5 : MonoBehaviour {

    public GameObject enemy1;
    public int EnemyNum;
    int tutorialStageNum;
    // Use this for initialization
    void Start()
    {
        StartCoroutine("startMkEnemy");
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator startMkEnemy()
    {
        yield return new WaitForSeconds(1.0f);
        makeEnemy();
        yield return new WaitForSeconds(2.0f);
        makeEnemy();
        yield return new WaitForSeconds(2.0f);
        makeEnemy();
        yield return new WaitForSeconds(2.0f);
        makeEnemy();
        yield return new WaitForSeconds(2.0f);
        makeEnemy();
        yield return new WaitForSeconds(2.0f);
        makeEnemy();
        yield return new WaitForSeconds(2.0f);
        makeEnemy();
        yield return new WaitForSeconds(2.0f);
        makeEnemy();
        yield return new WaitForSeconds(2.0f);
        makeEnemy();
        yield return new WaitForSeconds(2.0f);
        makeEnemy();

    }
    void makeEnemy()
    {
            Vector2 Pos = transform.position;
            Pos.x = Pos.x + 28;
            Pos.y = 3.1f;

            GameObject enemy = Instantiate(enemy1, Pos, Quaternion.identity) as GameObject;
            enemy.SendMessage("setEnemyLayerNum", EnemyNum);
            EnemyNum += 5;
    }
}
