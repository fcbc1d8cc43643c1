/*
 * Runs a level-selection screen whose pages sit side by side and are dragged by mouse or touch,
 * with one dot sprite per page marking the current one. While the button is held, the shared
 * parent follows the pointer. On release, a quick flick turns one page, and any other release
 * snaps the parent back to the current page's slot. Page slots sit at multiples of -pageInterval
 * on x, so the dots and pages arrays must be the same length.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {

	public tk2dSprite[] dots;
	public GameObject[] pages;
	public GameObject pagesParent;
	private int currentPage=0;
	
	private Vector3 begin;
	private Vector3 tempPos;
	private bool isTouch;
	public float pageInterval=3.5f;
	/// <summary>
	/// Seconds the current press has lasted; a press of 0.3 s or less counts as a flick.
	/// </summary>
	private float touchTime=0.05f;
	public tk2dUIItem b_Goback;
	
	public GameObject loadingPlayerPrefs;
	private int interval=100;

	void OnEnable()
	{
		this.b_Goback.OnClick+=( GameData.LoadStartSurface);
	}
	void OnDisable()
	{
		this.b_Goback.OnClick-=( GameData.LoadStartSurface);
	}


	void Start () {

		GameData.loadingPlayerPrefs=loadingPlayerPrefs;
		
		Camera.main.audio.mute=!GameData.isOnBgm;
		Camera.main.audio.volume=GameData.bgmValue;
		
		// A zero-duration move places the parent at the current page's slot at once.
		iTween.MoveTo(this.pagesParent,new Vector3(-pageInterval*currentPage,0,0),0f);
	}
	
	void Update () {
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				Application.LoadLevel("StartSurface");
			}
		}
		if(Input.GetMouseButtonDown(0))
		{
			begin=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			tempPos=this.pagesParent.transform.position;
			isTouch=true;
			this.touchTime=0f;
		}
		
		if(isTouch)
		{
			// The parent follows the pointer by its world-space x offset from where the press
			// began, with y and z pinned to zero.
			this.pagesParent.transform.position=new Vector3(tempPos.x+(Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x), 0,0);
			dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("DarkDot");
			// The current page is recomputed from whichever page is nearest world x 0, so the lit
			// dot follows the drag.
			currentPage=GetCurrentPage();
			dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("LightDot");
			touchTime+=Time.deltaTime;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			isTouch=false;
			if(touchTime<=0.3f)
			{
				// Example: a release 0.7 world units right of the press goes to the previous page,
				// while 0.3 units snaps back.
				float deltaX=Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x;
				if(deltaX>0.5f)
				{
					this.PrePage();
				}
				else if(deltaX<-0.5f)
				{
					this.NextPage();
				}
				else
				{
					this.pagesParent.transform.position=new Vector3(-pageInterval*currentPage,0,0);
				}
			}
			else
			{
				this.pagesParent.transform.position=new Vector3(-pageInterval*currentPage,0,0);
			}
		}
		
		
	}
	
	void NextPage()
	{
		dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("DarkDot");
		if(currentPage<pages.Length-1)
			currentPage++;
		dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("LightDot");
		
		iTween.MoveTo(this.pagesParent,new Vector3(-pageInterval*currentPage,0,0),0.2f);
	}
	void PrePage()
	{
		dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("DarkDot");
		if(currentPage>0)
			currentPage--;
		dots[currentPage].spriteId=dots[currentPage].GetSpriteIdByName("LightDot");
		
		iTween.MoveTo(this.pagesParent,new Vector3(-pageInterval*currentPage,0,0),0.2f);
	}

	void ScalePages(float scale,float time=0.2f)
	{
		for(int i=0;i<pages.Length;i++)
		{
			iTween.ScaleTo(pages[i],new Vector3(scale,scale,scale),0.2f);
		}
	}
	
	void MovePages(float delta,float time)
	{
		
		for(int i=0;i<pages.Length;i++)
		{
			iTween.MoveAdd(pages[i],new Vector3(delta,0,0),time);
		}
	}
	
	/// <summary>
	/// Returns the index of the page whose world x is closest to zero; on a tie the lower index is
	/// kept.
	/// </summary>
	int GetCurrentPage()
	{
		float min=Mathf.Abs(pages[0].transform.position.x);
		int result=0;
		
		for(int i=1;i<pages.Length;i++)
		{
			if(min>Mathf.Abs(pages[i].transform.position.x))
			{
				result=i;
				min=Mathf.Abs(pages[i].transform.position.x);
			}
		}
		
		return result;
		
	}
	
	void OnGUI()
	{
	}
}
