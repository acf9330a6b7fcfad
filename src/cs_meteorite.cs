/*
 * A meteorite that removes itself after 10 seconds. A layer 15 body touching it earns a random 1
 * to 9 coins, which are sent to GM as getCoinMeteo and shown as a green "+N". Touching layer 20
 * destroys it with no reward.
 */
using UnityEngine;

public class cs_meteorite : MonoBehaviour {

	public float Damage;
	public float destroyTime;
	private GameObject GM;
	public tk2dTextMesh Num;
	public AudioClip S_Get;

	void Start () {
		GM =GameObject.Find ("GM");
		Destroy (gameObject, 10);//meteo
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.layer == 15) {
			this.gameObject.GetComponent<AudioSource>().clip =S_Get;
			GetComponent<AudioSource> ().Play ();
			
			// The integer Random.Range excludes its max, so the reward is 1 to 9.
			int Number = Random.Range(1,10);
			Vector2 POS = transform.position;
			POS.y += 0.5f;
			tk2dTextMesh NumS = Instantiate (Num,POS, Quaternion.identity)as tk2dTextMesh;
			NumS.text = "+"+Number.ToString();
			NumS.color = new Color(0.49f,1,0);
			if(GM !=null){
				GM.SendMessage("getCoinMeteo",Number);
			}
			Destroy (gameObject,0.1f);
			
		}else if (other.gameObject.layer==20){
			Destroy(gameObject);
		}

	}
	/// <summary>
	/// Only logs, so damage arrays sent here never remove this meteorite.
	/// </summary>
	void hited(float[] DamArr){
		Debug.Log ("hit  meteorite");

	}

}
