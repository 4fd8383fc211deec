/// <summary>
/// Tells whether a store item unlocks a game mode or a theme.
/// </summary>
public enum StoreItemType
{
    GAMEMODE,
    THEME
}
