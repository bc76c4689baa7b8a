/// <summary>
/// Kinds of game state; each state object reports one of these in its state field.
/// </summary>
public enum State
{
    Menu,
    Category,
    Bet,
    Race,
    DailyReward,
}
