/// <summary>
/// Asks the AdMob binding for an ad request, then finishes the action right away.
/// </summary>
[HutongGames.PlayMaker.ActionCategory("AdMob")]
public class AdRequest : HutongGames.PlayMaker.FsmStateAction
{

    public override void OnEnter()
    {
        GoogleAdMobBinding.AdRequest();
        Finish();
    }
}
