/// <summary>
/// How a state is entered or left; CloseUI is its sole value.
/// </summary>
public enum EnterExitState
{
    CloseUI,
}
