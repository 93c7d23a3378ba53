/*
 * Slides this object along x between pages spaced distant apart. Next, Prev and SetPage set the
 * target page and direction and reset the step. Update then moves the object each frame until it
 * reaches or passes distant*page, snaps it there and stops. The page is clamped to 0..max_page-1
 * only inside Update, while a slide runs.
 */
using UnityEngine;

public class camera_menu : MonoBehaviour {

	public float distant,speed,wave;
	private float waved;
	private bool enab;
	private float x;
	private int direction;
	private Vector3 step;
	public int page;
	public bool p;
	public int max_page;
	void Start () {
		enab=true;
		page=0;
	}
	
	public void Next(){
		enab=true;
		direction=0;
		page++;
		step.x=0;
	}
	
	public void Prev(){
		enab=true;
		direction=1;
		page--;
		step.x=0;
	}
	
	public void SetPage(int c_page){
		// Starts the slide in the right direction and makes c_page the target.
		if (c_page>page){
			enab=true;
			direction=0;
			step.x=0;
		}
		if (c_page<page){
			enab=true;
			direction=1;
			step.x=0;
		}
		page=c_page;
	}
	void setPos(){
		transform.position=new Vector3(distant*page,transform.position.y,transform.position.z);
	}

	void Update () {
		if (enab){
			// The step grows by speed every frame, so the slide speeds up: with speed 0.1 it moves
			// 0.1, 0.2, 0.3 and so on, or 0.6 after three frames.
			step.x+=speed;
			if (page<0){page=0;}
			if (page>max_page-1){page=max_page-1;}
			if (direction==0){
				transform.position=new Vector3(transform.position.x+step.x,transform.position.y,transform.position.z);
			}
			
			if (direction==1){
				transform.position=new Vector3(transform.position.x-step.x,transform.position.y,transform.position.z);
			}
			// The last step usually overshoots the target, so the position is set exactly to the
			// page before stopping.
			if (transform.position.x>=distant*page && direction==0){
				enab=false;
				step.x=0;
				transform.position=new Vector3(distant*page,transform.position.y,transform.position.z);
			}
			if (transform.position.x<=distant*page && direction==1){
				enab=false;
				step.x=0;
				transform.position=new Vector3(distant*page,transform.position.y,transform.position.z);
			}
				
			
		}
	}

}
