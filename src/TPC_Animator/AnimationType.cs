namespace TPC_Animator
{
    /// <summary>
    /// The animation states; the int of each goes to the Animator's "AnimationNum".
    /// </summary>
    public enum AnimationType
    {
        landingIdleHard,
        jumpIdle,
        jumpRunLU,
        jumpRunRU,
        falling,
        climbingHumanStay,
        climbingHumanUp,
        climbingHumanUpFromStay
    }
}
