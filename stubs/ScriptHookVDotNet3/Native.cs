// Plain stand-in for ScriptHookVDotNet's native calls: only the natives that Car Heist V calls.
namespace GTA.Native
{
    public enum Hash
    {
        BEGIN_TEXT_COMMAND_DISPLAY_HELP,
        ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME,
        END_TEXT_COMMAND_DISPLAY_HELP,
        SET_VEHICLE_DOORS_LOCKED
    }

    public static class Function
    {
        private static readonly UI.OnScreen help = new UI.OnScreen("Help: ");
        private static string helpText;

        /// <summary>
        /// Hashes other than these four do nothing here; ScriptHookVDotNet passes any hash on to
        /// the game's native.
        /// </summary>
        public static void Call(Hash hash, params object[] arguments)
        {
            switch (hash)
            {
                case Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP:
                    helpText = "";
                    break;
                case Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME:
                    helpText += arguments[0];
                    break;
                case Hash.END_TEXT_COMMAND_DISPLAY_HELP:
                    help.Show(helpText);
                    break;
                case Hash.SET_VEHICLE_DOORS_LOCKED:
                    ((Vehicle)arguments[0]).LockStatus = (int)arguments[1];
                    break;
            }
        }
    }
}
