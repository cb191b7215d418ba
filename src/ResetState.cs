/// <summary>
/// What the game returns to after the countdown or a closed panel.
/// </summary>
public enum ResetState
{
    Normal,
    PAUSE,
    REBORN,
    SHOP
}
