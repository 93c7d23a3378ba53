/*
 * A left click whose ray hits this object calls Next, Prev or both on CameraObject's camera_menu,
 * depending on which flags are set.
 */
using UnityEngine;

public class page_butt : MonoBehaviour {
	public GameObject CameraObject;
	public bool rigth;
	public bool left;

	void Start () {
	
	}
	
	void Update () {
		
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit2D hit = Physics2D.Raycast(pos, Vector3.forward);
			if (hit.collider != null && hit.collider.gameObject == gameObject) {
				if (rigth){
					CameraObject.GetComponent<camera_menu>().Next();
				}
				if (left){
					CameraObject.GetComponent<camera_menu>().Prev();
				}
			}
		}
	}
}
