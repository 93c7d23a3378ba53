using UnityEngine;

[ExecuteInEditMode]
public class sorting : MonoBehaviour {
	//if need new sorting order -> selected = true;
	public bool selected;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//sort layers
		float order = transform.position.y*2;
		// Lower sprites draw in front: y=2 gives order 8 and y=-2 gives 16. Selected adds 10 for this frame only.
		order = 12 - order;
		if (selected) {
			order+=10;
		}
		 
		GetComponent<SpriteRenderer>().sortingOrder =(int)order;
		selected = false;
	}
}
