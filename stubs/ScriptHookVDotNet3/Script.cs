// Plain stand-in for ScriptHookVDotNet's Script: the host creates the script and runs its frames.
using System;
using System.IO;
using System.Windows.Forms;

namespace GTA
{
    public abstract class Script
    {
        protected Script()
        {
            Settings = ScriptSettings.Load(Path.Combine("scripts", GetType().Assembly.GetName().Name + ".ini"));
        }

        public ScriptSettings Settings { get; }

        public event EventHandler Tick;

#pragma warning disable CS0067 // this host has no keyboard of its own
        public event KeyEventHandler KeyDown;
#pragma warning restore CS0067

        // The host's part: one frame of the game.
        public void RunFrame()
        {
            Tick?.Invoke(this, EventArgs.Empty);
            Game.EndFrame();
        }
    }
}
