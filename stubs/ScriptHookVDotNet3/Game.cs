// Plain stand-in for GTA V's game state: the player, the controls pressed this frame and the game time.
// No AI, physics or police: the host sets those values.
using System;
using System.Collections.Generic;
using GTA.Math;

namespace GTA
{
    public enum Control
    {
        Context,
        FrontendUp,
        FrontendDown,
        FrontendAccept,
        FrontendCancel,
        Phone,
        PhoneUp,
        PhoneDown,
        PhoneSelect,
        PhoneCancel
    }

    public static class Game
    {
        public const int FrameTime = 50;

        private static readonly HashSet<Control> pressed = new HashSet<Control>();

        public static Player Player { get; } = new Player();

        public static int GameTime { get; private set; }

        public static bool IsControlJustPressed(Control control)
        {
            return pressed.Contains(control);
        }

        // The host's part: the player presses a control in the next frame.
        public static void Press(Control control)
        {
            pressed.Add(control);
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            GameTime += FrameTime;
        }
    }

    public sealed class Player
    {
        private int wantedLevel;
        private int money;

        public Player()
        {
            Character = new Ped(new Model(0), new Vector3(0f, 0f, 0f));
            World.Entities.Add(Character);
        }

        public Ped Character { get; }

        public int WantedLevel
        {
            get { return wantedLevel; }
            set { Change(ref wantedLevel, value, "Wanted level: "); }
        }

        public int Money
        {
            get { return money; }
            set { Change(ref money, value, "Money: $"); }
        }

        private static void Change(ref int field, int value, string label)
        {
            if (value != field)
            {
                Console.WriteLine(label + value);
            }
            field = value;
        }
    }
}
