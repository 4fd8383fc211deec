/// <summary>
/// Six named constants, one for each kind of party game.
/// </summary>
public enum GameType
{
    CHARADES,
    MILLION,
    THREEINFIVE,
    WOULDYOURATHER,
    DRINKIF,
    HUMDINGER
}
