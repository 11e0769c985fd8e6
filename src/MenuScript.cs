/*
 * Runs the main menu: button strings passed to MenuBTnActions open scenes or external panels.
 * Escape toggles a quit panel by parking QuitOBj at y 1000 or showing it at y 0.
 */
using UnityEngine;
using System.Collections;

public class MenuScript : MonoBehaviour {
	public GameObject PlayBtn;
	public GameObject MoreGames;
	public GameObject Settings;
	public GameObject Title;
	public GameObject QuitOBj;
	void Start () {
		QuitOBj.transform.localPosition=new Vector3(0,1000,0);
		AdManager.instance.RunActions(AdManager.PageType.Menu,1,0);

	}
	IEnumerator QuitOn()
	{
		yield return new WaitForSeconds(0.5f);
		// The 0.5 s delay matters: because the move happens later, the second check in Update sees
		// y still at 1000 and does not hide the panel in the same frame.
		QuitOBj.transform.localPosition=new Vector3(0,0,0);
	}
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(QuitOBj.transform.localPosition.y==1000)
			{
				StartCoroutine("QuitOn");
			}
			// Exact float comparisons hold because only the literal values 0 and 1000 are ever
			// assigned.
			if(QuitOBj.transform.localPosition.y==0)
			{
				QuitOBj.transform.localPosition=new Vector3(0,1000,0);
			}
		}
	}
	public void MenuBTnActions(string Button)
	{
		if(Button=="Play")
		{
			Debug.Log("Play");
			Application.LoadLevel("LevelSelection");
		}
		if(Button=="Settings")
		{
			Debug.Log("Settings");
			Application.LoadLevel("Settings");
		}
		if(Button=="MoreGames")
		{
			Application.OpenURL("market://search?q=pub:Sample Studio");
			Debug.Log("MoreGames");
		}
		if(Button=="Achievement")
		{
			Debug.Log("Achievement");
			AdManager.instance.ShowAchievements();
		}
		if(Button=="LeaderBoarrd")
		{
			Debug.Log("LeaderBoarrd");
			AdManager.instance.ShowLeaderBoards();		
		}
		if(Button=="Store")
		{
			Debug.Log("Store");
			Application.LoadLevel("Store");
		}
	
		// "Yes" and "No" come from the quit panel: quit, or park the panel off screen again.
		if(Button=="Yes")
		{
			Debug.Log("Quit");
			Application.Quit();
		}
		if(Button=="No")
		{
			Debug.Log("DontQuit");
			QuitOBj.transform.localPosition=new Vector3(0,1000,0);
		}
		if(Button=="FbShare")
		{
			FacebookController.instance.FBShare();
		}

	}
}
