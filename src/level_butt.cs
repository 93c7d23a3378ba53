/*
 * Shows a level button's saved progress and opens that level when clicked. On a left click that
 * hits this button, it stores the level in game.level, stops the "music" object if it is playing,
 * and loads the "level" scene.
 */
using UnityEngine;

public class level_butt : MonoBehaviour {
	public GameObject text;
	public int level;
	TextMesh tm;
	void Start () {
		GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 100);
		tm = text.GetComponent<TextMesh>();
		// A missing key reads as 0, so unplayed levels keep the faded alpha of 100. State 1 shows
		// full opacity with black text, and state 2 shows alpha 180 with blue text.
		int state = PlayerPrefs.GetInt("level_"+level.ToString());
		if (state == 1){
			GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 255);
			tm.color = new Color32 (0, 0, 0, 255);
		}
		if (state == 2){
			GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 180);
			tm.color = new Color32 (34, 185, 255, 255);
		}
		tm.text = level.ToString();
	}
	
	void Update () {

		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit2D hit = Physics2D.Raycast(pos, Vector3.forward);
			// Every button runs this check, so only the one whose collider the ray hits reacts.
			if (hit.collider != null && hit.collider.gameObject == gameObject) {
				game.level = level;
				GameObject m = GameObject.Find("music");
				if (m != null && m.GetComponent<AudioSource>().isPlaying)
				{
					m.GetComponent<AudioSource>().Stop();
				}
				Application.LoadLevel("level");
			}
		}
		}
		
}
