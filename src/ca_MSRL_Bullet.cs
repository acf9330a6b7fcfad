using UnityEngine;

public class ca_MSRL_Bullet : MonoBehaviour {
	public GameObject Range;
	public Transform DesEFF;
	bool IsBreak;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Layer 10 contact turns on Range, which deals the damage. IsBreak stops repeat contacts in
	/// the 0.1 s before removal from spawning more explosions.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.layer == 10) {
			Range.SetActive(true);
			if(IsBreak==false){
				Instantiate(DesEFF,transform.position,Quaternion.identity);
				IsBreak=true;
			}
			Destroy(gameObject,0.1f);
		}
	}
	/// <summary>
	/// Any hit removes the shell at once.
	/// </summary>
	void hited(float dam){
		Destroy (gameObject);	
	}
}
