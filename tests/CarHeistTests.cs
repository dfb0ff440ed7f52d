using System.Linq;
using GTA;
using GTA.Math;
using Xunit;

namespace CarHeistV.Tests
{
    public class CarHeistTests : HeistHost
    {
        [Fact]
        public void LoadShowsTheNotificationAndThePayoutsOfTheIni()
        {
            // The ini sets only the first heist's payout, so the second row must still show 65000,
            // a value this text never supplies.
            Start("[settings]\nCarHeist1Payout=12345\n");
            Assert.Contains("Car Heist V ~s~has ~g~loaded", Output.ToString());

            // Setting Visible opens the main menu directly, skipping the phone call, so
            // FrontendAccept enters the car list in the next frame.
            Script.mainMenu.Visible = true;
            Frame(GTA.Control.FrontendAccept);
            Assert.Contains("Payout: 12345", Output.ToString());
            Frame(GTA.Control.FrontendDown);
            Assert.Contains("Payout: 65000", Output.ToString());
        }

        [Fact]
        public void TheCollectorAnswersAfterTheDialTimeoutAndOpensTheMenu()
        {
            Start();
            // These are two frames: Phone opens the phone with row 0 selected, then PhoneSelect
            // dials that contact and stamps the dial with the game time.
            Frame(GTA.Control.Phone, GTA.Control.PhoneSelect);
            // Dialling ran at time T and then advanced the clock by one frame, so these 79 frames
            // run from T+50 to T+3950. The last check before the answer therefore sees 3950 ms
            // since dialling, and the frame after it sees 4000.
            for (int i = 1; i < 4000 / Game.FrameTime; i++)
            {
                Frame();
            }
            Assert.DoesNotContain("what heist do you want to do?", Output.ToString());
            Assert.False(Script.mainMenu.Visible);

            Frame();
            Assert.Contains("what heist do you want to do?", Output.ToString());
            Assert.True(Script.mainMenu.Visible);
            Assert.Contains("Phone: put away", Output.ToString());
        }

        [Fact]
        public void TheMenuOpensSelectCarAndBacksOut()
        {
            Start();
            Script.mainMenu.Visible = true;
            Frame(GTA.Control.FrontendAccept);
            string shown = Output.ToString();
            // While the car list is shown, the main menu is hidden. The first Cancel goes back to
            // the main menu and the second one hides it.
            Assert.False(Script.mainMenu.Visible);
            Assert.Contains("Bravado: STX", shown);
            Assert.Contains("--HIGH VALUE HEISTS--", shown);
            Assert.Contains("Progen Itali GTB", shown);

            Frame(GTA.Control.FrontendCancel);
            Assert.True(Script.mainMenu.Visible);
            Frame(GTA.Control.FrontendCancel);
            Assert.False(Script.mainMenu.Visible);
            shown = Output.ToString();
            Frame(GTA.Control.FrontendDown, GTA.Control.FrontendAccept);
            // Once every menu is closed, the same input must print nothing more.
            Assert.Equal(shown, Output.ToString());
        }

        [Fact]
        public void ACarHeistPaysOnDelivery()
        {
            Start();
            Script.mainMenu.Visible = true;
            SelectCar(0);
            // Car is the last vehicle in World.Entities, so it is the one the heist just spawned.
            Vehicle car = Car;
            Assert.Contains("*** ~b~Heist Started *** ~g~Payout: ~s~50000", Output.ToString());
            Assert.Equal((int)VehicleHash.Toros, car.Model.Hash);
            Assert.Equal(8, car.LockStatus);
            Assert.True(BlipNamed("Car").ShowRoute);

            Player.EnterVehicle(car);
            // The entry is noticed in this frame. The wanted level is only asserted after the next
            // frame.
            Frame();
            Assert.Null(BlipNamed("Car"));
            Assert.Equal(1, car.LockStatus);
            Assert.Contains("now get the fuck out of there!", Output.ToString());
            Frame();
            Assert.Equal(2, Game.Player.WantedLevel);

            // This helper first proves that reaching the hide-out without the car pays nothing. It
            // clears the wanted level, because Deliver expects the route to the hide-out to appear
            // only once the player is no longer wanted.
            WalkToTheHideOutWithoutTheCar(car);
            Deliver();
            Assert.Contains("Help: Press ~INPUT_CONTEXT~ to give the car", Output.ToString());
            Assert.Contains("Heist Passed!", Output.ToString());
            Assert.Equal(50000, Game.Player.Money);
            Assert.Null(BlipNamed("The Collector Hide Out"));
            // The delivered car is removed here. SettingsKeepTheCarAndSkipTheDoorLock checks the
            // opposite case.
            Assert.False(car.Exists());
        }

        [Theory]
        [InlineData("die", "You Died!")]
        [InlineData("wreck", "The car was destroyed!")]
        [InlineData("leave", "You left the car!")]
        public void AHeistFailsWhileWanted(string action, string reason)
        {
            // Each case fails after the wanted level from the entry has been set. Clearing the
            // wanted level afterwards must bring neither the hide-out blip nor any pay.
            Start();
            Script.mainMenu.Visible = true;
            SelectCar(0);
            Player.EnterVehicle(Car);
            Frame();
            Frame();
            if (action == "die")
            {
                Player.Health = 0;
            }
            else if (action == "wreck")
            {
                Car.Health = 0;
            }
            else
            {
                Player.LeaveVehicle();
            }
            Frame();
            Assert.Contains("Heist Failed!", Output.ToString());
            Assert.Contains(reason, Output.ToString());

            Game.Player.WantedLevel = 0;
            Frame();
            Assert.Null(BlipNamed("The Collector Hide Out"));
            Assert.Equal(0, Game.Player.Money);
        }

        [Fact]
        public void AHighValueHeistWaitsForTheGuardAndPays()
        {
            // This ini raises the wanted level for high-value heists, which is checked as 3 after
            // the entry.
            Start("[settings]\nHighValue_Wanted_Level=3\n");
            Script.mainMenu.Visible = true;
            SelectCar(5);
            Vehicle car = Car;
            // Single throws unless exactly one enemy ped was spawned, so this also checks the
            // guard count.
            Ped guard = World.Entities.OfType<Ped>().Single(ped => ped.IsEnemy);
            Assert.Equal(WeaponHash.CarbineRifle, guard.Weapons.Current);
            // Moving the guard before a frame checks that the guard blip follows the guard's
            // current position.
            guard.Position = new Vector3(-70f, 500f, 144f);
            Frame();
            Assert.Equal(guard.Position, BlipNamed("Guard").Position);
            Assert.Contains("Kill the ~r~guard", Output.ToString());

            Player.EnterVehicle(car);
            Frame();
            // While the guard lives, getting in does not clear the Car blip, so the heist does not
            // move on.
            Assert.NotNull(BlipNamed("Car"));
            Player.LeaveVehicle();
            guard.Health = 0;
            Frame();
            Assert.Null(BlipNamed("Guard"));

            // With the guard dead, the same entry now counts.
            Player.EnterVehicle(car);
            Frame();
            Assert.Null(BlipNamed("Car"));
            Assert.Equal(3, Game.Player.WantedLevel);

            WalkToTheHideOutWithoutTheCar(car);
            Deliver();
            Assert.Equal(150000, Game.Player.Money);
            Assert.False(guard.Exists());
            Assert.False(car.Exists());
        }

        [Fact]
        public void TheItaliGtbWaitsForBothGuardsAndFailsWhenLeftEvenNotWanted()
        {
            Start();
            Script.mainMenu.Visible = true;
            SelectCar(6);
            Ped[] guards = World.Entities.OfType<Ped>().Where(ped => ped.IsEnemy).ToArray();
            Assert.Equal(2, guards.Length);
            guards[0].Health = 0;
            // With one guard dead, both guard blips remain. They only go once the second guard is
            // dead.
            Frame();
            Assert.Equal(2, World.Blips.Count(blip => blip.Name == "Guard"));
            guards[1].Health = 0;
            Frame();
            Assert.Null(World.Blips.FirstOrDefault(blip => blip.Name == "Guard"));

            Player.EnterVehicle(Car);
            Frame();
            // No ini is given here, yet this car raises the wanted level to 4.
            Assert.Equal(4, Game.Player.WantedLevel);
            Game.Player.WantedLevel = 0;
            Player.LeaveVehicle();
            // The wanted level was cleared before leaving, so this failure does not depend on
            // being wanted.
            Frame();
            Assert.Contains("You left the car!", Output.ToString());
            Assert.DoesNotContain(guards, guard => guard.Exists());
        }

        [Fact]
        public void SettingsKeepTheCarAndSkipTheDoorLock()
        {
            Start();
            Script.mainMenu.Visible = true;
            // These two calls run three and four frames of menu input, one control per frame. The
            // checks below show their effect: the car is already at lock status 1 before entry,
            // and it still exists after delivery.
            Frame(GTA.Control.FrontendUp, GTA.Control.FrontendAccept, GTA.Control.FrontendAccept);
            Frame(GTA.Control.FrontendDown, GTA.Control.FrontendAccept, GTA.Control.FrontendCancel, GTA.Control.FrontendUp);
            SelectCar(0);
            Vehicle car = Car;
            Assert.Equal(1, car.LockStatus);

            Player.EnterVehicle(car);
            Frame();
            Frame();
            // Delivery here follows the entry directly, without the walk that checks that nothing
            // is paid without the car.
            Deliver();
            Assert.Equal(50000, Game.Player.Money);
            Assert.True(car.Exists());
        }
    }
}
