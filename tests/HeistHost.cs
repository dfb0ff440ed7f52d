// Runs Main as the script host does, frame by frame, with the player's controls and actions on the game stand-in.
using System;
using System.IO;
using System.Linq;
using GTA;
using GTA.Math;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CarHeistV.Tests
{
    /// <summary>
    /// Game and World are static and shared by every test, so tests run one at a time and Start
    /// resets that state.
    /// </summary>
    public abstract class HeistHost
    {
        protected static readonly Vector3 HideOut = new Vector3(-723.7215f, -61.37503f, 36.58305f);

        protected readonly StringWriter Output = new StringWriter();

        protected Main Script;

        protected static Ped Player
        {
            get { return Game.Player.Character; }
        }

        protected static Vehicle Car
        {
            // The heist car is taken to be the last vehicle spawned.
            get { return World.Entities.OfType<Vehicle>().Last(); }
        }

        // Starts the game with the shipped scripts/CarHeistV.ini, or with the ini text given.
        protected void Start(string ini = null)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            if (ini != null)
            {
                // A fresh folder per call keeps one test's ini from leaking into another.
                folder = Path.Combine(Path.GetTempPath(), "CarHeistV-" + Guid.NewGuid());
                Directory.CreateDirectory(Path.Combine(folder, "scripts"));
                // The file name must match Main's assembly name, which Script uses to find its
                // ini.
                File.WriteAllText(Path.Combine(folder, "scripts", "CarHeistV.ini"), ini);
            }
            // Must come before new Main, since Script loads its ini from a path relative to the
            // current directory.
            Environment.CurrentDirectory = folder;
            // Only the player is kept from the previous test.
            World.Entities.RemoveAll(entity => entity != Player);
            World.Blips.Clear();
            Player.LeaveVehicle();
            Player.Health = 200;
            Player.Position = new Vector3(0f, 0f, 0f);
            Game.Player.WantedLevel = 0;
            Game.Player.Money = 0;
            // Set before new Main so the load notification is captured.
            Console.SetOut(Output);
            Script = new Main();
        }

        // Runs one frame for each control, pressed in that frame; with none, one frame.
        protected void Frame(params GTA.Control[] controls)
        {
            // Each control gets its own frame, so the script sees each press separately.
            foreach (GTA.Control control in controls)
            {
                Game.Press(control);
                Script.RunFrame();
            }
            if (controls.Length == 0)
            {
                Script.RunFrame();
            }
        }

        // Picks the car at this row of "Select Car" in the open main menu, then closes the menus.
        protected void SelectCar(int row)
        {
            Frame(GTA.Control.FrontendAccept);
            for (int i = 0; i < row; i++)
            {
                Frame(GTA.Control.FrontendDown);
            }
            // Accept starts the heist; the two Cancels close the car list and then the main menu.
            Frame(GTA.Control.FrontendAccept, GTA.Control.FrontendCancel, GTA.Control.FrontendCancel);
        }

        protected Blip BlipNamed(string name)
        {
            return World.Blips.SingleOrDefault(blip => blip.Name == name);
        }

        // Walks to the hide-out without the car and presses Context: nothing is paid. Then gets back in.
        protected void WalkToTheHideOutWithoutTheCar(Vehicle car)
        {
            // Clearing the wanted level and running a frame lets the script show the hide-out.
            Game.Player.WantedLevel = 0;
            Frame();
            Player.LeaveVehicle();
            Player.Position = HideOut;
            Frame(GTA.Control.Context);
            Assert.DoesNotContain("Heist Passed!", Output.ToString());
            Assert.Equal(0, Game.Player.Money);
            Player.EnterVehicle(car);
        }

        protected void Deliver()
        {
            Game.Player.WantedLevel = 0;
            Frame();
            Assert.True(BlipNamed("The Collector Hide Out").ShowRoute);
            Player.Position = HideOut;
            Frame(GTA.Control.Context);
        }
    }
}
