/*
 * Drives a four-page level picker: Start restores progress from PlayerPrefs, unhides unlocked
 * levels and jumps to the page holding the highest unlocked level. CountForPlanet holds the
 * current page (1 to 4) and is shared by every method. Update shows or hides the arrow buttons for
 * that page and turns a tap on an unlocked "LevelN" object into a scene change. LevelSelFunction
 * changes the page behind a darkening fade, and CamMoveFunction then snaps this object's x to the
 * page and tweens that page's level objects into place.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	/// <summary>
	/// Current page, 1 to 4; the arrows, Start thresholds and CamMoveFunction cases all assume this
	/// range.
	/// </summary>
	public int CountForPlanet;
	public GUITexture BlackImage;
	float buildTexPageWidth=1280;   //The width of the texture in page
	float buildTexPageHeight=800;//The height of the texture in page
	/// <summary>
	/// Indexed 0 to 15 by CamMoveFunction, so at least 16 entries are expected, four per page.
	/// </summary>
	public GameObject[] Levels;
	void Start () {
		AdManager.instance.RunActions(AdManager.PageType.LvlSelection,1,0);
		CountForPlanet=1;
		// Both page sizes are passed in, so the ratio is 1 and the black overlay covers the whole
		// screen.
		GuiTextureSizer(BlackImage,buildTexPageWidth,buildTexPageHeight);
		// Same tweens as CamMoveFunction case 1; times rising from 0.2 to 0.8 make the four levels
		// arrive one after another.
		iTween.MoveTo(Levels[0].gameObject, iTween.Hash("x",2.14f,"time",0.2f,"easeType",iTween.EaseType.easeInBack));
		iTween.MoveTo(Levels[1].gameObject, iTween.Hash("x", 2.88f, "time", 0.4f, "easeType", iTween.EaseType.easeInBack));
		iTween.MoveTo(Levels[2].gameObject, iTween.Hash("x", 2.8f, "time", 0.6f, "easeType", iTween.EaseType.easeInBack));
		iTween.MoveTo(Levels[3].gameObject, iTween.Hash("x", 1.97f, "time", 0.8f, "easeType", iTween.EaseType.easeInBack));
		if(!PlayerPrefs.HasKey("SelectedLevel"))
		{
			PlayerPrefs.SetInt("SelectedLevel",1);
		}
		if(!PlayerPrefs.HasKey("UnlockedLevels"))
		{
			PlayerPrefs.SetInt("UnlockedLevels",1);
		}
		// Whatever was stored, selection is reset to the highest unlocked level.
		PlayerPrefs.SetInt("SelectedLevel",PlayerPrefs.GetInt("UnlockedLevels"));
		// Hides one lock overlay per unlocked level, e.g. 3 unlocked hides LockTex[0] to
		// LockTex[2].
		for(int i=0;i<PlayerPrefs.GetInt("UnlockedLevels");i++)
		{
			LockTex[i].gameObject.SetActive(false);
		}
		// Thresholds run in order, so a higher count calls CamMoveFunction several times and the
		// last page wins; e.g. 10 unlocked passes >4 and >8 and ends on page 3.
		if(PlayerPrefs.GetInt("UnlockedLevels")>4)
		{
			CountForPlanet=2;
			CamMoveFunction();
		}
		if(PlayerPrefs.GetInt("UnlockedLevels")>8)
		{
			CountForPlanet=3;
			CamMoveFunction();
		}
		if(PlayerPrefs.GetInt("UnlockedLevels")>12)
		{
			CountForPlanet=4;
			CamMoveFunction();
		}
	}
	void Update () {
		// Re-evaluated every frame, so the arrows follow CountForPlanet however it changes: left
		// hidden on page 1, right hidden on page 4.
		if(CountForPlanet==1)
		{
			LeftBtn.gameObject.SetActive(false);
		}
		if(CountForPlanet>1)
		{
			LeftBtn.gameObject.SetActive(true);
		}
		if(CountForPlanet==4)
		{
			RightBtn.gameObject.SetActive(false);
		}
		if(CountForPlanet<4)
		{
			RightBtn.gameObject.SetActive(true);
		}
		if(Input.GetMouseButtonUp(0))
		{
			Ray tapRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			Debug.DrawRay(tapRay.origin,tapRay.direction *10,Color.red);
			// A 2D raycast along the camera ray finds the tapped collider; hit converts to false
			// when nothing is hit, which guards the name check.
			RaycastHit2D hit = Physics2D.Raycast(tapRay.origin,tapRay.direction);
			// Matches names "Level1" to "Level16"; a level is accepted only if its number is at
			// most UnlockedLevels.
			for(int i=1;i<17;i++)
			{

				if(hit && hit.collider.gameObject.name==("Level"+i) && hit.collider.gameObject.activeInHierarchy && i<=PlayerPrefs.GetInt("UnlockedLevels"))
				{
					Debug.Log(i);
					PlayerPrefs.SetInt("SelectedLevel",i);
					iTween.PunchScale(hit.collider.gameObject,iTween.Hash("x",0.1,"y",0.1,"time",0.5));
					// The Loading scene reads this static field and then opens the named scene.
					Loading.LevelToLoad="VehicleSel";
					Application.LoadLevel("Loading");
				}
			}
		}
	}
	/// <summary>
	/// Receives a command string from UI buttons; unknown strings do nothing.
	/// </summary>
	public void LevelSelFunction(string ButtonClick)
	{
		if(ButtonClick=="Right")
		{
			if(CountForPlanet<4)
			{
				// The page changes at once, but the camera move waits one second so it happens
				// while the overlay is dark.
				CountForPlanet++;
				// Fades the overlay to 0.7 alpha over 1 second; FadeOutBlackImage and
				// CamMoveFunction both fire as it ends.
				iTween.FadeTo(BlackImage.gameObject,iTween.Hash("alpha", 0.7f, "time", 1, "easeType", iTween.EaseType.easeInQuart));
				Invoke("FadeOutBlackImage",1f);
				Invoke("CamMoveFunction",1f);
			}
		}
		if(ButtonClick=="Left")
		{
			if(CountForPlanet>1)
			{
				CountForPlanet--;
				iTween.FadeTo(BlackImage.gameObject,iTween.Hash("alpha", 0.7f, "time", 1, "easeType", iTween.EaseType.easeInQuart));
				Invoke("FadeOutBlackImage",1f);
				Invoke("CamMoveFunction",1f);
			}
		}
		if(ButtonClick=="BackBtn")
		{
			Debug.Log("BackBtn");
			Application.LoadLevel("Menu");
		}
		// Hands the purchase to AdManager; nothing is unlocked in this method.
		if(ButtonClick=="UnlockAllLevels")
		{
			AdManager.instance.BuyItem (2, true, null);
			Debug.Log ("UnlockallLevels");
		}

	}
	/// <summary>
	/// Brings the overlay back to transparent over 2 seconds after the page jump.
	/// </summary>
	void FadeOutBlackImage()
	{
		iTween.FadeTo(BlackImage.gameObject,iTween.Hash("alpha", 0, "time", 2f, "easeType", iTween.EaseType.easeOutQuart));
	}
	/// <summary>
	/// Values outside 1 to 4 match no case and leave everything unchanged.
	/// </summary>
	void CamMoveFunction()
	{
		switch(CountForPlanet)
		{
		case 1:
			Debug.Log("1");
			// Page positions are 22 units apart: x is 0, 22, 44 or 66 for pages 1 to 4.
			transform.position = new Vector3(0,transform.position.y,transform.position.z);
			iTween.MoveTo(Levels[0].gameObject, iTween.Hash("x",2.14f,"time",0.2f,"easeType",iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[1].gameObject, iTween.Hash("x", 2.88f, "time", 0.4f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[2].gameObject, iTween.Hash("x", 2.8f, "time", 0.6f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[3].gameObject, iTween.Hash("x", 1.97f, "time", 0.8f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[4].gameObject, iTween.Hash("x",20.5f,"time",0.2f,"easeType",iTween.EaseType.easeInBack,"islocal",true));
			iTween.MoveTo(Levels[5].gameObject, iTween.Hash("x", 19.81f, "time", 0.4f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[6].gameObject, iTween.Hash("x", 19.63f, "time", 0.6f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[7].gameObject, iTween.Hash("x", 18.65f, "time", 0.8f, "easeType", iTween.EaseType.easeInBack));
			break;
		case 2:
			Debug.Log("2");
			// Page 2 moves Levels 0 to 7, so both neighbouring groups are repositioned relative to
			// this page.
			transform.position = new Vector3(22,transform.position.y,transform.position.z);

			iTween.MoveTo(Levels[0].gameObject, iTween.Hash("x", -1.5f , "time", 0.2f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[1].gameObject, iTween.Hash("x", -2.19f, "time", 0.4f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[2].gameObject, iTween.Hash("x", -2.37f, "time", 0.6f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[3].gameObject, iTween.Hash("x", -3.35f, "time", 0.8f, "easeType", iTween.EaseType.easeInBack));

			iTween.MoveTo(Levels[4].gameObject, iTween.Hash("x",24.14f,"time",0.2f,"easeType",iTween.EaseType.easeInBack,"islocal",true));
			iTween.MoveTo(Levels[5].gameObject, iTween.Hash("x", 24.88f, "time", 0.4f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[6].gameObject, iTween.Hash("x", 24.8f, "time", 0.6f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[7].gameObject, iTween.Hash("x", 23.97f, "time", 0.8f, "easeType", iTween.EaseType.easeInBack));
			break;
		case 3:
			Debug.Log("3");
			// Page 3 touches three groups: 8 to 11 on this page, plus 4 to 7 and 12 to 15 on
			// either side.
			transform.position = new Vector3(44,transform.position.y,transform.position.z);

			iTween.MoveTo(Levels[8].gameObject, iTween.Hash("x",46.14f,"time",0.2f,"easeType",iTween.EaseType.easeInBack,"islocal",true));
			iTween.MoveTo(Levels[9].gameObject, iTween.Hash("x", 46.88f, "time", 0.4f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[10].gameObject, iTween.Hash("x", 46.8f, "time", 0.6f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[11].gameObject, iTween.Hash("x", 45.97f, "time", 0.8f, "easeType", iTween.EaseType.easeInBack));

			iTween.MoveTo(Levels[4].gameObject, iTween.Hash("x",20.5f,"time",0.2f,"easeType",iTween.EaseType.easeInBack,"islocal",true));
			iTween.MoveTo(Levels[5].gameObject, iTween.Hash("x", 19.81f, "time", 0.4f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[6].gameObject, iTween.Hash("x", 19.63f, "time", 0.6f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[7].gameObject, iTween.Hash("x", 18.65f, "time", 0.8f, "easeType", iTween.EaseType.easeInBack));

			iTween.MoveTo(Levels[12].gameObject, iTween.Hash("x",65.5f,"time",0.2f,"easeType",iTween.EaseType.easeInBack,"islocal",true));
			iTween.MoveTo(Levels[13].gameObject, iTween.Hash("x", 65.81f, "time", 0.4f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[14].gameObject, iTween.Hash("x", 65.63f, "time", 0.6f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[15].gameObject, iTween.Hash("x", 64.65f, "time", 0.8f, "easeType", iTween.EaseType.easeInBack));
			break;
		case 4:
			Debug.Log("4");
			// Page 4 only repositions Levels 8 to 15.
			transform.position = new Vector3(66,transform.position.y,transform.position.z);

			iTween.MoveTo(Levels[8].gameObject, iTween.Hash("x", 43.5f , "time", 0.2f, "easeType",iTween.EaseType.easeInBack,"islocal",true));
			iTween.MoveTo(Levels[9].gameObject, iTween.Hash("x", 43.81f, "time", 0.4f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[10].gameObject, iTween.Hash("x", 43.63f, "time", 0.6f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[11].gameObject, iTween.Hash("x", 42.65f, "time", 0.8f, "easeType", iTween.EaseType.easeInBack));

			iTween.MoveTo(Levels[12].gameObject, iTween.Hash("x",68.14f,"time",0.2f,"easeType",iTween.EaseType.easeInBack,"islocal",true));
			iTween.MoveTo(Levels[13].gameObject, iTween.Hash("x", 68.88f, "time", 0.4f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[14].gameObject, iTween.Hash("x", 68.8f, "time", 0.6f, "easeType", iTween.EaseType.easeInBack));
			iTween.MoveTo(Levels[15].gameObject, iTween.Hash("x", 67.97f, "time", 0.8f, "easeType", iTween.EaseType.easeInBack));
			break;
		}
	}
	public GameObject LeftBtn;
	public GameObject RightBtn;
	/// <summary>
	/// One lock overlay per level, in level order, hidden by Start for each unlocked level.
	/// </summary>
	public GameObject[] LockTex;
	/// <summary>
	/// Scales the inset by the screen-to-page ratio; with equal sizes on a 1920 by 1080 screen, the
	/// inset becomes Rect(0, 0, 1920, 1080).
	/// </summary>
	void GuiTextureSizer( GUITexture guiTexture,float textureWidth,float textureHeight)
	{
		guiTexture.pixelInset = new Rect(0f,0f,Screen.width*(textureWidth/buildTexPageWidth),Screen.height*(textureHeight/buildTexPageHeight));
	}
}
