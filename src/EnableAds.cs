using HutongGames.PlayMaker;

[HutongGames.PlayMaker.ActionCategory("AdMob")]
public class EnableAds : HutongGames.PlayMaker.FsmStateAction
{
    [RequiredField]
    public HutongGames.PlayMaker.FsmBool enable;
    /// <summary>
    /// Only used when enable is true. Disabling ignores it.
    /// </summary>
    public PositionType position;

    public enum PositionType
    {
        Bottom = 0,
        Center = 1,
        Center_Horizontal = 2,
        Center_Vertical = 3,
        Left = 4,
        No = 5,
        Right = 6,
        Top = 7,

        Default = 8
    }

    public override void OnEnter()
    {
        if (enable.Value)
        {
            // Position is applied after enabling on every entry, so each enable call needs the
            // intended position set again.
            GoogleAdMobBinding.EnableAds();

            // Default and any value outside the enum both leave gravity at 49.
            int gravity = 49;
            switch (position)
            {
                case PositionType.Bottom:
                    gravity = 80;
                    break;
                case PositionType.Center:
                    gravity = 17;
                    break;
                case PositionType.Center_Horizontal:
                    gravity = 1;
                    break;
                case PositionType.Center_Vertical:
                    gravity = 16;
                    break;
                case PositionType.Left:
                    gravity = 3;
                    break;
                case PositionType.No:
                    gravity = 0;
                    break;
                case PositionType.Right:
                    gravity = 5;
                    break;
                case PositionType.Top:
                    gravity = 48;
                    break;
                case PositionType.Default:
                    gravity = 49;
                    break;
            }

            GoogleAdMobBinding.Position(gravity);
        }
        else
        {
            GoogleAdMobBinding.DisableAds();
        }

        Finish();
    }
}
