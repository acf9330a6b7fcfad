/*
 * Switches a structure's display between two states by toggling images: setCoinTower shows only
 * the coin tower image, while setSlot shows both slot images and hides the coin tower.
 */
using UnityEngine;

public class cs_EFF_enemyStructure : MonoBehaviour {
	public GameObject coinTowerImage;
	public GameObject slotImage1;
	public GameObject slotImage2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void setCoinTower(){
		Debug.Log ("coinTowerSet");

		coinTowerImage.SetActive (true);
		slotImage1.SetActive (false);
		slotImage2.SetActive (false);
	}

	void setSlot(){
		Debug.Log ("slotSet");
		slotImage1.SetActive (true);
		slotImage2.SetActive (true);
		coinTowerImage.SetActive (false);
	}
}
