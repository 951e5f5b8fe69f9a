/*
 * A PlayMaker action that stops the Audio Toolkit item named by reference, passing the fade
 * length, then finishes immediately.
 */
using HutongGames.PlayMaker;

[HutongGames.PlayMaker.ActionCategory("Audio Toolkit")]
public class Stop : FsmStateAction
{
    [RequiredField]
    public FsmString reference;
    public FsmFloat fadeOutLenght;

    public override void Reset()
    {
        this.reference = null;
        // Reset sets the fade length to -1, while the pause actions default to 0.
        this.fadeOutLenght = -1f;
    }

    public override void OnEnter()
    {
        AudioController.Stop(this.reference.Value, this.fadeOutLenght.Value);
        base.Finish();
    }
}
