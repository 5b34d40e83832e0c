/// <summary>
/// The login reply side. ServerListClass.serverState as Login_Main_UIView reads it: 1 fixing,
/// 2 special, 3 hot, 4 new, 5 help message, 6 good (0 shows no tag); a closed server is not listed.
/// </summary>
public abstract class AbstractS2C_Login
{
    public enum eServerState
    {
        Fixing = 1,
        HelpMessage = 5,
        Close = 7,
    }
}
