/*
 * Shows a timed progress bar and then loads the scene named in the static LevelToLoad, or "Menu"
 * if it is null. Every 0.25 s Temp grows by 0.045; the 23rd step reaches 1.035, is clamped to 1,
 * and the load runs 0.2 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	public GameObject FillingObj;
	public float Temp;
	public float Temp1;
	public static string LevelToLoad;
	public Text PercentText;
	public bool TempBool;
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		InvokeRepeating("FillPercentage", 0.025f, 0.25f);
		TempBool = true;
		if(LevelToLoad==null)
		{
			LevelToLoad="Menu";
		}
		if(!PlayerPrefs.HasKey("TotalScore"))
		{
			PlayerPrefs.SetInt("TotalScore",0);
		}

	}
	void CallNextpage()
	{
		Debug.Log("CallNextLevel"+Temp1);
		Application.LoadLevel(LevelToLoad);
	}
	void FillPercentage()
	{
		Temp1 =Mathf.RoundToInt(Temp*100);
		PercentText.text = Temp1.ToString()+"%";
		if(Temp<1)
		{
			Temp=Temp+0.045f;
		}
		if(Temp>1)
		{
			Temp=1;
			// TempBool makes sure the scene load is scheduled only once, although FillPercentage
			// keeps repeating.
			if(TempBool==true)
			{	
				Invoke("CallNextpage",0.2f);
				TempBool=false;
			}
		}
		FillingObj.gameObject.GetComponent<Image>().fillAmount = Temp;
	}
	void Update () {
		// Covers the 99% frame, e.g. Temp 0.99 gives 99, so the text reads 100% just before
		// loading.
		if(Temp1>98)
		{
			PercentText.text="100%";
		}
	}
}
