/*
 * Keeps a sound on/off toggle in the "volume" PlayerPrefs key and mirrors it in
 * AudioListener.volume and the sprite. Clicking the object flips it.
 */
using UnityEngine;

public class volumeControl : MonoBehaviour {
	int volume;
	public Sprite OnSprite;
	public Sprite off;
	// Use this for initialization
	void Start () {
		volume = PlayerPrefs.GetInt ("volume");
		// A missing key reads as 0, so sound starts muted unless the first-run branch below turns
		// it on.
		if (volume==0){
			AudioListener.volume = 0;
			GetComponent<SpriteRenderer>().sprite = off;
			PlayerPrefs.SetInt("volume", 0);
		}
		if (volume==1){
			AudioListener.volume = 1;
			GetComponent<SpriteRenderer>().sprite = OnSprite;
			PlayerPrefs.SetInt("volume", 1);
		}

		// While "first" is unset, sound is forced on and both keys are saved.
		if (PlayerPrefs.GetInt("first") == 0){
			volume = 1;
			AudioListener.volume = 1;
			GetComponent<SpriteRenderer>().sprite = OnSprite;
			PlayerPrefs.SetInt("first", 1);
			PlayerPrefs.SetInt("volume", 1);
		}

	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(pos, Vector3.forward);
			if (hit.collider != null && hit.collider.gameObject == gameObject) {
				// Any stored value other than 0 counts as on, so a click turns it off.
				if (volume == 0){
					volume = 1;
					PlayerPrefs.SetInt("volume", 1);
					AudioListener.volume = 1;
					GetComponent<SpriteRenderer>().sprite = OnSprite;
				}
				else {
					volume = 0;
					PlayerPrefs.SetInt("volume", 0);
					AudioListener.volume = 0;
					GetComponent<SpriteRenderer>().sprite = off;
				}
				
			}
		}
	}
}
