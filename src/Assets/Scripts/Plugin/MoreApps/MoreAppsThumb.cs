namespace BrivaRex.MoreApps
{
    /// <summary>
    /// The more-apps thumb; moreAppsClose is raised when the more-apps view closes.
    /// </summary>
    public class MoreAppsThumb
    {
        /// <summary>
        /// This is a plain field: setting it raises nothing, so readers must poll it.
        /// </summary>
        public bool moreAppsClose;
    }
}
