/*
 * Burst effect that plays its sound, waits 0.2 seconds in a coroutine, then throws a random number
 * of meteorite pieces upward with physics, and removes itself after one second.
 */
using UnityEngine;
using System.Collections;

public class cs_EFF_meteoriteBig : MonoBehaviour {
	public GameObject meteorite;
	public int maxNum;
	public int minNum;
	public AudioClip S_desEFF;
	public float powerForce = 300;
	// Use this for initialization
	void Start () {

		this.GetComponent<AudioSource>().clip = S_desEFF;
		this.GetComponent<AudioSource> ().Play ();
		StartCoroutine("makeMeteoStart");
		Destroy (this.gameObject, 1);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void setMaxNum(int num){
		maxNum = num;
	}
	void setMinNum(int num){
		minNum = num;
	}

	IEnumerator makeMeteoStart(){
		yield return new WaitForSeconds (0.2f);
		makeMeteo (minNum,maxNum);
	}

	void makeMeteo(int min,int max){
		// The int form of Random.Range excludes max, so min 2 and max 5 give 2, 3 or 4 pieces.
		int num=Random.Range (min, max);
		for (int i=0; i<num; i++) {
			Vector2 pos=transform.position;
			pos.y+=0.5f;
			GameObject piece=(GameObject)Instantiate(meteorite,pos,Quaternion.identity);
			// x runs from -1 to 1 and y from 0.5 to 1 before scaling by powerForce, so each piece
			// is pushed upward and to a random side.
			piece.GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-1f,1f),Random.Range(0.5f,1f))*powerForce);
			
		}
	}
	
}
