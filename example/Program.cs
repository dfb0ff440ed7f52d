// The start: does the script host's part. It creates the script as ScriptHookVDotNet does and runs
// one frame after each line of standard input, a player action on the game stand-in.
using System;
using System.Globalization;
using System.Linq;
using GTA;
using GTA.Math;

namespace CarHeistV.Example
{
    /// <summary>
    /// Plays the host: each input line is one command followed by one script frame; a wait line
    /// runs its own frames and a bad line runs none.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Relative paths opened later resolve against the executable's folder, not the
            // starting folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var script = new CarHeistV.Main();
            Ped player = Game.Player.Character;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Runs of spaces count as one separator; a blank line yields no words, takes the
                // empty case and still gets a frame.
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (words.Length == 0 ? "" : words[0])
                    {
                        case "":
                            break;
                        case "press":
                            // Control names match ignoring case, as in press frontendaccept; an
                            // unknown name throws ArgumentException, caught below.
                            Game.Press((GTA.Control)Enum.Parse(typeof(GTA.Control), words[1], true));
                            break;
                        case "wait":
                            // Frames run until game time reaches now plus the given milliseconds,
                            // so the loop relies on RunFrame advancing Game.GameTime; wait 0 runs
                            // no frame, and continue skips the usual extra one.
                            int until = Game.GameTime + int.Parse(words[1]);
                            while (Game.GameTime < until)
                            {
                                script.RunFrame();
                            }
                            continue;
                        case "goto":
                            // Invariant culture makes the dot the decimal mark on any locale;
                            // extra words are ignored, and fewer than three make xyz[2] throw
                            // IndexOutOfRangeException.
                            float[] xyz = words.Skip(1).Take(3).Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();
                            player.Position = new Vector3(xyz[0], xyz[1], xyz[2]);
                            // A car the player sits in moves along, keeping both at one spot.
                            if (player.CurrentVehicle != null)
                            {
                                player.CurrentVehicle.Position = player.Position;
                            }
                            break;
                        case "enter":
                            player.EnterVehicle(Nearest<Vehicle>(player));
                            break;
                        case "exit":
                            player.LeaveVehicle();
                            break;
                        case "wanted":
                            Game.Player.WantedLevel = int.Parse(words[1]);
                            break;
                        case "kill":
                            // Only enemies within 50 units die; Health 0 makes IsDead true.
                            foreach (Ped enemy in World.Entities.OfType<Ped>().Where(ped => ped.IsEnemy && ped.Position.DistanceTo(player.Position) < 50f))
                            {
                                enemy.Health = 0;
                                Console.WriteLine(enemy + " killed");
                            }
                            break;
                        case "die":
                            player.Health = 0;
                            Console.WriteLine("You died");
                            break;
                        case "wreck":
                            Vehicle wreck = player.CurrentVehicle ?? Nearest<Vehicle>(player);
                            wreck.Health = 0;
                            Console.WriteLine(wreck + " destroyed");
                            break;
                        case "status":
                            Console.WriteLine("Position " + player.Position + ", wanted level " + Game.Player.WantedLevel
                                + ", money $" + Game.Player.Money + ", vehicle " + (player.CurrentVehicle?.ToString() ?? "none"));
                            break;
                        default:
                            throw new FormatException();
                    }
                }
                catch (Exception error) when (error is FormatException || error is ArgumentException || error is IndexOutOfRangeException || error is InvalidOperationException)
                {
                    // Covers malformed numbers, unknown controls, missing words and Nearest in an
                    // empty world; such a line runs no frame.
                    Console.WriteLine("Unknown line, skipped: " + line);
                    continue;
                }
                script.RunFrame();
            }
        }

        /// <summary>
        /// Takes the entity of type T closest to the player; with none, First throws
        /// InvalidOperationException, which Main reports as an unknown line.
        /// </summary>
        private static T Nearest<T>(Ped player) where T : Entity
        {
            return World.Entities.OfType<T>().OrderBy(entity => entity.Position.DistanceTo(player.Position)).First();
        }
    }
}
