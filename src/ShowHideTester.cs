using UnityEngine;

public class ShowHideTester : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 100, 30), "Показать")) 
		{
			// Param 1 makes the following Hide quit the application.
			ValraTiaPanel.Show(1);			
		}
		if (GUI.Button(new Rect(110, 0, 100, 30), "Спрятать"))
		{
			ValraTiaPanel.Hide();			
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

}
