/*
 * Checks the game's systems one component at a time, most started by Host.Start on an object whose
 * FSM sits in Listener. Results are read from component fields, FSM variables and events,
 * PlayMaker globals, PlayerPrefs and the audio volume. Time is driven by setting Time.time or
 * Time.deltaTime and sending Update by hand, and the constructor clears saved prefs and resets the
 * clock so no case sees another's state.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class SystemTests
{
	class Receiver : MonoBehaviour
	{
		public int calls;
		/// <summary>
		/// Counts the time-over message that TimeSystem sends by name.
		/// </summary>
		void OnTimeOver() { calls++; }
	}

	public SystemTests()
	{
		PlayerPrefs.DeleteAll();
		Time.time = 0;
	}

	[Fact]
	public void ComboCountsHitsWithinComboTimeAndEndsAfterIt()
	{
		ComboSystem combo = Host.Start<ComboSystem>();
		FsmInt count = Host.Fsm(combo).Variables.GetFsmInt("Combo / Count");

		combo.Combo();
		Assert.Equal(1, count.Value);
		Time.time = 0.8f;
		combo.Combo();
		Assert.Equal(2, count.Value);
		// The last hit was at 0.8, so 0.9 s later the combo is still alive and no End is sent; at
		// 1.9, 1.1 s after it, the combo ends.
		Time.time = 1.7f;
		combo.gameObject.SendMessage("Update");
		Assert.Equal(new[] { "Combo / Begin", "Combo / Combo" }, Host.Fsm(combo).Events);

		Time.time = 1.9f;
		combo.gameObject.SendMessage("Update");
		Assert.Equal("Combo / End", Host.Fsm(combo).Events[2]);
		Assert.Equal(1, combo.GetCombo());
		Assert.Equal(1, count.Value);
	}

	[Fact]
	public void ScoreAddsBlocksTimesComboAndBonusesByMatchCount()
	{
		ScoreSystem score = Host.Start<ScoreSystem>();
		Assert.Equal(new[] { "Score / Update" }, Host.Fsm(score).Events);
		score.mBlockScore = 10;
		score.mComboSystem = Host.Start<ComboSystem>();
		score.mComboSystem.nCombo = 3;
		PlayMakerGlobals.Instance.Variables.FindFsmInt("Data / Match Count").Value = 8;

		score.AddScore();
		// Block score times combo: 10 * 3 = 30.
		Assert.Equal(30, score.nScore);
		score.AddBonusScore();

		// The bonus for a match count of 8 adds 40, giving 70, and the last acquired score records
		// that 40.
		Assert.Equal(70, Host.Fsm(score).Variables.GetFsmInt("Score / Score (Int)").Value);
		Assert.Equal("70", Host.Fsm(score).Variables.GetFsmString("Score / Score (String)").Value);
		Assert.Equal(40, score.nLastAcquireScore);
	}

	[Fact]
	public void BonusCountsUntilReset()
	{
		BonusSystem bonus = Host.Start<BonusSystem>();
		bonus.AddBonus();
		bonus.AddBonus();
		Assert.Equal(2, bonus.GetBonus());
		bonus.Reset();
		Assert.Equal(0, bonus.GetBonus());
	}

	[Fact]
	public void TimeCountsDownTicksAndEndsOnce()
	{
		// Built by hand rather than through Host.Start so the bar, receiver and lifespans are set
		// before Start runs.
		GameObject go = new GameObject("Time");
		PlayMakerFSM fsm = go.AddComponent<PlayMakerFSM>();
		fsm.Fsm.ActiveStateName = "Listener";
		TimeSystem time = go.AddComponent<TimeSystem>();
		time.mLifeSpan = 60;
		time.mMaxLifeSpan = 60;
		time.TimeBar = new GameObject("Bar").AddComponent<UISprite>();
		time.TimeBar.transform.localScale = new Vector3(200, 10);
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		time.EventReciver = receiver.gameObject;
		time.eventTimeOver = "OnTimeOver";
		go.SendMessage("Start");

		Time.deltaTime = 15;
		go.SendMessage("Update");
		Assert.Equal(45, time.mLeftTime);
		// After 15 s of 60, 45 are left: the 200-wide bar scales to 150, the left scalar is 45 /
		// 60 = 0.75, the elapsed scalar 0.25 and the elapsed time 15.
		Assert.Equal(150, time.TimeBar.transform.localScale.x);
		Assert.Equal(0.75f, fsm.FsmVariables.GetFsmFloat("Data (Float) / LeftTimeScalar").Value);
		Assert.Equal(0.25f, fsm.FsmVariables.GetFsmFloat("Data (Float) / HeadTimeScalar").Value);
		Assert.Equal(15, fsm.FsmVariables.GetFsmFloat("Data (Float) / HeadTime").Value);
		Assert.Equal("15", fsm.FsmVariables.GetFsmString("Data (String) / HeadTime").Value);
		time.AddTime(30);
		// 45 + 30 would be 75, but the time is held at mMaxLifeSpan, 60.
		Assert.Equal(60, time.LeftTime);
		fsm.Fsm.ActiveStateName = "Pause";
		go.SendMessage("Update");
		// Two ticks are recorded after two Updates and one AddTime, the second Update run in the
		// Pause state.
		Assert.Equal(new[] { "TimeSystem / TimeTick", "TimeSystem / TimeTick" }, fsm.Fsm.Events);

		fsm.Fsm.ActiveStateName = "Listener";
		Time.deltaTime = 60;
		go.SendMessage("Update");
		// 60 s more runs the clock out: TimeOver goes to the FSM and once by name to the receiver,
		// the bar is hidden and the component disabled.
		Assert.Equal("TimeSystem / TimeOver", fsm.Fsm.Events[2]);
		Assert.Equal(1, receiver.calls);
		Assert.False(time.TimeBar.gameObject.activeSelf);
		Assert.False(time.enabled);

		time.ResetSystem();
		// ResetSystem undoes both.
		Assert.True(time.enabled);
		Assert.True(time.TimeBar.gameObject.activeSelf);
	}

	[Fact]
	public void RankKeepsTheHighestScoresAndSurvivesASave()
	{
		RankSystem rank = Host.Start<RankSystem>();
		rank.registryHighScoreCount = 20;
		rank.NewRankScore();
		// NewRankScore fills registryHighScoreCount slots with 0.
		Assert.Equal(new int[20], rank.data.RankScoreList);

		rank.RegistryRankScore(120);
		rank.RegistryRankScore(85);
		rank.RegistryRankScore(300);
		rank.RegistryRankScore(85);
		int[] expected = new int[20];
		new[] { 300, 120, 85, 85 }.CopyTo(expected, 0);
		// Scores are kept in descending order with duplicates, unused slots staying 0.
		Assert.Equal(expected, rank.data.RankScoreList);
		rank.SaveRankScoreList();
		rank.NewRankScore();
		rank.LoadRankScoreList();
		// Saving, clearing, loading and sorting gives the same list back.
		rank.SortHighScoreList();

		Assert.Equal(expected, rank.data.RankScoreList);
	}

	[Fact]
	public void PlayerInfoKeepsTheBestScoreAndSurvivesASave()
	{
		PlayerInfo info = Host.Start<PlayerInfo>();
		info.LoadInfo();
		info.Score = 100;
		Assert.True(info.bNewRecord);
		info.Score = 100;
		// Only a score above the best is a new record; an equal one is not, and a lower one leaves
		// the best at 100.
		Assert.False(info.bNewRecord);
		info.Score = 80;
		Assert.Equal(100, info.BestScore);

		info.SaveInfo();
		info.NewInfo();
		Assert.Equal(0, info.BestScore);
		info.LoadInfo();
		Assert.Equal(100, info.BestScore);
	}

	[Fact]
	public void OptionSettingTogglesAndRemembersTheMusic()
	{
		OptionSetting option = Host.Start<OptionSetting>();
		// Start puts the object into the global Option Setting variable.
		Assert.Same(option.gameObject, PlayMakerGlobals.Instance.Variables.GetFsmGameObject("Option Setting").Value);
		Assert.Equal(1f, AudioController.GetGlobalVolume());

		option.ToggleMusic();
		Assert.True(AudioController.GetGlobalVolume() < 0.001f);
		AudioController.SetGlobalVolume(1);
		// A new OptionSetting reads the saved Musicable flag on Start and mutes again, although
		// the volume was set back to 1.
		Host.Start<OptionSetting>();

		Assert.Equal("False", PlayerPrefs.GetString("Musicable", ""));
		Assert.True(AudioController.GetGlobalVolume() < 0.001f);
	}

	[Fact]
	public void ConsoleWritesTheTypedLevelAndPlays()
	{
		global::Console console = Host.Start<global::Console>();
		FsmInt level = PlayMakerGlobals.Instance.Variables.FindFsmInt("GameInfo / Current Level");
		List<int> levels = new List<int>();
		foreach (string typed in new[] { "5", "", "x", "500" })
		{
			GUI.Type(typed);
			console.gameObject.SendMessage("OnGUI");
			levels.Add(level.Value);
		}
		// The typed number becomes the level less one, capped at 99, so 500 gives 99; empty or
		// non-numeric text gives 0.
		Assert.Equal(new[] { 4, 0, 0, 99 }, levels);

		GUI.Click("Play");
		console.gameObject.SendMessage("OnGUI");
		// Play loads LoadingScene.
		Assert.Equal("LoadingScene", Application.loadedLevelName);
	}
}
