/*
 * Counts trigger hits on "Collectable" objects into the static CollectedCount, which every
 * instance shares, and shows it in the UI text. Once the count reaches TargetCount, it writes a
 * PlayerPrefs flag that Start cleared. "Destroy" hits disable the parent object.
 */
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class Ontrig: MonoBehaviour {

	void Start()
	{
		CollectedCount = 0;
		PlayerPrefs.SetInt ("CanLevelCompPonitsLevel",0);
	}
	public static int CollectedCount;
	public Text CollectedObjetext;
	public int TargetCount;
	void Update()
	{
		CollectedObjetext.text=CollectedCount.ToString();
		// With TargetCount 0, the flag is set on the first frame.
		if(CollectedCount>=TargetCount)
		{
			PlayerPrefs.SetInt ("CanLevelCompPonitsLevel",1);
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Collectable")
		{
			Debug.Log ("Collected");
			CollectedCount++;
			// Disabling the collectable stops it from being counted twice.
			other.gameObject.SetActive(false);
		}
		if(other.gameObject.tag=="Destroy")
		{
			other.gameObject.transform.parent.gameObject.SetActive(false);
		}
	
	}
}
