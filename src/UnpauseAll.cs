/*
 * A PlayMaker action that unpauses all Audio Toolkit audio with the given fade length, then
 * finishes immediately.
 */
using HutongGames.PlayMaker;

[HutongGames.PlayMaker.ActionCategory("Audio Toolkit")]
public class UnpauseAll : FsmStateAction
{
    [RequiredField]
    public FsmFloat fadeOutLenght;

    public override void Reset()
    {
        this.fadeOutLenght = 0f;
    }

    public override void OnEnter()
    {
        AudioController.UnpauseAll(this.fadeOutLenght.Value);
        base.Finish();
    }
}
