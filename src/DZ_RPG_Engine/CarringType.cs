namespace DZ_RPG_Engine
{
    /// <summary>
    /// Carrying slots. The hand slots keep the numbers of the same names in TakingTypes, which is
    /// cast to this type.
    /// </summary>
    public enum CarringType
    {
        inRightHand = 1,
        inLeftHand = 2,
        inBothHands = 3,
        onLeftBelt = 5,
        onSpineLeftToRight,
        onSpineRightToLeft
    }
}
