/*
 * PlayMaker action that stops the music through AudioController, passing a fade-out length when
 * one is set, then finishes immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("Audio Toolkit")]
public class StopMusic : FsmStateAction
{
    public FsmFloat fadeOutLenght;

    public override void Reset()
    {
         fadeOutLenght = null;
    }

    public override void OnEnter()
    {
        // Reset leaves this null, which selects the overload without a fade length.
        if (fadeOutLenght != null)
            AudioController.StopMusic(fadeOutLenght.Value);
        else
            AudioController.StopMusic();

        Finish();


    }

    

}
