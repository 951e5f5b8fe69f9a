/*
 * A PlayMaker action that pauses all Audio Toolkit audio using the given fade length, then
 * finishes immediately.
 */
using HutongGames.PlayMaker;

[HutongGames.PlayMaker.ActionCategory("Audio Toolkit")]
public class PauseAll : FsmStateAction
{
    [RequiredField]
    public FsmFloat fadeOutLenght;

    public override void Reset()
    {
        this.fadeOutLenght = 0f;
    }

    public override void OnEnter()
    {
        AudioController.PauseAll(this.fadeOutLenght.Value);
        base.Finish();
    }
}
