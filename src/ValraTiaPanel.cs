using UnityEngine;

public static class ValraTiaPanel
{
	/// <summary>
	/// Looked up once on first use of the class. Find skips inactive objects, so "ValraTia" must be
	/// active then.
	/// </summary>
	private static GameObject panel = GameObject.Find("ValraTia");
	private static bool show = true;	
	public static bool isConnection = true;
	private static bool first = true;
	private static int param;
	private static string scene_return;
	

	public static void Show(int _param = 0, string _scene_return = "")
	{
		panel.SetActive(true);
		show = true;

		scene_return = _scene_return;
		
		if (!isConnection)
		{
			isConnection = true;
			panel.GetComponent<valratia>().LoadConfig();
		}
		param = _param;
		panel.GetComponent<valratia>().setSpriteExit();
	}
	
	public static void Hide()
	{
		panel.SetActive(false);
		show = false;
		first = false;
		// Param 1 quits. Otherwise a non-empty return scene is loaded.
		if (param == 1)
		{
			Application.Quit();
		}
		
		if (scene_return != string.Empty && scene_return != null) Application.LoadLevel(scene_return);
	}
	
	public static bool isFirst() 
	{
		return first;
	}
	
	public static bool isShow() 
	{
		return show;
	}
}
