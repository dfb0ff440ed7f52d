// Plain stand-in for ScriptHookVDotNet's on-screen text: prints what the player would see.
using System;

namespace GTA.UI
{
    public static class Notification
    {
        public static void Show(string message)
        {
            Console.WriteLine("Notification: " + message);
        }
    }

    public static class Screen
    {
        private static readonly OnScreen subtitle = new OnScreen("Subtitle: ");

        public static void ShowSubtitle(string message, int duration)
        {
            subtitle.Show(message);
        }
    }

    // Text that the script draws again each frame: printed when it appears or changes.
    internal sealed class OnScreen
    {
        private readonly string label;
        private string text;
        private int shownAt = -2 * Game.FrameTime;

        internal OnScreen(string label)
        {
            this.label = label;
        }

        internal void Show(string message)
        {
            if (message != text || shownAt < Game.GameTime - Game.FrameTime)
            {
                Console.WriteLine(label + message);
            }
            text = message;
            shownAt = Game.GameTime;
        }
    }
}
