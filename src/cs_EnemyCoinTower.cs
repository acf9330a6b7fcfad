/*
 * Tower whose level-up call shows head2, then head3, and ignores any later calls; destroy spawns
 * EFF_Destroy and removes the tower half a second later.
 */
using UnityEngine;

public class cs_EnemyCoinTower : MonoBehaviour {
	public GameObject head2;
	public GameObject head3;
	public GameObject EFF_Destroy;
	public int levelNum;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void enemyCoinTowerLevelUp(){
		if (levelNum == 0) {
			head2.SetActive(true);
			levelNum += 1;
		} else if (levelNum == 1) {
			head3.SetActive(true);
			levelNum += 1;
		} 
		else {
		}
	}
	void destroy(){
		Instantiate(EFF_Destroy, transform.position, Quaternion.identity);
		Destroy (this.gameObject,0.5f);
	}
}
