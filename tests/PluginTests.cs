/*
 * Covers the audio PlayMaker actions, the AdMob binding with its actions and sample GUI, the
 * Google player record and the touch pad. Actions are run by giving them a new Fsm and calling
 * OnEnter, and are judged by Finished and by the events sent to that Fsm. AdMob calls are checked
 * through the call log of one shared Java object that the binding reaches through the current
 * activity; each case clears that log and reads it back as Name(arguments) strings.
 */
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class PluginTests
{
	// The binding finds the activity's "mAdMob" object once, on first use, so it is put in place
	// before any test here uses the binding.
	static readonly AndroidJavaObject adMob = PutAdMobInPlace();

	static AndroidJavaObject PutAdMobInPlace()
	{
		Application.platform = RuntimePlatform.Android;
		AndroidJavaObject plugin = new AndroidJavaObject("AdMob");
		AndroidJavaObject activity = new AndroidJavaObject("Activity");
		activity.Set("mAdMob", plugin);
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").SetStatic("currentActivity", activity);
		return plugin;
	}

	public PluginTests()
	{
		// The AdMob object is shared by every case, so each case starts on Android with an empty
		// call log.
		Application.platform = RuntimePlatform.Android;
		adMob.calls.Clear();
	}

	static List<string> Calls()
	{
		return adMob.calls.ConvertAll(call => call.Key + "(" + string.Join(",", call.Value) + ")");
	}

	static T Enter<T>(T action) where T : FsmStateAction
	{
		// A fresh Fsm per entry means Events holds only what this run sent.
		action.Fsm = new Fsm();
		action.OnEnter();
		return action;
	}

	static T Action<T>() where T : FsmStateAction, new()
	{
		T action = new T();
		action.Reset();
		return action;
	}

	[Fact]
	public void PlayPlaysUnderTheOwnerAndFinishesWhenTheItemHasPlayed()
	{
		GameObject owner = new GameObject("Owner");
		Play play = Action<Play>();
		play.reference = "Click";
		play.worldPosition = new Vector3(1, 2, 3);
		play.parent = new FsmOwnerDefault { GameObject = owner };
		play.volume = 0.5f;
		play.delay = 0.25f;
		play.AudioCompletlyPlayedEvent = new FsmEvent("Played");
		Enter(play);

		AudioObject item = AudioController.playing[AudioController.playing.Count - 1];
		Assert.Same(owner.transform, item.transform.parent);
		Assert.Equal(new Vector3(1, 2, 3), item.transform.position);
		// The item keeps the action's volume and delay and starts at time 0.
		Assert.Equal(new[] { 0.5f, 0.25f, 0f }, new[] { item.volume, item.delay, item.startTime });
		Assert.False(play.Finished);
		// Stopping the item is what ends the action: it then sends AudioCompletlyPlayedEvent and
		// finishes.
		AudioController.Stop("Click", 0);
		Assert.Equal(new[] { "Played" }, play.Fsm.Events);
		Assert.True(play.Finished);

		play.AudioCompletlyPlayedEvent = null;
		// With no completion event there is nothing to wait for, so the action finishes on entry
		// and the sound keeps playing.
		Assert.True(Enter(play).Finished);
		Assert.True(AudioController.playing[AudioController.playing.Count - 1].isPlaying);
	}

	[Fact]
	public void PlayMusicReplacesTheMusicAndStopMusicEndsIt()
	{
		PlayMusic first = Action<PlayMusic>();
		first.reference = "Theme";
		first.worldPosition = Vector3.zero;
		first.AudioCompletlyPlayedEvent = new FsmEvent("Played");
		Enter(first);
		Assert.False(first.Finished);
		PlayMusic second = Action<PlayMusic>();
		second.reference = "Boss";
		second.worldPosition = Vector3.zero;
		second.parent = new FsmOwnerDefault { GameObject = new GameObject("Owner") };
		Assert.True(Enter(second).Finished);
		// Starting the new music ends the old one, which sends the first action its Played event.
		Assert.Equal(new[] { "Played" }, first.Fsm.Events);
		AudioObject boss = AudioController.playing.Find(item => item.audioID == "Boss");
		Assert.Equal(1f, boss.volume);

		StopMusic stop = Action<StopMusic>();
		stop.fadeOutLenght = 2f;
		Assert.True(Enter(stop).Finished);
		Assert.False(boss.isPlaying);
		// Entering first again gives it a new Fsm, so the single Played checked at the end comes
		// from this second run; StopMusic with nothing playing still finishes.
		Enter(first);
		AudioController.Stop("Theme", 0);
		Assert.True(first.Finished);
		Assert.True(Enter(Action<StopMusic>()).Finished);
		Assert.Equal(new[] { "Played" }, first.Fsm.Events);
	}

	[Fact]
	public void StopPauseAllAndUnpauseAllActAndFinish()
	{
		AudioObject item = AudioController.Play("Loop", Vector3.zero, null, 1, 0, 0);
		Assert.True(Enter(Action<PauseAll>()).Finished);
		Assert.True(item.isPaused);
		Assert.True(Enter(Action<UnpauseAll>()).Finished);
		Assert.False(item.isPaused);

		Stop stop = Action<Stop>();
		stop.reference = "Loop";
		Assert.True(Enter(stop).Finished);
		Assert.False(item.isPlaying);
	}

	[Fact]
	public void TheBindingCallsTheAdMobObjectAndLogsInDebug()
	{
		GoogleAdMobBinding.AdRequest();
		GoogleAdMobBinding.TestAdRequest();
		GoogleAdMobBinding.EnableAds();
		GoogleAdMobBinding.DisableAds();
		// The binding passes calls on under the Java object's names: Position becomes SetPosition
		// and Destory becomes Destroy.
		GoogleAdMobBinding.Position(49);
		GoogleAdMobBinding.AddTestDevice("device");
		GoogleAdMobBinding.StopLoading();
		GoogleAdMobBinding.Destory();
		// IsReady and IsRefreshing are calls on the object too; they report false here.
		Assert.False(GoogleAdMobBinding.IsReady());
		Assert.False(GoogleAdMobBinding.IsRefreshing());
		Assert.Equal(new[] { "AdRequest()", "TestAdRequest()", "EnableAds()", "DisableAds()", "SetPosition(49)", "AddTestDevice(device)", "StopLoading()", "Destroy()", "isReady()", "isRefreshing()" }, Calls());

		string printed = Host.Printed(() =>
		{
			GoogleAdMobBinding.SetDebug(true);
			GoogleAdMobBinding.Position(51);
			GoogleAdMobBinding.SetDebug(false);
		});
		// While debug is on, each call also prints its name and its arguments with their types.
		Assert.Contains("GoogleAdMobBinding::SetDebug with arguments [True(System.Boolean)].", printed);
		Assert.Contains("GoogleAdMobBinding::SetPosition with arguments [51(System.Int32)].", printed);
		// Turning debug off is still passed on as a call.
		Assert.Equal("SetDebug(False)", Calls()[Calls().Count - 1]);
	}

	[Fact]
	public void TheAdActionsRequestEnableAtTheirPositionAndDisable()
	{
		Assert.True(Enter(new AdRequest()).Finished);
		List<string> expected = new List<string> { "AdRequest()" };
		// Gravity value sent for each PositionType, in declaration order.
		int[] gravities = { 80, 17, 1, 16, 3, 0, 5, 48, 49 };
		for (int i = 0; i < gravities.Length; i++)
		{
			// Each enabled action calls EnableAds and then SetPosition with the gravity of its
			// position.
			EnableAds enable = new EnableAds { enable = true, position = (EnableAds.PositionType)i };
			Assert.True(Enter(enable).Finished);
			expected.Add("EnableAds()");
			expected.Add("SetPosition(" + gravities[i] + ")");
		}
		// Disabling calls DisableAds only, with no SetPosition.
		Enter(new EnableAds { enable = false, position = EnableAds.PositionType.Top });
		expected.Add("DisableAds()");

		Assert.Equal(expected, Calls());
	}

	[Fact]
	public void TheSampleGuiButtonsCallTheBinding()
	{
		GoogleAdMobSampleGUI gui = new GameObject("Sample").AddComponent<GoogleAdMobSampleGUI>();
		string[] buttons = { "Ad Request", "Test Ad Request", "EnableAds", "DisableAds", "Top & Left", "Top & Center", "Top & Right", "Bottom & Left", "Bottom & Center", "Bottom & Right" };
		foreach (string button in buttons)
		{
			GUI.Click(button);
			gui.gameObject.SendMessage("OnGUI");
		}

		// Each button makes one call, in button order; the six position buttons send their own
		// values.
		Assert.Equal(new[] { "AdRequest()", "TestAdRequest()", "EnableAds()", "DisableAds()", "SetPosition(51)", "SetPosition(49)", "SetPosition(53)", "SetPosition(83)", "SetPosition(81)", "SetPosition(85)" }, Calls());
	}

	[Fact]
	public void GooglePlayerReadsItsFieldsOrDefaults()
	{
		GooglePlayer player = new GooglePlayer();
		player.FromJSON(new Hashtable { { "playerId", "p1" }, { "displayName", "Ann" }, { "timestamp", 1234.0 } });
		// The timestamp arrives as a double and comes back as a long.
		Assert.Equal(new object[] { "p1", "Ann", 1234L }, new object[] { player.GetPlayerId(), player.GetDisplayName(), player.GetRetrievedTimestamp() });

		player.FromJSON(new Hashtable());
		// Missing fields fall back to empty strings and -1.
		Assert.Equal(new object[] { "", "", -1L }, new object[] { player.GetPlayerId(), player.GetDisplayName(), player.GetRetrievedTimestamp() });
	}

	[Fact]
	public void UITablePadReportsPressesAndDragsFromThePressPoint()
	{
		UITablePad pad = new GameObject("Pad").AddComponent<UITablePad>();
		List<string> events = new List<string>();
		pad.E_PadPress += pressed => events.Add("press " + pressed);
		pad.E_PadDrag += (x, y) => events.Add(x + "," + y);
		UICamera.currentTouch.pos = new Vector2(100, 50);
		pad.OnPress(true);
		UICamera.currentTouch.pos = new Vector2(90, 80);
		// From the press point the touch moved 90 - 100 = -10 and 80 - 50 = 30, the same as the
		// delta passed to OnDrag, so either gives the reported -10,30.
		pad.gameObject.SendMessage("OnDrag", new Vector2(-10, 30));

		Assert.Equal(new[] { "press True", "-10,30" }, events);
	}
}
