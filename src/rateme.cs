using UnityEngine;

/// <summary>
/// The rate-me button. Tapping it records the answer so LoadLevelFile stops offering the prompt, then
/// opens the url.
/// </summary>
public class rateme : MonoBehaviour {

	public string url;
	void Start () {
	
	}

	void Update () {
		Vector3 mouse=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButtonDown(0)){
			RaycastHit2D hit=Physics2D.Raycast(mouse,Vector3.forward);
			if (hit.collider!=null){
				if (hit.collider.gameObject==gameObject){
					PlayerPrefs.SetInt ("rateme",1);
					Application.OpenURL(url);
				}
			}
		}
	}
}
