using UnityEngine;

public class logoback : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		// Stays three seconds until the panel is first hidden, otherwise it is destroyed at once.
		if (ValraTiaPanel.isFirst()) DestroyObject(gameObject, 3.0f);
		if (!ValraTiaPanel.isFirst()) DestroyObject(gameObject, 0.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
