// Stand-in for the game's ads, in-app store and game-services manager: ads, billing and sign-in are not rebuilt here.
using System;

public class AdManager {
	public static AdManager instance = new AdManager();
	public enum PageType { Menu, LvlSelection }
	public void RunActions(PageType page, int a, int b) { Console.WriteLine("Ads: asked for the " + page + " page"); }
	/// <summary>There is no store here: nothing is ever bought.</summary>
	public void BuyItem(int item, bool consume, Action<bool> done)
	{
		Console.WriteLine("Store: item " + item + " not bought");
		done?.Invoke(false);
	}
	public void ShowAchievements() { Console.WriteLine("Achievements: game services are not signed in"); }
	public void ShowLeaderBoards() { Console.WriteLine("LeaderBoards: game services are not signed in"); }
}
