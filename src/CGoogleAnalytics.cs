using UnityEngine;

public class CGoogleAnalytics : MonoBehaviour {

	//Your App/Game Name
	public string appname;
	//Set this if you don't want it to use the default
	public string appversion = "0.0.1";
	//Can use pro tracking codes
	public string profileId;
	
	//Turn this off for Manual connect
	public bool autoConnect = true;
	#region Connect
	GoogleAnalyticsForApps m_ga;
	public GoogleAnalyticsForApps analytics
	{
		get
		{
			// Connects on first read. With autoConnect off this returns null until Connect is
			// called.
			if (m_ga == null && autoConnect)
			{
				Connect();
			}
			return m_ga;
		}
	}
	#endregion
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Connect(){
		// Repeated calls keep the first instance.
		if(m_ga == null){
			//Creates Google Object
			m_ga = new GoogleAnalyticsForApps(profileId, appname, appversion, this);
		}
	}
}
