/*
 * An enemy bullet explodes on touching a layer-10 collider. It spawns an effect and a damage zone
 * at its position, plays S_boom and is removed 0.2 s later, taking its AudioSource and sound with
 * it. A hited message destroys it at once.
 */
using UnityEngine;

public class cs_enemyBulletTypeB_sprite : MonoBehaviour {

    public GameObject Eff;
    public GameObject Eff_damageZone;
    float destroyTime = 0.0f;
    public AudioClip S_boom;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}



    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer == 10)
        {
            Instantiate(Eff, this.transform.position, Quaternion.identity);
            Instantiate(Eff_damageZone, this.transform.position, Quaternion.identity);
            GetComponent<AudioSource>().clip = S_boom;
            GetComponent<AudioSource>().Play();
            Destroy(gameObject,0.2f);

        }
    }
    void hited(float dam)
    {
        Destroy(gameObject);
    }
}
