/*
 * Runs a block-tiling puzzle. LoadLevelFile reads a level file into tray pieces (icon) and a pw by
 * ph target area. Pressing a tray piece copies it into blok and drags it; releasing snaps it to
 * whole cells, rejects overlaps and may send it back to the tray. Every Update rebuilds game.pole
 * from the placed pieces and counts the covered target cells; full coverage saves progress,
 * schedules pop_baloom and compl, and stops editing. Both arrays are indexed by piece id, 1 to
 * count_b.
 */
using UnityEngine;
using System.Collections;

public class main : MonoBehaviour {

	private block[] blok,icon;
	public Sprite[] sp_block;
	public Sprite grid;
	public Sprite sp_blok;

	private int pw,ph;

	/// <summary>
	/// One piece: x,y is its origin cell, el holds count cell offsets with x growing right and y
	/// growing down (drawn at -y), and hint_x,hint_y is where the hint outline goes.
	/// </summary>
	struct block {
		public float x,y;
		public Color32 color;
		public int id;
		public GameObject obj;
		public el[] el;
		public int count;
		public bool show;
		public float hint_x;
		public float hint_y;
	}
	struct el {
		public int x,y;
	}
	
	private RaycastHit2D hit;
	private bool push;
	private int id;
	
	private Vector3 grab_offset;

	private int count_b;

	public bool show_menu;

	public bool debug;
	private bool debug_one;
	bool edit=true;
	public Font arial;
	public Material fontmat;
	string levelPath;
	public int loadlevel;

	public GameObject cam;

	public RuntimeAnimatorController anim;
	public RuntimeAnimatorController anim_hint;

	public AudioClip[] a_in,a_out,a_err,a_ballom;
	public AudioClip a_level_suc;

	public GameObject particeles;

	public Material[] m_part;

	public GameObject fx;
	public GameObject comleted;
	public GameObject rateme;

	public Sprite key_egypt;
	
	int next_hint;
	int next_rateme;
	int next_full;
	
	void Start(){
		blok=new block[20];
		icon=new block[20];
		for (int i=1; i<blok.Length; i++) {
			blok[i].el=new el[20];
			icon[i].el=new el[20];
		}
		// A piece cell at world (x,y) maps to column x+6 and row 8-y.
		game.pole=new int[14,18];
		game.icon_pole=new int[10,10];
		
		loadlevel=game.level;
		
		level();
		
		edit=true;
		
		
		AdmobAd.Instance().Init("ADMOB_BANNER_UNIT_ID");
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Banner, AdmobAd.AdLayout.Bottom);
		AdmobAd.Instance().ShowBannerAd();
	}

	void Update(){
		if (debug && !debug_one) {
			debug_one=true;
			GameObject deb=new GameObject("debug");
			deb.transform.position=new Vector3(-5,8,0);
			for (int i=1; i<9; i++) {
				for (int j=1; j<9; j++) {
					GameObject tx=new GameObject ("d"+j.ToString()+"x"+i.ToString());
					tx.transform.parent=deb.transform;
					tx.AddComponent<MeshRenderer>();
					tx.AddComponent<TextMesh>();
					tx.GetComponent<TextMesh>().characterSize=0.1f;
					tx.GetComponent<TextMesh>().fontSize=53;
					tx.GetComponent<TextMesh>().font=arial;
					tx.GetComponent<TextMesh>().anchor=TextAnchor.MiddleCenter;
					tx.transform.localPosition=new Vector3(j+3.5f,i*-1,-1);
					tx.renderer.material=fontmat;
				}
			}
		}
		// This is rebuilt from the placed pieces every frame, so the 1s that LoadLevelFile writes
		// for the target area are gone and the completion count sees only piece cells. Example: a
		// piece at (-2,3) with cell (1,2) fills column 5, row 7.
		game.pole=new int[14,18];
		for (int i=1; i<blok.Length; i++) {
			for (int j=0; j<blok[i].count; j++) {
				int col=(int)blok[i].x+blok[i].el[j].x;
				int row=(int)blok[i].y-blok[i].el[j].y;
				col+=6;
				row=8-row;
				game.pole[col,row]=blok[i].id;
			}
		}
		if (debug) {
			for (int i=1; i<9; i++) {
				for (int j=1; j<9; j++) {
					GameObject tx=GameObject.Find ("d"+j.ToString()+"x"+i.ToString());
					tx.GetComponent<TextMesh>().text=game.pole[j,i].ToString();
					
				}
			}
		}
		
		if (Input.GetMouseButton(0)&&edit&&!show_menu) {
			Vector3 mouse=cam.camera.ScreenToWorldPoint(Input.mousePosition);
			hit=Physics2D.Raycast(mouse,Vector3.forward);
			
			
			if (hit.collider!=null && !push){
				push=true;
				bool fromTray=false;
				if (hit.collider.name!="hint"){
					// Placed pieces are named by their id, so this parse succeeds. Tray objects
					// are named icon_N, so the parse fails and leaves id 0; the character after
					// the prefix is read instead, which only works for single-digit ids.
					int.TryParse(hit.transform.parent.name,out id);
					if (id==0){
						int.TryParse(hit.transform.parent.name[5].ToString(),out id);
						if (id>0){
							createBlok(id);
							// This offset is overwritten below on the same press, because fromTray
							// forces the value computed from the piece's size.
							grab_offset=new Vector3(icon[id].x-mouse.x,icon[id].y-mouse.y-3,0);
							fromTray=true;
						}
					}
				}
				
				
				if (id>0){
					grab_offset=new Vector3(blok[id].x-mouse.x,blok[id].y-mouse.y,0);
					
					icon[id].show=false;
					sortIcon();
					AudioSource.PlayClipAtPoint(a_in[Random.Range(0,a_in.Length)],Vector3.zero);
					int maxY=0;
					int maxX=0;
					for (int i=0; i<blok[id].count; i++) {
						if (maxY<blok[id].el[i].y){maxY=blok[id].el[i].y;}
						if (maxX<blok[id].el[i].x){maxX=blok[id].el[i].x;}
					}
					if (fromTray){
						// A piece taken from the tray hangs centred above the pointer: with maxX 2
						// and maxY 1 the offset is (-1,2).
						grab_offset=new Vector3(-maxX/2f,maxY+1,0);
					}
					
					foreach(Transform a in blok[id].obj.transform){
						a.GetComponent<Animator>().SetBool("out",false);
						a.GetComponent<Animator>().Play("b_in");
					}
				}
			}
		}
		// On release the held piece, if any, is snapped and checked once; id is cleared below,
		// which also ends the drag.
		if (!Input.GetMouseButton(0)){
			push=false;
			
			if (id>0) {
				bool fits=true;
				// The drop cell is the rounded position. The clamps keep the rightmost cell at
				// column 6 or less, and when the lowest cell would go below -7 it is moved to -8.
				// Example: ty -7 with maxY 2 becomes -6.
				int tx=Mathf.RoundToInt(blok[id].obj.transform.position.x);
				int ty=Mathf.RoundToInt(blok[id].obj.transform.position.y);
				
				int maxX=0;
				int maxY=0;
				for (int i=0; i<blok[id].count; i++) {
					int xc=blok[id].el[i].x;
					int yc=blok[id].el[i].y;
					if (maxX<xc){maxX=xc;}
					if (maxY<yc){maxY=yc;}
					if (tx+maxX>6){tx=6-maxX;}
					if (ty-maxY<-7){ty=-8+maxY;}
				}
				if (tx<-6){tx=-6;}
				if (ty>8){ty=8;}
				
				// A drop is rejected if any cell coincides with a cell of another piece. Pieces
				// that were sent back to the tray have count 0, so they block nothing.
				for (int j=1; j<count_b+1; j++) {
					if (id!=j){
						for (int i=0; i<blok[id].count; i++) {
							int xx=tx+blok[id].el[i].x;
							int yy=ty-blok[id].el[i].y;
							for (int r=0; r<blok[j].count; r++) {
								int xx2=(int)blok[j].x+blok[j].el[r].x;
								int yy2=(int)blok[j].y-blok[j].el[r].y;
								if (xx==xx2 && yy==yy2){
									fits=false;
								}
							}
						}
					}
				}
				print(fits);
				if (fits){
					blok[id].x=tx;
					blok[id].y=ty;
				
					blok[id].obj.transform.position=new Vector3(blok[id].x,blok[id].y,0);
					foreach(Transform a in blok[id].obj.transform){
						a.GetComponent<Animator>().SetBool("out",true);
						AudioSource.PlayClipAtPoint(a_out[Random.Range(0,a_out.Length)],Vector3.zero);
					}
					float lowest=0;
					for (int i=0; i<blok[id].count; i++) {
						if (lowest<blok[id].el[i].y){lowest=blok[id].el[i].y;}
					}
					// A fitting drop whose lowest cell lands below -3 returns the piece to the
					// tray, which destroys its object, shows the icon again and clears its cells.
					// Example: ty -1 with lowest 3 gives -4.
					if (ty+lowest*-1<-3){
						DestroyObject(blok[id].obj);
						icon[id].show=true;
						sortIcon();
						blok[id].id=0;
						for (int i=0; i<blok[id].count+1; i++) {
							blok[id].el[i].x=0;
							blok[id].el[i].y=0;
						}
						blok[id].count=0;
					}
				}else{
					blok[id].obj.transform.position=new Vector3(blok[id].x,blok[id].y,0);
					AudioSource.PlayClipAtPoint(a_err[Random.Range(0,a_err.Length)],Vector3.zero);
					foreach(Transform a in blok[id].obj.transform){
						a.GetComponent<Animator>().SetBool("out",true);
						AudioSource.PlayClipAtPoint(a_out[Random.Range(0,a_out.Length)],Vector3.zero);
					}
					float lowest=0;
					for (int i=0; i<blok[id].count; i++) {
						if (lowest<blok[id].el[i].y){lowest=blok[id].el[i].y;}
					}
					print (blok[id].y+lowest*-1);
					// Here ty is the rejected target. A rejected drop whose lowest cell would be
					// above -3 sends the piece to the tray; a drop aimed lower leaves the piece at
					// its last accepted spot.
					if (ty+lowest*-1>-3){
						DestroyObject(blok[id].obj);
						icon[id].show=true;
						sortIcon();
						blok[id].id=0;
						for (int i=0; i<blok[id].count+1; i++) {
							blok[id].el[i].x=0;
							blok[id].el[i].y=0;
						}
						blok[id].count=0;
					}
				}				
				
			}
			// The board is centred on column 6 and row 5, the same origin LoadLevelFile uses. The level
			// counts as solved when every one of the pw*ph cells is non-zero.
			int gx=6-pw/2;
			int gy=5-ph/2;
			int filled=0;
			for (int xx=gx+1; xx<gx+pw+1; xx++) {
				for (int yy=gy+1; yy<gy+ph+1; yy++) {
					if (game.pole[xx,yy]>0){filled++;}
				}
			}
			// Zeroing pw and ph makes this guard false afterwards, so completion fires once per
			// level.
			if (filled==pw*ph && pw>0 && ph>0){
				pw=0;
				ph=0;
				Invoke ("compl",4);
				Invoke ("pop_baloom",2);
				edit=false;
				GameObject effect=Instantiate (fx,new Vector3(-0.7f,0.7f,0),new Quaternion()) as GameObject;
				DestroyObject(effect,3f);
				// Level keys hold 1 for completed and 2 for unlocked. The next level is set to 2
				// only if it has no value yet, so a completed next level keeps its 1.
				PlayerPrefs.SetInt("level_"+loadlevel.ToString(),1);
				if (PlayerPrefs.GetInt("level_"+(loadlevel+1).ToString())==0){
					PlayerPrefs.SetInt("level_"+(loadlevel+1).ToString(),2);
				}
				loadlevel++;
				AudioSource.PlayClipAtPoint(a_level_suc,Vector3.zero);
				
				AdmobAd.Instance().DestroyBannerAd();
				AdmobAd.Instance().Init("ADMOB_COMPLETE_UNIT_ID");
			    AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.MediumRectangle, AdmobAd.AdLayout.Bottom,true);
			}
			id=0;
		}
		// While a piece is held, it follows the pointer plus grab_offset and its cells are flagged
		// as selected.
		if (id>0){
			Vector3 mouse=cam.camera.ScreenToWorldPoint(Input.mousePosition);
			blok[id].obj.transform.position=new Vector3(mouse.x,mouse.y,0)+grab_offset;
			foreach(Transform a in blok[id].obj.transform){
				a.GetComponent<sorting>().selected=true;
			}
		}
	}
	/// <summary>
	/// Bursts each cell of pieces 1 to count_b, each on its own coroutine with a random delay.
	/// </summary>
	public void pop_baloom(){
		for (int q=1; q<count_b+1; q++) {
			foreach(Transform a in blok[q].obj.transform){
				StartCoroutine(randomRun(a,q));
			}
		}
	}
	public void compl(){
		AdmobAd.Instance().ShowBannerAd();
		comleted.SetActive(true);
	}
	
	/// <summary>
	/// After a random wait of up to one second, this replaces the cell with a particle effect using
	/// m_part[i-1], so m_part needs one entry per piece id.
	/// </summary>
	public IEnumerator randomRun(Transform obj,int i){
		yield return new WaitForSeconds(Random.Range(0f,1f));
		GameObject part=Instantiate(particeles,obj.position,new Quaternion()) as GameObject;
		part.GetComponent<AudioSource>().clip=a_ballom[Random.Range(0,a_ballom.Length)];
		part.GetComponent<AudioSource>().Play();
		DestroyObject(obj.gameObject);
		part.renderer.material=m_part[i-1];
		DestroyObject(part,3f);
	}

	/// <summary>
	/// Draws a faded outline of a random piece at its solved spot for 1.9 seconds. Setting
	/// next_full to 20 makes the next LoadLevelFile go above 10 and show the interstitial.
	/// </summary>
	public void hint(){
		if (edit){
			next_full=20;
			int hintId=0;
			int tries=0;
			// The loop retries while the chosen piece already has an outline. After 100 tries
			// hintId is -1, which matches no icon, so nothing is drawn.
			while (hintId==0) {
				tries++;
				if (tries>100){hintId=-1;break;}
				hintId=Random.Range(1,count_b+1);
				if (GameObject.Find(hintId.ToString()+"_hint")!=null){
					hintId=0;
				}
			}
			
			int gx=6-pw/2;
			int gy=5-ph/2;
			for (int i=1; i<icon.Length;i++){
				if (icon[i].id==hintId){
					float xx=icon[i].hint_x;
					float yy=icon[i].hint_y;
					int y_up=0;
					int y_down=100;
					GameObject outline=new GameObject (hintId.ToString()+"_hint");
					outline.transform.parent=transform;
					
					for (int j=0; j<icon[i].count; j++) {
						// y_up is the y of the first column-0 cell with a non-zero y; y_down is
						// the smallest y.
						if (y_up==0 && icon[i].el[j].x==0){
							y_up=icon[i].el[j].y;
						}
						if (y_down>icon[i].el[j].y){
							y_down=icon[i].el[j].y;
						}
					}
					// need ends at 0 or below. For cells (0,1) and (1,0), need is 0-1 = -1, which
					// becomes -2 and moves the outline up two rows.
					int need=y_down-y_up;
					if (need<=0){need--;}
					
					
					if (need>0){need=0;}
					outline.transform.localPosition=new Vector3(xx+gx,yy-need-gy-1,0);
					for (int j=0; j<icon[i].count; j++) {
						GameObject cell=new GameObject ("obj");
						cell.transform.parent=outline.transform;
						cell.AddComponent<SpriteRenderer>().sprite=key_egypt;
						cell.transform.localPosition=new Vector3(icon[i].el[j].x,icon[i].el[j].y*-1,0);
						cell.GetComponent<SpriteRenderer>().sortingOrder=15;
						cell.GetComponent<SpriteRenderer>().color=new Color32(255,255,255,100);
						cell.AddComponent<Animator>().runtimeAnimatorController=anim_hint;
					}
					DestroyObject(GameObject.Find(hintId.ToString()+"_hint"),1.9f);
				}
			}
		}
	}

	/// <summary>
	/// Clamps the piece's stored position to x from -5 to 6 and y at most 7. Returns false if any
	/// of its cells matches a cell of another piece in blok.
	/// </summary>
	bool test(int pieceId){
		bool fits=true;
		int xx=(int)blok[pieceId].x;
		int yy=(int)blok[pieceId].y;
		int maxX=0;
		int maxY=0;
		for (int i=0; i<blok[pieceId].count; i++) {
			int xc=blok[pieceId].el[i].x;
			int yc=blok[pieceId].el[i].y;
			yc*=-1;
			if (maxX<xc){maxX=xc;}
			if (maxY<yc){maxY=yc;}
			if (xx+maxX>6){xx=6-maxX;}
			if (yy+maxY<-7){yy=-7+maxY;}
		}
		if (xx<-5){xx=-5;}
		if (yy>7){yy=7;}
		
		for (int j=1; j<count_b+1; j++) {
			if (pieceId!=j){
				for (int i=0; i<blok[pieceId].count; i++) {
					int xx1=xx+blok[pieceId].el[i].x;
					int yy1=yy-blok[pieceId].el[i].y;
					for (int r=0; r<blok[j].count; r++) {
						int xx2=(int)blok[j].x+blok[j].el[r].x;
						int yy2=(int)blok[j].y-blok[j].el[r].y;
						if (xx1==xx2 && yy1==yy2){
							fits=false;
						}
					}
				}
			}
		}
		return fits;
	}
	
	/// <summary>
	/// Runs the same test on tray positions. sortIcon uses it, so hidden icons still take up tray
	/// space.
	/// </summary>
	bool test_icon(int pieceId){
		bool fits=true;
		int xx=(int)icon[pieceId].x;
		int yy=(int)icon[pieceId].y;
		int maxX=0;
		int maxY=0;
		for (int i=0; i<icon[pieceId].count; i++) {
			int xc=icon[pieceId].el[i].x;
			int yc=icon[pieceId].el[i].y;
			yc*=-1;
			if (maxX<xc){maxX=xc;}
			if (maxY<yc){maxY=yc;}
			if (xx+maxX>6){xx=6-maxX;}
			if (yy+maxY<-7){yy=-7+maxY;}
		}
		if (xx<-5){xx=-5;}
		if (yy>7){yy=7;}
		
		for (int j=1; j<count_b+1; j++) {
			if (pieceId!=j){
				for (int i=0; i<icon[pieceId].count; i++) {
					int xx1=xx+icon[pieceId].el[i].x;
					int yy1=yy-icon[pieceId].el[i].y;
					for (int r=0; r<icon[j].count; r++) {
						int xx2=(int)icon[j].x+icon[j].el[r].x;
						int yy2=(int)icon[j].y-icon[j].el[r].y;
						if (xx1==xx2 && yy1==yy2){
							fits=false;
						}
					}
				}
			}
		}
		return fits;
	}
	
	/// <summary>
	/// Copies the tray piece into the blok slot with the same index. It builds an object named by
	/// the id, which Update parses on a later press, with one child per cell holding a sprite,
	/// collider, sorting and animator.
	/// </summary>
	public void createBlok(int pieceId){
		for (int i=0; i<icon.Length; i++) {
			if (icon[i].id==pieceId){
				blok[i].id=pieceId;
				blok[i].x=icon[i].x;
				blok[i].y=icon[i].y;
				blok[i].obj=new GameObject(pieceId.ToString());
				blok[i].count=icon[i].count;
				for (int j=0; j<icon[i].count; j++) {
					blok[i].el[j].x=icon[i].el[j].x;
					blok[i].el[j].y=icon[i].el[j].y;
					GameObject ob=new GameObject("obj");
					ob.transform.parent=blok[i].obj.transform;
					ob.AddComponent<SpriteRenderer>().sprite=sp_block[pieceId-1];
					ob.transform.localPosition=new Vector3(icon[i].el[j].x,icon[i].el[j].y*-1,0);
					ob.AddComponent<BoxCollider2D>();
					ob.AddComponent<sorting>();
					ob.AddComponent<Animator>().runtimeAnimatorController=anim;
				}
			}
		}
	}

	/// <summary>
	/// Packs the tray in id order. Each piece starts at x -5 and moves right, wrapping to the next
	/// row past 6, until test_icon finds no overlap; y is never reset. Example: x 3, y -6 is drawn
	/// at (2.14,-5.29).
	/// </summary>
	private void sortIcon(){
		for (int i=1; i<count_b+1; i++) {
			icon[i].x=-5;
			while (!test_icon(i)){
				icon[i].x++;
				if (icon[i].x>6){
					icon[i].x=-5;
					icon[i].y++;
				}
			}
			if (!icon[i].show){
				icon[i].obj.SetActive(false);
			}
			if (icon[i].show){icon[i].obj.SetActive(true);}
			icon[i].obj.transform.position=new Vector3(icon[i].x/1.4f,icon[i].y/1.4f-1,0);
			icon[i].obj.transform.localScale=new Vector3(0.7f,0.7f,1);
		}
	}

	/// <summary>
	/// Removes the previous level's pieces, grid cells and icons by name, and marks this level
	/// unlocked unless it is already completed. It then loads the file from the platform's
	/// streaming assets; on other platforms nothing loads.
	/// </summary>
	public void level(){
		for (int i=1; i<20; i++) {
			DestroyObject(GameObject.Find(i.ToString()));
		}
		for (int i=0; i<20; i++) {
			for (int j=0; j<20; j++) {
				DestroyObject(GameObject.Find("g_"+i.ToString()+"x"+j.ToString()));
			}
		}
		for (int i=0; i<icon.Length; i++) {
			Destroy(icon[i].obj);
		}
		edit=true;
		if(PlayerPrefs.GetInt("level_"+loadlevel.ToString())==0 || PlayerPrefs.GetInt("level_"+loadlevel.ToString())==2){
			PlayerPrefs.SetInt("level_"+loadlevel.ToString(),2); 
		}
		
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			levelPath = "file://"+Application.dataPath+"/StreamingAssets/"+loadlevel.ToString()+".txt";
		}
		else if (Application.platform == RuntimePlatform.Android)
		{ 	
			levelPath = "jar:file://" + Application.dataPath + "!/assets/"+loadlevel.ToString()+".txt";
		}
		else
			return;
		StartCoroutine(LoadLevelFile(levelPath));
	}

	
	/// <summary>
	/// The 21st load shows the rating prompt until it has been answered, and the 11th load shows an
	/// interstitial. After that, both piece arrays are rebuilt from the file.
	/// </summary>
	IEnumerator LoadLevelFile(string path){
		WWW levelFile = new WWW(path);
		yield return levelFile;
		string[] lines=levelFile.text.Split('\n');
		
		count_b=0;
		
		next_rateme++;
		if (next_rateme>20 && PlayerPrefs.GetInt("rateme")==0){
			next_rateme=0;
			rateme.SetActive(true);
		}
		AdmobAd.Instance().DestroyBannerAd();
		AdmobAd.Instance().Init("ADMOB_BANNER_UNIT_ID");
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Banner, AdmobAd.AdLayout.Bottom);
		AdmobAd.Instance().ShowBannerAd();
		next_full++;
		if (next_full>10){
			next_full=0;
			AdmobAd.Instance().Init("ADMOB_INTERSTITIAL_UNIT_ID");
			AdmobAd.Instance().LoadInterstitialAd();
			AdmobAd.Instance().ShowInterstitialAd();
		}
		blok=new block[20];
		icon=new block[20];
		for (int i=1; i<blok.Length; i++) {
			blok[i].el=new el[20];
			icon[i].el=new el[20];
		}
		game.pole=new int[14,18];
		
		// A line whose second character is not x is a piece cell, with single digits for id, x and
		// y at indexes 1, 3 and 5. Any other line gives the target width at index 0 and height at
		// index 2.
		foreach (string s in lines){
			if (s.Trim()!=string.Empty) {
				if (s[1].ToString()!="x"){
					int i=int.Parse(s[1].ToString());
					int xx=int.Parse(s[3].ToString());
					int yy=int.Parse(s[5].ToString());
					// Because 0 means unset, the hint keeps the first non-zero x and the first
					// non-zero y among the piece's cells.
					if (icon[i].hint_x==0){icon[i].hint_x=xx;}
					if (icon[i].hint_y==0){icon[i].hint_y=yy*-1;}
					
					icon[i].id=i;
					icon[i].el[icon[i].count].x=xx;
					icon[i].el[icon[i].count].y=yy;
					icon[i].show=true;
					if (icon[i].obj==null){icon[i].obj=new GameObject("icon_"+icon[i].id.ToString());}
					icon[i].count++;
					
					if (count_b<i){count_b=i;}
					
					
				}else{
					pw=int.Parse(s[0].ToString());
					ph=int.Parse(s[2].ToString());
					
					// Centres the target area: 4x3 gives tx 4 and ty 4, so columns 5 to 8 and rows
					// 5 to 7, each drawn at (column,-row).
					int tx=6-pw/2;
					int ty=5-ph/2;
					
					for (int xx=tx+1; xx<tx+pw+1; xx++) {
						for (int yy=ty+1; yy<ty+ph+1; yy++) {

							game.pole[xx,yy]=1;

							
							
							GameObject ob=new GameObject("g_"+xx.ToString()+"x"+yy.ToString());
							ob.AddComponent<SpriteRenderer>().sprite=grid;
							ob.GetComponent<SpriteRenderer>().sortingOrder=-1;
							ob.transform.parent=transform;
							ob.transform.localPosition=new Vector3(xx,yy*-1,0);
						}
					}
				}
			}
		}
		// Shifts the cells so the leftmost is at x 0. y is unchanged, and the smallest y is added
		// to hint_y.
		for (int i=1; i<count_b+1; i++) {
			int minX=100;
			int minY=100;
			int maxY=0;
			for (int j=0; j<icon[i].count; j++) {
				if (minX>icon[i].el[j].x){minX=icon[i].el[j].x;}
				if (minY>icon[i].el[j].y){minY=icon[i].el[j].y;}
				
				
			}
			
			icon[i].hint_y+=minY;
			for (int j=0; j<icon[i].count; j++) {
				icon[i].el[j].x-=minX;
				if (icon[i].el[j].y>maxY){maxY=icon[i].el[j].y;}
				GameObject ob=new GameObject("obj");
				ob.transform.parent=icon[i].obj.transform;
				ob.AddComponent<SpriteRenderer>().sprite=sp_block[i-1];
				ob.transform.localPosition=new Vector3(icon[i].el[j].x,icon[i].el[j].y*-1,0);
				ob.AddComponent<BoxCollider2D>();

				// This is set inside the loop, so the last pass leaves y at -8 plus the largest
				// cell y.
				icon[i].y=-8+maxY;
				ob.AddComponent<sorting>();
			}
		}
		sortIcon();
	}
}
