/*
 * A damage area lasts destroyTime seconds and sends the hited array to layer-15 colliders entering
 * its trigger. The array carries 5 damage, the DamForceRandom chance and its own x. The collider
 * starts disabled. setCollActivity enables it at 0.5 s, then switches it off and on again at 1.0,
 * 1.5 and 2.0 s, and it stays enabled until removal.
 */
using UnityEngine;
using System.Collections;

public class cs_enemyDamageZone : MonoBehaviour {
    float Damage = 5f;
    public float DamForceRandom;
    float destroyTime = 3.0f;
    float[] DamArr = new float[4];
    BoxCollider2D coll;
	// Use this for initialization
	void Start () {
        DamArr[0] = Damage;
        DamArr[1] = DamForceRandom;
        DamArr[3] = Damage;
        Destroy(gameObject, destroyTime);
        coll = this.transform.GetComponent<BoxCollider2D>();
        coll.enabled = false;
        StartCoroutine("setCollActivity");
	}
	
	// Update is called once per frame
	void Update () {
	}
    IEnumerator setCollActivity()
    {
        yield return new WaitForSeconds(0.5f);
            coll.enabled = true;
        yield return new WaitForSeconds(0.5f);
            coll.enabled = false;
            coll.enabled = true;
        yield return new WaitForSeconds(0.5f);
            coll.enabled = false;
            coll.enabled = true;
        yield return new WaitForSeconds(0.5f);
            coll.enabled = false;
            coll.enabled = true;

    }
    /// <summary>
    /// Both setters must arrive before Start, e.g. by SendMessage right after Instantiate. Start
    /// copies Damage into DamArr and fixes the Destroy timer, so later calls have no effect on
    /// those.
    /// </summary>
    void setDamage(float dam)
    {
        Damage = dam;
    }
    void setDestroyTime(float time)
    {
        destroyTime = time;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 15)
        {
            DamArr[2] = this.transform.position.x;
            other.gameObject.SendMessage("hited", DamArr);
        }
    }
    void hited(float dam)
    {
        Destroy(gameObject);
    }
}
