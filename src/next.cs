/*
 * Tapping this object's collider loads the next level through the main component on the grid
 * object and hides the DIALOG object.
 */
using UnityEngine;

public class next : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		Vector3 mouse=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButtonDown(0)){
			RaycastHit2D hit=Physics2D.Raycast(mouse,Vector3.forward);
			if (hit.collider!=null){
				if (hit.collider.gameObject==gameObject){
					GameObject.Find("grid").GetComponent<main>().level();
					GameObject.Find("DIALOG").SetActive(false);
				}
			}
		}
	}
}
