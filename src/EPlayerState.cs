/// <summary>
/// The player's state: normal, or dodging in ghost form.
/// </summary>
public enum EPlayerState
{
    Normal,
    Dodge
}
