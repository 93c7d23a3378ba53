using UnityEngine;

/// <summary>
/// Slides the menu camera horizontally between pages that are distant apart, gaining speed each
/// frame until it reaches the target page.
/// </summary>
public class camera_menu : MonoBehaviour {

	public float distant,speed,wave;
	private float waved;
	private bool enab;
	private float x;
	private int direct;
	private Vector3 pos;
	public int page;
	public bool p;
	public int max_page;
	void Start () {
		enab=true;
		page=0;
	}
	
	public void Next(){
		enab=true;
		direct=0;
		page++;
		pos.x=0;
	}
	
	public void Prev(){
		enab=true;
		direct=1;
		page--;
		pos.x=0;
	}
	
	public void SetPage(int c_page){
		// Starts the slide in the right direction and makes c_page the target.
		if (c_page>page){
			enab=true;
			direct=0;
			pos.x=0;
		}
		if (c_page<page){
			enab=true;
			direct=1;
			pos.x=0;
		}
		page=c_page;
	}
	void setPos(){
		transform.position=new Vector3(distant*page,transform.position.y,transform.position.z);
	}

	void Update () {
		if (enab){
			pos.x+=speed;
			// Page is clamped to 0..max_page-1 here rather than in Next and Prev, so those may
			// briefly step out of range.
			if (page<0){page=0;}
			if (page>max_page-1){page=max_page-1;}
			if (direct==0){
				transform.position=new Vector3(transform.position.x+pos.x,transform.position.y,transform.position.z);
			}
			
			if (direct==1){
				transform.position=new Vector3(transform.position.x-pos.x,transform.position.y,transform.position.z);
			}
			// Overshoot from the accelerating step is removed by snapping exactly onto the page
			// position.
			if (transform.position.x>=distant*page && direct==0){
				enab=false;
				pos.x=0;
				transform.position=new Vector3(distant*page,transform.position.y,transform.position.z);
			}
			if (transform.position.x<=distant*page && direct==1){
				enab=false;
				pos.x=0;
				transform.position=new Vector3(distant*page,transform.position.y,transform.position.z);
			}
				
			
		}
	}

}
