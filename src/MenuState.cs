/// <summary>
/// The home screen's open panel, which the back button closes.
/// </summary>
public enum MenuState
{
    home,
    minionDetail,
    skillDetail,
}
