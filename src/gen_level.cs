using UnityEngine;

public class gen_level : MonoBehaviour {
	public GameObject level_but;
	public GameObject page_info;



	public int level_num;

	//колличество столбцов
	public int count_x = 5;
	//колличество строк
	public int count_y = 5;

	//расстояние между объектами
	public float space_x = 1.1f;
	public float space_y = 1.1f;
	
	//отступ вверх
	public float offset_x = 3.0f;
	public float offset_y = 3.9f;
	
	void Start () {
		int number = 0;


	// Builds four pages, each shifted 10 world units along x. number keeps counting across pages, so
	// with a 5x5 grid page two starts at level_num+26.
	for (int j =0;j<4;j++){
			GameObject page = new GameObject("page-"+j);
			GameObject info = Instantiate(page_info, new Vector3(0,2.64f,0), Quaternion.identity) as GameObject;
			info.name = "page_info";
			info.GetComponent<TextMesh>().text = (j+1).ToString();
			info.transform.parent = page.transform;
			info.transform.localPosition = new Vector3(0.05f+(j*10),3.44f,-2);
		for (int y =1;y<count_y+1;y++){
			for (int x =1;x<count_x+1;x++){
				// Rows go downward: row y sits at offset_y-space_y*y.
				GameObject button = Instantiate(level_but, new Vector3(x*space_x-offset_x+j*10, offset_y-space_y*y, 0), Quaternion.identity) as GameObject;
				number++;
				button.GetComponent<level_butt>().level = level_num+number;
				button.name = button.GetComponent<level_butt>().level.ToString();
				button.transform.parent = page.transform;
			}
		}
		}
	}
	
	void Update () {

	}
}
