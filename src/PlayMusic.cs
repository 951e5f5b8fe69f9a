using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("Audio Toolkit")]
[Tooltip("Play Music an Audio item. Optionnaly send an event when autio item finished playing")]
public class PlayMusic : FsmStateAction
{
	[RequiredField]
	public FsmString reference; //the reference key of the Sound Item
	public FsmVector3 worldPosition; //the position where the audio item will start playing
	public FsmOwnerDefault parent; //the parent of the SoundItem
    public FsmFloat volume;
    public FsmFloat delay;
    public FsmFloat startTime;
	public FsmEvent AudioCompletlyPlayedEvent; //The event triggered when the SoundItem finished playing
	AudioObject audioObj; //the item playing, unhooked on exit


	public override void Reset()
    {
        reference = null;
        worldPosition = null;
        parent = null;
        volume = 1;
        delay = 0;
        startTime = 0;
        AudioCompletlyPlayedEvent = null;
    }

	public override void OnEnter()
	{
		GameObject parentGo = base.Fsm.GetOwnerDefaultTarget(parent); //Get the GameObject of the targeted FSM

		if(parentGo == null) //if there is not parent then play the audio item without any parent
		{
			audioObj = AudioController.PlayMusic(reference.Value,worldPosition.Value,null,volume.Value,delay.Value, startTime.Value); //Play the Sound item
			// With no AudioObject returned there is nothing to hook, so the action finishes at
			// once and the end event is never sent.
			if(AudioCompletlyPlayedEvent != null && audioObj != null) //if I want to catch the event
			{
				audioObj.completelyPlayedDelegate = OnAudioCompleteleyPlayed;	//register the method to call at the end of the playback
			}else //otherwise 
			{
				Finish();
			}

		}else //else play the audio item on the targeted FSM
		{
			audioObj = AudioController.PlayMusic(reference.Value,worldPosition.Value,parentGo.transform,volume.Value,delay.Value, startTime.Value); //Play the Sound item
			if(AudioCompletlyPlayedEvent != null && audioObj != null)
			{
					audioObj.completelyPlayedDelegate = OnAudioCompleteleyPlayed;	//idem
			}else
			{
				Finish();
			}

		}

	}

	public override void OnExit()
	{
		if(audioObj != null) //leaving before the end of the playback: no event afterwards
		{
			audioObj.completelyPlayedDelegate = null;
		}
	}

	/// <summary>
	/// Runs from the AudioObject's end-of-playback callback, after OnEnter has returned; the event
	/// is raised before Finish.
	/// </summary>
	private void OnAudioCompleteleyPlayed(AudioObject audioObj)
	{
		Debug.Log("Finished playing " + audioObj.audioID + " with clip " + audioObj.audio.clip.name);
		Fsm.Event(AudioCompletlyPlayedEvent);
		Finish();

	}
}
