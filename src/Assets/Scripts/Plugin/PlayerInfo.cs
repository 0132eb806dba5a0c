namespace BrivaRex
{
    /// <summary>
    /// The player's information, held by the PluginManager.
    /// </summary>
    public class PlayerInfo
    {
    }
}
