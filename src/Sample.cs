using UnityEngine;

public class Sample : MonoBehaviour {
	public CGoogleAnalytics ga;
	// Use this for initialization
	void Start () {
		//Taking Sessions
		ga.analytics.TrackSession(true);

		//Track Page/Screen
		ga.analytics.TrackAppview("SampleScreen");

		//Track Event
		ga.analytics.TrackEvent("eventCategory", "eventLabel", "eventAction", 1234);
		
		//Release Session
		ga.analytics.TrackSession(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
