/*
 * A pickup box. When a layer 15, 21 or 30 body collides with it, it plays a sound, pops a green
 * "+N" and reports Num_Number to GM through getGoldBox, then removes itself. Touching layer 10
 * hides its wing and stops its animator.
 */
using UnityEngine;

public class cs_goldBox : MonoBehaviour {

	private GameObject GM;
	public tk2dTextMesh Num;
	public int Num_Number;
	public AudioClip S_Get;
	public GameObject wing;

	Animator anim ;
	void Start () {
		anim =GetComponent<Animator>();
		GM =GameObject.Find ("GM");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.layer == 15||other.gameObject.layer==21|| other.gameObject.layer ==30) {
			this.gameObject.GetComponent<AudioSource>().clip =S_Get;
			GetComponent<AudioSource> ().Play ();
			
			Vector2 POS = transform.position;
			POS.y += 0.5f;
			tk2dTextMesh NumS = Instantiate (Num,POS, Quaternion.identity)as tk2dTextMesh;
			NumS.text = "+"+Num_Number.ToString();
			NumS.color = new Color(0.49f,1,0);
			if(GM !=null){
				GM.SendMessage("getGoldBox",Num_Number);
			}
			Destroy (gameObject,0.1f);
			
		} else if (other.gameObject.layer == 10) {
			wing.SetActive(false);
			anim.Stop();
		}
	}
	/// <summary>
	/// Sets the amount the box awards and shows when it is picked up.
	/// </summary>
	void setNumber(int num){
		Num_Number = num;
	}
}
