/*
 * A single-coin pickup. When a layer 15 body collides with it, it plays a sound, shows an enlarged
 * orange "+ 1" above itself and tells GM getGold if GM was found at Start, then removes itself 0.1
 * s later.
 */
using UnityEngine;

public class cs_goldInGame : MonoBehaviour {

	private GameObject GM;
	public tk2dTextMesh Num;
	public AudioClip S_Get;
	void Start () {
		GM =GameObject.Find ("GM");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.layer == 15) {
			this.gameObject.GetComponent<AudioSource>().clip =S_Get;
			GetComponent<AudioSource> ().Play ();

			Vector2 POS = transform.position;
			POS.y += 1.5f;
			tk2dTextMesh NumS = Instantiate (Num,POS, Quaternion.identity)as tk2dTextMesh;
			NumS.scale=new Vector2(5,5);
			NumS.text = "+ 1";
			NumS.color = new Color(1,0.8f,0);
			if(GM !=null){
				GM.SendMessage("getGold");
			}
			Destroy (gameObject,0.1f);
		
		}
	}
}
