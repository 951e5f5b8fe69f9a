/*
 * A PlayMaker action that either turns ads on and places them, or turns them off, depending on the
 * enable flag. When enabled, the position field is mapped to one of the binding's GRAVITY_
 * constants and passed to Position after EnableAds. The action runs once on state entry and
 * finishes in the same frame on both branches.
 */
using HutongGames.PlayMaker;

[HutongGames.PlayMaker.ActionCategory("AdMob")]
public class EnableAds : HutongGames.PlayMaker.FsmStateAction
{
    [RequiredField]
    public HutongGames.PlayMaker.FsmBool enable;
    public PositionType position;

    /// <summary>
    /// Each member maps to exactly one GRAVITY_ constant in the switch below. Unity stores enum
    /// fields by their integer value, so renumbering these would change positions already chosen on
    /// existing actions.
    /// </summary>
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
            GoogleAdMobBinding.EnableAds();

            // Default and any value outside the enum both leave gravity at GRAVITY_DEFAULT.
            int gravity = GoogleAdMobBinding.GRAVITY_DEFAULT;
            switch (position)
            {
                case PositionType.Bottom:
                    gravity = GoogleAdMobBinding.GRAVITY_BOTTOM;
                    break;
                case PositionType.Center:
                    gravity = GoogleAdMobBinding.GRAVITY_CENTER;
                    break;
                case PositionType.Center_Horizontal:
                    gravity = GoogleAdMobBinding.GRAVITY_CENTER_HORIZONTAL;
                    break;
                case PositionType.Center_Vertical:
                    gravity = GoogleAdMobBinding.GRAVITY_CENTER_VERTICAL;
                    break;
                case PositionType.Left:
                    gravity = GoogleAdMobBinding.GRAVITY_LEFT;
                    break;
                case PositionType.No:
                    gravity = GoogleAdMobBinding.GRAVITY_NO_GRAVITY;
                    break;
                case PositionType.Right:
                    gravity = GoogleAdMobBinding.GRAVITY_RIGHT;
                    break;
                case PositionType.Top:
                    gravity = GoogleAdMobBinding.GRAVITY_TOP;
                    break;
                case PositionType.Default:
                    gravity = GoogleAdMobBinding.GRAVITY_DEFAULT;
                    break;
            }

            // Position is only called on the enable branch and always after EnableAds; for
            // example, Top sends GRAVITY_TOP.
            GoogleAdMobBinding.Position(gravity);
        }
        else
        {
            // No position is sent here, so the position field has no effect when enable is false.
            GoogleAdMobBinding.DisableAds();
        }

        Finish();
    }
}
