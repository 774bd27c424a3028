using TvLibrary;

namespace TvServerPlugin
{
    /// <summary>
    /// The class the TV server creates and starts; starting it loads the settings.
    /// </summary>
    public class Plugin : ITvServerPlugin
    {
        public void Start()
        {
            Settings.LoadSettings();
        }
    }
}
