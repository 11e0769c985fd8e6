/*
 * Drives the src scripts through Program.Run with the commands a user types, then reads objects
 * through Engine, saved values through PlayerPrefs and stub messages from the captured console.
 * That state is static and shared, so the constructor resets it and every test opens with a load.
 * A load lands at the end of its frame and the new scene's Start runs in the next one, so a second
 * command is needed before started state can be checked.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a feature of the scripts, each driving the host's commands as a user types them.</summary>
public class JobTests {
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		// Console.SetOut is process-wide, so this writer catches the stubs' messages for the
		// asserts.
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Loading.LevelToLoad = null;
		Engine.quit = false;
	}

	static void Run(params string[] lines) { foreach (var line in lines) Program.Run(line); }
	/// <summary>
	/// Engine.Find also returns inactive objects, so activeSelf can be checked on hidden ones.
	/// </summary>
	static GameObject Obj(string name) { return Engine.Find(name); }
	static float X(string name) { return Obj(name).transform.position.x; }
	static float QuitY() { return Obj("QuitOBj").transform.localPosition.y; }

	[Fact]
	public void Boot_fills_the_bar_then_loads_the_menu()
	{
		// wait 5.6 is 336 frames: the bar is full but the scene is still Loading, and 0.2 seconds
		// later it is Menu.
		Run("load Loading", "wait 5.6");
		Assert.Equal("Loading", Engine.scene);
		Assert.Equal("100%", Obj("PercentText").GetComponent<Text>().text);
		Assert.Equal(1f, Obj("FillingObj").GetComponent<Image>().fillAmount);
		Assert.True(PlayerPrefs.HasKey("TotalScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Run("wait 0.2");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void Menu_parks_the_quit_prompt_which_Escape_No_and_Yes_work()
	{
		// show supplies the frame in which the new menu's Start runs.
		Run("load Menu", "show");
		Assert.Equal(1000, QuitY());
		Assert.Contains("Ads: asked for the Menu page", output.ToString());
		// The prompt is still parked 0.4 seconds after Escape and in place by 0.6, so it arrives
		// between them; a second Escape parks it at once.
		Run("key Escape", "wait 0.4");
		Assert.Equal(1000, QuitY());
		Run("wait 0.2");
		Assert.Equal(0, QuitY());
		Run("key Escape");
		Assert.Equal(1000, QuitY());
		Run("key Escape", "wait 0.6", "click No");
		Assert.Equal(1000, QuitY());
		Run("click Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Menu_buttons_load_their_scenes()
	{
		foreach (var (button, scene) in new[] { ("Play", "LevelSelection"), ("Settings", "Settings"), ("Store", "Store") })
		{
			Run("load Menu", "click " + button);
			Assert.Equal(scene, Engine.scene);
		}
	}

	[Fact]
	public void Menu_services_reach_the_store_page_game_services_and_sharing()
	{
		// The first click's frame runs the menu's Start before the click, so no show is needed.
		Run("load Menu", "click MoreGames", "click Achievement", "click LeaderBoarrd", "click FbShare");
		var o = output.ToString();
		Assert.Contains("OpenURL: market://search?q=pub:Sample Studio", o);
		Assert.Contains("Achievements: game services are not signed in", o);
		Assert.Contains("LeaderBoards: game services are not signed in", o);
		Assert.Contains("FbShare: sharing is not available here", o);
	}

	[Fact]
	public void Level_picker_opens_on_the_world_of_the_highest_unlocked_level()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 10);
		Run("load LevelSelection", "show");
		// Level 10 is index 9, in column 9 / 4 = 2, so the camera opens at 22 * 2 = 44.
		Assert.Equal(44, X("Main Camera"));
		for (int i = 1; i <= 16; i++) Assert.Equal(i > 10, Obj("Lock" + i).activeSelf);
		Assert.Equal(10, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.Equal(800, Obj("BlackImage").GetComponent<GUITexture>().pixelInset.height);
		Assert.Contains("Ads: asked for the LvlSelection page", output.ToString());

		PlayerPrefs.DeleteAll();
		Run("load LevelSelection", "show");
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.Equal(0, X("Main Camera"));
		Assert.Equal(2.14f, X("Level1"));
		Assert.False(Obj("LeftBtn").activeSelf);
		Assert.True(Obj("RightBtn").activeSelf);
	}

	[Fact]
	public void Arrows_move_the_camera_a_world_after_the_fade_within_worlds_1_to_4()
	{
		Run("load LevelSelection", "click Left", "wait 1.1");
		Assert.Equal(0, X("Main Camera"));
		// 0.9 seconds after Right the screen is faded to 0.7 with the camera unmoved; by 1.1 it is
		// one world on, at 22, and the fade is cleared.
		Run("click Right", "wait 0.9");
		Assert.Equal(0, X("Main Camera"));
		Assert.Equal(0.7f, Obj("BlackImage").GetComponent<GUITexture>().color.a);
		Run("wait 0.2");
		Assert.Equal(22, X("Main Camera"));
		Assert.Equal(0f, Obj("BlackImage").GetComponent<GUITexture>().color.a);
		Assert.True(Obj("LeftBtn").activeSelf);

		PlayerPrefs.SetInt("UnlockedLevels", 16);
		Run("load LevelSelection", "click Right", "wait 1.1");
		Assert.Equal(66, X("Main Camera"));
		Assert.False(Obj("RightBtn").activeSelf);
	}

	[Fact]
	public void A_tap_on_an_unlocked_level_goes_through_loading_to_vehicle_selection()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 3);
		// Level4 is locked with three unlocked, so the tap leaves the scene and SelectedLevel
		// unchanged.
		Run("load LevelSelection", "tap Level4");
		Assert.Equal("LevelSelection", Engine.scene);
		Assert.Equal(3, PlayerPrefs.GetInt("SelectedLevel"));
		Run("tap Level2");
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
		Assert.Equal("Loading", Engine.scene);
		Run("wait 6");
		Assert.Equal("VehicleSel", Engine.scene);
	}

	[Fact]
	public void Back_loads_the_menu()
	{
		Run("load LevelSelection", "click BackBtn");
		Assert.Equal("Menu", Engine.scene);
	}

	[Fact]
	public void Unlock_all_levels_is_not_bought_and_unlocks_nothing()
	{
		Run("load LevelSelection", "click UnlockAllLevels");
		// The store stub always reports failure, so the default of 1 stays.
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
		Assert.Contains("Store: item 2 not bought", output.ToString());
	}

	[Fact]
	public void Pickups_are_counted_and_hidden_until_the_target_and_Destroy_hides_its_parent()
	{
		Ontrig.CollectedCount = 5;
		PlayerPrefs.SetInt("CanLevelCompPonitsLevel", 1);
		Run("load Level", "touch Coin1", "touch Coin2");
		Assert.Equal("2", Obj("CollectedText").GetComponent<Text>().text);
		Assert.False(Obj("Coin1").activeSelf);
		// The flag is 0 after two of the three targeted pickups and 1 after the third.
		Assert.Equal(0, PlayerPrefs.GetInt("CanLevelCompPonitsLevel"));
		Run("touch Coin3");
		Assert.Equal(1, PlayerPrefs.GetInt("CanLevelCompPonitsLevel"));
		Run("touch Crate");
		Assert.False(Obj("Barrier").activeSelf);
	}
}
