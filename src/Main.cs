/*
 * Runs six car-theft missions as a game script. A phone contact opens a NativeUI menu, and picking
 * a car there arms one heist. The per-frame Tick handler then moves that heist through numbered
 * stages: spawn a marked car (plus armed guards for the last two), wait for the guards to die,
 * wait for the player to get in, raise the wanted level, wait for it to clear, then pay out at a
 * shared drop point. Each heist's state is a carNactive flag paired with a carNint stage counter.
 * All heists share the hideout blip blip5 and the Keep Car and Play Animation flags that the
 * Settings submenu sets.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using GTA.UI;
using iFruitAddon2;
using NativeUI;
using Screen = GTA.UI.Screen;

namespace CarHeistV
{
    /// <summary>
    /// The constructor wires up the phone contact, the menus and the Tick handler, so every field
    /// below lives as long as the script instance.
    /// </summary>
    public class Main : Script
    {
        /// <summary>
        /// Root menu in _menuPool, with two submenus below it; ContactAnswered flips its
        /// visibility.
        /// </summary>
        public UIMenu mainMenu;
        /// <summary>
        /// Phone with the single added contact; onTick calls its Update every frame.
        /// </summary>
        private CustomiFruit _iFruit;
        /// <summary>
        /// Ini settings loaded in the constructor, which is the only place it is read.
        /// </summary>
        private ScriptSettings SettingsData;
        /// <summary>
        /// Holds the root menu and both submenus; onTick only processes them while one of them is
        /// open.
        /// </summary>
        private MenuPool _menuPool;
        /// <summary>
        /// blip1-blip4 mark the cars of heists 1-4, blip5 is the hideout marker shared by every
        /// heist, blip6 and blip7 mark heist 5's car and guard, and blip8, blip9 and blip10 mark
        /// heist 6's car and its two guards.
        /// </summary>
        private Blip blip1, blip2, blip3, blip4, blip5, blip6, blip7, blip8, blip9, blip10;
        /// <summary>
        /// Set to the chosen heist's payout when a menu entry is picked.
        /// </summary>
        private int CarTotalCost;
        /// <summary>
        /// Vehicle spawned at stage 0 of the heist with the same number; later stages test
        /// IsInVehicle and IsDead against it. Starting the same heist again overwrites it.
        /// </summary>
        private Vehicle Car1;
        private Vehicle Car2;
        private Vehicle Car3;
        private Vehicle Car4;
        private Vehicle Car5;
        private Vehicle Car6;
        /// <summary>
        /// p1 guards heist 5's car; p2 and p3 guard heist 6's car. Heists 5 and 6 delete them on
        /// pass or fail.
        /// </summary>
        private Ped p1;
        private Ped p2;
        private Ped p3;

        /// <summary>
        /// Cord1-Cord4 are the car spawns for heists 1-4 and Cord5 is the drop point for every
        /// heist. Heist 5 uses Cord6 for its car and Cord7 for its guard; heist 6 uses Cord10 for
        /// its car and Cord8 and Cord9 for its guards.
        /// </summary>
        private Vector3 Cord1 = new Vector3 (408.657f, -641.2287f, 28.50015f);
        private Vector3 Cord2 = new Vector3 (693.5239f, -1008.03f, 22.90215f);
        private Vector3 Cord3 = new Vector3 (-488.1006f, -252.3971f, 35.6859f);
        private Vector3 Cord4 = new Vector3 (966.4863f, -1026.097f, 40.84751f);
        private Vector3 Cord5 = new Vector3 (-723.7215f, -61.37503f, 36.58305f);
        private Vector3 Cord6 = new Vector3 (-78.36724f, 497.7526f, 144.3804f);
        private Vector3 Cord7 = new Vector3 (-75.96884f, 498.0577f, 144.3356f);
        private Vector3 Cord8 = new Vector3 (316.8944f, 563.9419f, 154.5331f);
        private Vector3 Cord9 = new Vector3 (313.9245f, 566.837f, 154.5373f);
        private Vector3 Cord10 = new Vector3 (315.3854f, 565.6513f, 153.9973f);

        /// <summary>
        /// Amounts added to Game.Player.Money on delivery. The constructor overwrites
        /// Car1Cost-Car5Cost from the ini with these same numbers as defaults. No key is read for
        /// Car6Cost, so it stays 300000.
        /// </summary>
        private int Car1Cost = 50000;
        private int Car2Cost = 65000;
        private int Car3Cost = 70000;
        private int Car4Cost = 85000;
        private int Car5Cost = 150000;
        private int Car6Cost = 300000;
        
        /// <summary>
        /// Wanted level forced when the player enters a high-value car (heists 5 and 6). The
        /// regular heists use a fixed 2 instead.
        /// </summary>
        private int HV_WantedLevel = 4;
        private int CrashCooldown = 0;

        /// <summary>
        /// True while heist N runs, which gates its block in onTick. The menu sets it, and a pass
        /// or a fail clears it.
        /// </summary>
        private bool car1active = false;
        private bool car2active = false;
        private bool car3active = false;
        private bool car4active = false;
        private bool car5active = false;
        private bool car6active = false;
        /// <summary>
        /// Read only at stage 0: when true, the spawned car gets door lock value 8. Its starting
        /// value comes from the ini and the Settings checkbox changes it later.
        /// </summary>
        private bool PlayAnimation = true;
        /// <summary>
        /// Read at delivery time: when true the delivered car stays in the world instead of being
        /// deleted.
        /// </summary>
        private bool KeepTheCar = false;
        private bool CoolDownCheck = false;

        /// <summary>
        /// Stage of heist N: -1 idle, 0 spawn on next tick, 5 and 10 the approach steps, 15 escape,
        /// 20 delivery. Trace for heist 1: pick it (0), next tick spawn (5), enter the car (10),
        /// next tick wanted becomes 2 (15), police lost (20), press Context at Cord5 (-1).
        /// </summary>
        private int car1int = -1;
        private int car2int = -1;
        private int car3int = -1;
        private int car4int = -1;
        private int car5int = -1;
        private int car6int = -1;

        /// <summary>
        /// Payouts and PlayAnimation must be loaded before AddMenuAnotherMenu runs, because the
        /// item descriptions and the checkbox state copy their values at build time.
        /// </summary>
        public Main()
        {
            Notification.Show("~y~Car Heist V ~s~has ~g~loaded ~s~script made by ~b~Elronor!");
            // GetValue returns the given default when a key or the file is absent, so every payout
            // falls back to its field initializer value.
            SettingsData = ScriptSettings.Load("scripts//CarHeistV.ini");
            Car1Cost = SettingsData.GetValue<int>("settings", "CarHeist1Payout", 50000);
            Car2Cost = SettingsData.GetValue<int>("settings", "CarHeist2Payout", 65000);
            Car3Cost = SettingsData.GetValue<int>("settings", "CarHeist3Payout", 70000);
            Car4Cost = SettingsData.GetValue<int>("settings", "CarHeist4Payout", 85000);
            Car5Cost = SettingsData.GetValue<int>("settings", "SuperCarHeist1Payout", 150000);
            HV_WantedLevel = SettingsData.GetValue<int>("settings", "HighValue_Wanted_Level", 4);
            // Unlike the lines above, this value is read through the Script base class's Settings
            // object rather than SettingsData. The heist-1 branch of onTick resets Car1Cost
            // through that same object.
            PlayAnimation = Settings.GetValue<bool>("settings", "PlayAnimation", true);

            _iFruit = new CustomiFruit();

            // The contact shows in the phone while Active is true; answering it calls
            // ContactAnswered.
            iFruitContact ifruitContact = new iFruitContact("The Collector");
            ifruitContact.Answered += ContactAnswered;
            ifruitContact.DialTimeout = 4000;
            ifruitContact.Active = true;
            ifruitContact.Icon = ContactIcon.Blank;
            _iFruit.Contacts.Add(ifruitContact);
            // RefreshIndex runs after both submenus are added, so every menu starts on its first
            // item.
            _menuPool = new MenuPool();
            mainMenu = new UIMenu("Car Heist V", "~b~Version 1.1");
            _menuPool.Add(mainMenu);
            AddMenuAnotherMenu(mainMenu);
            _menuPool.RefreshIndex();
            // Handlers are attached last, so onTick never sees a null _iFruit or an unbuilt menu.
            Tick += onTick;
            KeyDown += onKeyDown;
        }

        /// <summary>
        /// Builds a help-text prompt from the given string through the begin/add/end text natives.
        /// The delivery stages call it on every tick while the player waits at the drop point.
        /// </summary>
        private void DisplayHelpTextThisFrame(string text)
        {
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_HELP, 0, 0, 1, -1);
        }

        /// <summary>
        /// Adds the "Select Car" and "Settings" submenus under the given menu. Descriptions embed
        /// each payout as text now, so later changes to the cost fields do not update them.
        /// </summary>
        public void AddMenuAnotherMenu(UIMenu menu)
        {
            var submenu = _menuPool.AddSubMenu(menu, "Select Car");
            UIMenuItem car1 = new UIMenuItem("Pegassi: Toros", "Payout: " + Car1Cost.ToString());
            submenu.AddItem(car1);
            UIMenuItem car2 = new UIMenuItem("Vapid: Pißwasser Dominator", "Payout: " + Car2Cost.ToString());
            submenu.AddItem(car2);
            UIMenuItem car3 = new UIMenuItem("Grotti: GT500", "Payout: " + Car3Cost.ToString());
            submenu.AddItem(car3);
            UIMenuItem car4 = new UIMenuItem("Bravado: STX", "Payout: " + Car4Cost.ToString());
            submenu.AddItem(car4);
            // Heading entry only: no branch in OnItemSelect matches it, so selecting it does
            // nothing.
            UIMenuItem HighValueHeistTitle = new UIMenuItem("~y~--HIGH VALUE HEISTS--", "These are special heist that have huge payouts but are much harder.");
            submenu.AddItem(HighValueHeistTitle);
            UIMenuItem car5 = new UIMenuItem("Pagassi: Zentorno", "Payout: " + Car5Cost.ToString());
            submenu.AddItem(car5);
            UIMenuItem car6 = new UIMenuItem("Progen Itali GTB", "Payout: " + Car6Cost.ToString());
            submenu.AddItem(car6);

            // Matches the selected item by reference and only arms the heist; the car and blip are
            // created on the next tick at stage 0. Picking a heist that is already running resets
            // its stage to 0, so another car and blip are spawned and the fields point to the new
            // ones. Picking a different heist leaves earlier ones running side by side, sharing
            // blip5 and CarTotalCost.
            submenu.OnItemSelect += (sender, item, index) =>
            {
                if (item == car1)
                {
                    Screen.ShowSubtitle("~r~The Collector: ~s~You have been sent the location!", 2500);
                    car1active = true;
                    car1int = 0;
                    CarTotalCost = Car1Cost;
                    BigMessageThread.MessageInstance.ShowSimpleShard( "~b~Heist Started", "~g~Payout: ~s~" + Car1Cost.ToString(), 5000);
                }
                if (item == car2)
                {
                    Screen.ShowSubtitle("~r~The Collector: ~s~You have been sent the location!", 2500);
                    car2active = true;
                    car2int = 0;
                    CarTotalCost = Car2Cost;
                    BigMessageThread.MessageInstance.ShowSimpleShard("~b~Heist Started", "~g~Payout: ~s~" + Car2Cost.ToString(), 5000);
                }
                if (item == car3)
                {
                    Screen.ShowSubtitle("~r~The Collector: ~s~You have been sent the location!", 2500);
                    car3active = true;
                    car3int = 0;
                    CarTotalCost = Car3Cost;
                    BigMessageThread.MessageInstance.ShowSimpleShard("~b~Heist Started", "~g~Payout: ~s~" + Car3Cost.ToString(), 5000);
                }
                if (item == car4)
                {
                    Screen.ShowSubtitle("~r~The Collector: ~s~You have been sent the location!", 2500);
                    car4active = true;
                    car4int = 0;
                    CarTotalCost = Car4Cost;
                    BigMessageThread.MessageInstance.ShowSimpleShard("~b~Heist Started", "~g~Payout: ~s~" + Car4Cost.ToString(), 5000);
                }
                if (item == car5)
                {
                    Screen.ShowSubtitle("~r~The Collector: ~s~You have been sent the location!", 2500);
                    car5active = true;
                    car5int = 0;
                    CarTotalCost = Car5Cost;
                    BigMessageThread.MessageInstance.ShowSimpleShard("~b~Heist Started", "~g~Payout: ~s~" + Car5Cost.ToString(), 5000);
                }
                if (item == car6)
                {
                    Screen.ShowSubtitle("~r~The Collector: ~s~You have been sent the location!", 2500);
                    car6active = true;
                    car6int = 0;
                    CarTotalCost = Car6Cost;
                    BigMessageThread.MessageInstance.ShowSimpleShard("~b~Heist Started", "~g~Payout: ~s~" + Car6Cost.ToString(), 5000);
                }
            };

            var options = _menuPool.AddSubMenu(menu, "Settings");
            // Both checkboxes start from the current field values: false for Keep Car, and the ini
            // value for Play Animation.
            UIMenuCheckboxItem KeepCarCheckbox = new UIMenuCheckboxItem("Keep Car", KeepTheCar, "If toggled it will keep the car spawned in the map once the mission is over.");
            options.AddItem(KeepCarCheckbox);
            UIMenuCheckboxItem PlayAnimationCheckbox = new UIMenuCheckboxItem("Play Animation", PlayAnimation,"If toggled it will play a small animation when stealing a car.");
            options.AddItem(PlayAnimationCheckbox);
            // Writes the toggled state straight to the flag. Because PlayAnimation is read only at
            // stage 0, toggling it affects cars spawned afterwards. KeepTheCar is read at
            // delivery, so toggling it mid-heist still counts.
            options.OnCheckboxChange += (sender, item, checked_) =>
            {
                if (item == KeepCarCheckbox)
                {
                    KeepTheCar = checked_;
                }
                if (item == PlayAnimationCheckbox)
                {
                    PlayAnimation = checked_;
                }
            };

        }

        /// <summary>
        /// Shows the prompt, flips the root menu's visibility (a second answer hides an open menu),
        /// then closes the phone so the menu is usable.
        /// </summary>
        private void ContactAnswered(iFruitContact contact)
        {
            Screen.ShowSubtitle("~r~The Collector: ~s~what heist do you want to do?", 2500);
            mainMenu.Visible = !mainMenu.Visible;
            _iFruit.Close(0);
        }

        /// <summary>
        /// Runs once per frame in this fixed order: menus, phone, then heist 1 to heist 6. Each
        /// heist block is an if/else-if chain on its stage, so a stage change made this frame is
        /// handled on the next frame.
        /// </summary>
        void onTick(object sender, EventArgs e)
        {
            // The null test guards against a tick before construction finishes; menus are only
            // drawn and fed input while one is open.
            if (_menuPool != null && _menuPool.IsAnyMenuOpen())
            {
                _menuPool.ProcessMenus();
            }

            // Advances the custom phone every frame, independent of any heist.
            _iFruit.Update();
            if (car1active)
            {
                // Stage 0 lasts a single frame: it creates the routed car blip, spawns the Toros
                // at Cord1 with heading 270.618317, arms its alarm, and both branches then move to
                // stage 5.
                if (car1int == 0)
                {
                    blip1 = World.CreateBlip(Cord1);
                    if (blip1.Exists())
                    {
                        blip1.Sprite = BlipSprite.Standard;
                        blip1.Color = BlipColor.Yellow;
                        blip1.Name = "Car";
                        blip1.ShowRoute = true;
                    }
                    Car1 = World.CreateVehicle(VehicleHash.Toros, Cord1, 270.618317f);
                    Car1.IsAlarmSet = true;
                    if (PlayAnimation == true)
                    {
                        // Lock value 8 is applied only when PlayAnimation is on; stage 5 sets
                        // value 1 once the player is inside.
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car1, 8);
                        car1int = 5;
                    }
                    else
                    {
                        car1int = 5;
                    }
                }
                
                else if (car1int == 5)
                {
                    // Waits until the player is in Car1, then removes the car marker and its route
                    // and changes the lock value to 1.
                    if (Game.Player.Character.IsInVehicle(Car1))
                    {
                        blip1.Alpha = 0;
                        blip1.ShowRoute = false;
                        blip1.Delete();
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car1, 1);
                        Screen.ShowSubtitle("~r~The Collector: ~s~now get the fuck out of there!", 2500);
                        car1int = 10;
                    }
                }
                
                else if (car1int == 10)
                {
                    // Wanted level 2 is applied one frame after entry, in its own stage, before
                    // the escape checks start.
                    Game.Player.WantedLevel = 2;
                    car1int = 15;
                }
                else if (car1int == 15)
                {
                    // Stage 15's checks are separate ifs, not else-ifs, so the three below still
                    // run in the frame that moves the stage to 20. That frame has wanted level 0,
                    // which the car checks skip.
                    if (Game.Player.WantedLevel == 0)
                    {
                        blip5 = World.CreateBlip(Cord5);
                        if (blip5.Exists())
                        {
                            blip5.Sprite = BlipSprite.Standard;
                            blip5.Color = BlipColor.Yellow;
                            blip5.Name = "The Collector Hide Out";
                            blip5.ShowRoute = true;
                        }
                        car1int = 20;
                    }
                    // Dying fails the heist at any wanted level and reloads Car1Cost from the base
                    // Settings object.
                    if (Game.Player.Character.Health == 0)
                    {
                        Car1Cost = Settings.GetValue<int>("settings", "CarHeist1Payout", 50000);
                        BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You Died!", 5000);
                        car1active = false;
                        car1int = -1;
                    }
                    // Losing the car or leaving it only fails the heist while police are still
                    // searching. The empty wanted-level-0 branches leave the heist running, and
                    // that case goes to stage 20 through the first check.
                    if (Car1.IsDead)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            Car1Cost = Settings.GetValue<int>("settings", "CarHeist1Payout", 50000);
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "The car was destroyed!", 5000);
                            car1active = false;
                            car1int = -1;
                        }

                    }
                    if (Game.Player.Character.IsInVehicle(Car1) == false)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            Car1Cost = Settings.GetValue<int>("settings", "CarHeist1Payout", 50000);
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You left the car!", 5000);
                            car1active = false;
                            car1int = -1;
                        }

                    }
                }
                
                else if (car1int == 20)
                {
                    // Stage 20 has no fail checks, so the player may leave and re-enter the car.
                    // The prompt appears only within 1.5 units of Cord5 while seated in Car1.
                    if (Game.Player.Character.Position.DistanceTo(Cord5) < 1.5f && Game.Player.Character.IsInVehicle(Car1))
                    {

                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to give the car to ~r~'The Collecter'");
                        // IsControlJustPressed is true only in the frame of the press, and the
                        // stage drops to -1 in that same frame, so the payout is added once.
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            // The empty branch leaves the car in the world; otherwise it is
                            // deleted.
                            if (KeepTheCar == true)
                            {
                            }
                            else
                            {
                                Car1.Delete();
                            }
                            BigMessageThread.MessageInstance.ShowSimpleShard("~g~Heist Passed!", "You have been given your money!", 5000);
                            // Pays the current Car1Cost, then reloads Car1Cost from the base
                            // Settings object, as the fail paths do.
                            Game.Player.Money = Game.Player.Money + Car1Cost;
                            Car1Cost = Settings.GetValue<int>("settings", "CarHeist1Payout", 50000);
                            // Removes the shared hideout marker. If another heist is also at stage
                            // 15 or 20, that heist created its own blip5 and may have replaced
                            // this reference.
                            blip5.Alpha = 0;
                            blip5.ShowRoute = false;
                            blip5.Delete();
                            car1active = false;
                            car1int = -1;
                        }
                    }
                }
            }
            // Same flow as heist 1 with a Dominator2 at Cord2, heading 1.554745. Here the wanted
            // level is raised in stage 5, on entry, and stage 10 only passes on to 15. Payout
            // costs are never reloaded in this block.
            if (car2active) 
            {
                if (car2int == 0)
                {
                    blip2 = World.CreateBlip(Cord2);
                    if (blip2.Exists())
                    {
                        blip2.Sprite = BlipSprite.Standard;
                        blip2.Color = BlipColor.Yellow;
                        blip2.Name = "Car";
                        blip2.ShowRoute = true;
                    }
                    Car2 = World.CreateVehicle(VehicleHash.Dominator2, Cord2, 1.554745f);
                    
                    Car2.IsAlarmSet = true;
                    if (PlayAnimation == true)
                    {
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car2, 8);
                        car2int = 5;
                    }
                    else
                    {
                        car2int = 5;
                    }
                    // Repeats the stage 5 set by both branches above, so the outcome does not
                    // change.
                    car2int = 5;
                }
                else if (car2int == 5)
                {

                    if (Game.Player.Character.IsInVehicle(Car2))
                    {
                        blip2.Alpha = 0;
                        blip2.ShowRoute = false;
                        blip2.Delete();
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car2, 1);
                        Screen.ShowSubtitle("~r~The Collector: ~s~now get the fuck out of there!", 2500);
                        // Wanted level 2 is applied in the same frame the player gets in.
                        Game.Player.WantedLevel = 2;
                        car2int = 10;
                    }
                }
                else if (car2int == 10)
                {
                    car2int = 15;
                }
                else if (car2int == 15)
                {
                    if (Game.Player.WantedLevel == 0)
                    {
                        blip5 = World.CreateBlip(Cord5);
                        if (blip5.Exists())
                        {
                            blip5.Sprite = BlipSprite.Standard;
                            blip5.Color = BlipColor.Yellow;
                            blip5.Name = "The Collector Hide Out";
                            blip5.ShowRoute = true;
                        }
                        car2int = 20;
                    }
                    // Dying fails at any wanted level, as in heist 1.
                    if (Game.Player.Character.Health == 0)
                    {
                        BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You Died!", 5000);
                        car2active = false;
                        car2int = -1;
                    }
                    if (Car2.IsDead)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "The car was destroyed!", 5000);
                            car2active = false;
                            car2int = -1;
                        }

                    }
                    if (Game.Player.Character.IsInVehicle(Car2) == false)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                           BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You left the car!", 5000);
                            car2active = false;
                            car2int = -1;
                        }

                    }
                }
                else if (car2int == 20)
                {
                    if (Game.Player.Character.Position.DistanceTo(Cord5) < 1.5f && Game.Player.Character.IsInVehicle(Car2))
                    {

                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to give the car to ~r~'The Collecter'");
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            if (KeepTheCar == true)
                            {
                            }
                            else
                            {
                                Car2.Delete();
                            }
                            BigMessageThread.MessageInstance.ShowSimpleShard("~g~Heist Passed!", "You have been given your money!", 5000);
                            // Pays Car2Cost and, unlike heists 1 and 3, also clears the wanted
                            // level gained since reaching stage 20.
                            Game.Player.Money = Game.Player.Money + Car2Cost;
                            blip5.Alpha = 0;
                            blip5.ShowRoute = false;
                            blip5.Delete();
                            Game.Player.WantedLevel = 0;
                            car2active = false;
                            car2int = -1;
                        }
                    }
                }
            }

            // Same flow as heist 1 with a GT500 at Cord3, heading 115.075241. No alarm is set on
            // this car and no payout value is reloaded.
            if (car3active)
            {
                if (car3int == 0)
                {
                    blip3 = World.CreateBlip(Cord3);
                    if (blip3.Exists())
                    {
                        blip3.Sprite = BlipSprite.Standard;
                        blip3.Color = BlipColor.Yellow;
                        blip3.Name = "Car";
                        blip3.ShowRoute = true;
                    }
                    Car3 = World.CreateVehicle(VehicleHash.GT500, Cord3, 115.075241f);
                    
                    if (PlayAnimation == true)
                    {
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car3, 8);
                        car3int = 5;
                    }
                    else
                    {
                        car3int = 5;
                    }
                }
                else if (car3int == 5)
                {

                    if (Game.Player.Character.IsInVehicle(Car3))
                    {
                        blip3.Alpha = 0;
                        blip3.ShowRoute = false;
                        blip3.Delete();
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car3, 1);
                        Screen.ShowSubtitle("~r~The Collector: ~s~now get the fuck out of there!", 2500);
                        car3int = 10;
                    }

                }
                else if (car3int == 10)
                {
                    Game.Player.WantedLevel = 2;
                    car3int = 15;
                }
                else if (car3int == 15)
                {
                    if (Game.Player.WantedLevel == 0)
                    {
                        blip5 = World.CreateBlip(Cord5);
                        if (blip5.Exists())
                        {
                            blip5.Sprite = BlipSprite.Standard;
                            blip5.Color = BlipColor.Yellow;
                            blip5.Name = "The Collector Hide Out";
                            blip5.ShowRoute = true;
                        }
                        car3int = 20;
                    }
                    if (Game.Player.Character.Health == 0)
                    {
                        BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You Died!", 5000);
                        car3active = false;
                        car3int = -1;
                    }
                    if (Car3.IsDead)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "The car was destroyed!", 5000);
                            car3active = false;
                            car3int = -1;
                        }

                    }
                    if (Game.Player.Character.IsInVehicle(Car3) == false)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You left the car!", 5000);
                            car3active = false;
                            car3int = -1;
                        }

                    }
                }
                else if (car3int == 20)
                {
                    if (Game.Player.Character.Position.DistanceTo(Cord5) < 1.5f && Game.Player.Character.IsInVehicle(Car3))
                    {

                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to give the car to ~r~'The Collecter'");
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            if (KeepTheCar == true)
                            {
                            }
                            else
                            {
                                Car3.Delete();
                            }
                            BigMessageThread.MessageInstance.ShowSimpleShard("~g~Heist Passed!", "You have been given your money!", 5000);
                            Game.Player.Money = Game.Player.Money + Car3Cost;
                            blip5.Alpha = 0;
                            blip5.ShowRoute = false;
                            blip5.Delete();
                            car3active = false;
                            car3int = -1;
                        }
                    }
                }
            }

            // Same flow as heist 1, but the car model is given by a numeric hash and spawned at
            // Cord4, heading 293.7799. No alarm is set.
            if (car4active)
            {
                if (car4int == 0)
                {
                    blip4 = World.CreateBlip(Cord4);
                    if (blip4.Exists())
                    {
                        blip4.Sprite = BlipSprite.Standard;
                        blip4.Color = BlipColor.Yellow;
                        blip4.Name = "Car";
                        blip4.ShowRoute = true;
                    }
                    // Model is built from the raw hash value rather than a VehicleHash member.
                    Car4 = World.CreateVehicle(new Model(-619930876), Cord4, 293.7799f);

                    if (PlayAnimation == true)
                    {
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car4, 8);
                        car4int = 5;
                    }
                    else
                    {
                        car4int = 5;
                    }
                }
                else if (car4int == 5)
                {

                    if (Game.Player.Character.IsInVehicle(Car4))
                    {
                        blip4.Alpha = 0;
                        blip4.ShowRoute = false;
                        blip4.Delete();
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car4, 1);
                        Screen.ShowSubtitle("~r~The Collector: ~s~now get the fuck out of there!", 2500);
                        car4int = 10;
                    }

                }
                else if (car4int == 10)
                {
                    Game.Player.WantedLevel = 2;
                    car4int = 15;
                }
                else if (car4int == 15)
                {
                    if (Game.Player.WantedLevel == 0)
                    {
                        blip5 = World.CreateBlip(Cord5);
                        if (blip5.Exists())
                        {
                            blip5.Sprite = BlipSprite.Standard;
                            blip5.Color = BlipColor.Yellow;
                            blip5.Name = "The Collector Hide Out";
                            blip5.ShowRoute = true;
                        }
                        car4int = 20;
                    }
                    // In this heist, dying only fails the mission while the wanted level is above
                    // 0, matching the car checks below.
                    if (Game.Player.Character.Health == 0)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You Died!", 5000);
                            car4active = false;
                            car4int = -1;
                        }

                    }
                    if (Car4.IsDead)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "The car was destroyed!", 5000);
                            car4active = false;
                            car4int = -1;
                        }

                    }
                    if (Game.Player.Character.IsInVehicle(Car4) == false)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You left the car!", 5000);
                            car4active = false;
                            car4int = -1;
                            // Only this fail path also clears the car's persistent flag, leaving
                            // the game free to remove the car.
                            Car4.IsPersistent = false;
                        }

                    }
                }
                else if (car4int == 20)
                {
                    if (Game.Player.Character.Position.DistanceTo(Cord5) < 1.5f && Game.Player.Character.IsInVehicle(Car4))
                    {

                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to give the car to ~r~'The Collecter'");
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            if (KeepTheCar == true)
                            {
                            }
                            else
                            {
                                Car4.Delete();
                            }
                            BigMessageThread.MessageInstance.ShowSimpleShard("~g~Heist Passed!", "You have been given your money!", 5000);
                            Game.Player.Money = Game.Player.Money + Car4Cost;
                            blip5.Alpha = 0;
                            blip5.ShowRoute = false;
                            blip5.Delete();
                            car4active = false;
                            car4int = -1;
                        }
                    }
                }
            }

            // High-value heist: a Zentorno at Cord6 with an alarm, and one hostile guard p1 at
            // Cord7 with a carbine rifle and a red enemy blip. The guard must be dead before the
            // car is checked.
            if (car5active)
            {
                if (car5int == 0)
                {
                    blip6 = World.CreateBlip(Cord6);
                    if (blip6.Exists())
                    {
                        blip6.Sprite = BlipSprite.Standard;
                        blip6.Color = BlipColor.Yellow;
                        blip6.Name = "Car";
                        blip6.ShowRoute = true;
                    }
                    Car5 = World.CreateVehicle(VehicleHash.Zentorno, Cord6, 339.909790f);

                    Car5.IsAlarmSet = true;
                    p1 = World.CreatePed(new Model(988062523), Cord7, 342.621826f);
                    p1.Weapons.Give(WeaponHash.CarbineRifle, 999, true, true);
                    p1.Weapons.Select(WeaponHash.CarbineRifle);
                    p1.IsEnemy = true;
                    blip7 = World.CreateBlip(Cord7);
                    if (blip7.Exists())
                    {
                        blip7.Sprite = BlipSprite.Enemy;
                        blip7.Color = BlipColor.Red;
                        blip7.Name = "Guard";
                        
                    }
                    if (PlayAnimation == true)
                    {
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car5, 8);
                        car5int = 5;
                    }
                    else
                    {
                        car5int = 5;
                    }
                }
                else if (car5int == 5)
                {
                    // Runs every frame until the guard dies: repeats the subtitle, forces the
                    // wanted level to 0 so the police stay out of the fight, and moves blip7 onto
                    // the guard.
                    Screen.ShowSubtitle("Kill the ~r~guard", 2500);
                    Game.Player.WantedLevel = 0;
                    blip7.Position = p1.Position;
                    // Advances only when the guard's health reads exactly 0.
                    if (p1.Health == 0)
                    {
                        blip7.Alpha = 0;
                        blip7.ShowRoute = false;
                        blip7.Delete();
                        car5int = 10;
                    }
                }
                else if (car5int == 10)
                {
                    // On entry, the car marker is removed, the lock value is set to 1, and the
                    // wanted level jumps to HV_WantedLevel (default 4) in the same frame.
                    if (Game.Player.Character.IsInVehicle(Car5))
                    {
                        blip6.Alpha = 0;
                        blip6.ShowRoute = false;
                        blip6.Delete();
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car5, 1);
                        Screen.ShowSubtitle("~r~The Collector: ~s~now get the fuck out of there!", 2500);
                        Game.Player.WantedLevel = HV_WantedLevel;
                        car5int = 15;
                    }
                }
                else if (car5int == 15)
                {
                    if (Game.Player.WantedLevel == 0)
                    {
                        blip5 = World.CreateBlip(Cord5);
                        if (blip5.Exists())
                        {
                            blip5.Sprite = BlipSprite.Standard;
                            blip5.Color = BlipColor.Yellow;
                            blip5.Name = "The Collector Hide Out";
                            blip5.ShowRoute = true;
                        }
                        car5int = 20;
                    }
                    // Dying and losing the car only fail while wanted is above 0, and each fail
                    // deletes the guard. If the player dies with wanted already 0, the heist stays
                    // at stage 15 or 20.
                    if (Game.Player.Character.Health == 0)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You Died!", 5000);
                            car5active = false;
                            p1.Delete();
                            car5int = -1;
                        }

                    }
                    if (Car5.IsDead)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "The car was destroyed!", 5000);
                            car5active = false;
                            p1.Delete();
                            car5int = -1;

                        }

                    }
                    // Leaving the car fails at any wanted level here, unlike heists 1-4. In the
                    // frame the police are lost the player is still seated, so the move to stage
                    // 20 is not undone.
                    if (Game.Player.Character.IsInVehicle(Car5) == false)
                    {
                        
                        BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You left the car!", 5000);
                        car5active = false;
                        p1.Delete();
                        car5int = -1;
                        

                    }
                }
                else if (car5int == 20)
                {
                    // Delivery works as in heist 1, but also deletes the guard and pays Car5Cost.
                    if (Game.Player.Character.Position.DistanceTo(Cord5) < 1.5f && Game.Player.Character.IsInVehicle(Car5))
                    {

                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to give the car to ~r~'The Collecter'");
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            if (KeepTheCar == true)
                            {
                            }
                            else
                            {
                                Car5.Delete();
                            }
                            BigMessageThread.MessageInstance.ShowSimpleShard("~g~Heist Passed!", "You have been given your money!", 5000);
                            Game.Player.Money = Game.Player.Money + Car5Cost;
                            blip5.Alpha = 0;
                            blip5.ShowRoute = false;
                            blip5.Delete();
                            p1.Delete();
                            car5active = false;
                            car5int = -1;
                        }
                    }
                }
            }

            // High-value heist with an ItaliGTB at Cord10, heading 308.86069, and two hostile
            // carbine guards at Cord8 and Cord9, each with its own enemy blip. Both guards must
            // die before the car counts.
            if (car6active)
            {
                if (car6int == 0)
                {
                    blip8 = World.CreateBlip(Cord10);
                    if (blip8.Exists())
                    {
                        blip8.Sprite = BlipSprite.Standard;
                        blip8.Color = BlipColor.Yellow;
                        blip8.Name = "Car";
                        blip8.ShowRoute = true;
                    }
                    Car6 = World.CreateVehicle(VehicleHash.ItaliGTB, Cord10, 308.86069f);

                    Car6.IsAlarmSet = true;
                    p2 = World.CreatePed(new Model(988062523), Cord8, 308.860687f);
                    p2.Weapons.Give(WeaponHash.CarbineRifle, 999, true, true);
                    p2.Weapons.Select(WeaponHash.CarbineRifle);
                    p2.IsEnemy = true;
                    p3 = World.CreatePed(new Model(988062523), Cord9, 308.860687f);
                    p3.Weapons.Give(WeaponHash.CarbineRifle, 999, true, true);
                    p3.Weapons.Select(WeaponHash.CarbineRifle);
                    p3.IsEnemy = true;

   
                    blip9 = World.CreateBlip(Cord8);
                    if (blip9.Exists())
                    {
                        blip9.Sprite = BlipSprite.Enemy;
                        blip9.Color = BlipColor.Red;
                        blip9.Name = "Guard";

                    }
                    blip10 = World.CreateBlip(Cord9);
                    if (blip10.Exists())
                    {
                        blip10.Sprite = BlipSprite.Enemy;
                        blip10.Color = BlipColor.Red;
                        blip10.Name = "Guard";

                    }
                    if (PlayAnimation == true)
                    {
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car6, 8);
                        car6int = 5;
                    }
                    else
                    {
                        car6int = 5;
                    }
                }
                else if (car6int == 5)
                {
                    Screen.ShowSubtitle("Kill the ~r~guards", 2500);
                    Game.Player.WantedLevel = 0;
                    // Each frame both guard blips follow their guards, and the wanted level is
                    // forced to 0 while they are alive.
                    blip9.Position = p2.Position;
                    blip10.Position = p3.Position;
                    // The non-short-circuit & evaluates both health values; the stage only
                    // advances once both guards read 0.
                    if (p2.Health == 0 & p3.Health == 0)
                    {
                        blip9.Alpha = 0;
                        blip9.ShowRoute = false;
                        blip9.Delete();
                        blip10.Alpha = 0;
                        blip10.ShowRoute = false;
                        blip10.Delete();
                        car6int = 10;
                    }
                }
                else if (car6int == 10)
                {
                    if (Game.Player.Character.IsInVehicle(Car6))
                    {
                        blip8.Alpha = 0;
                        blip8.ShowRoute = false;
                        blip8.Delete();
                        Function.Call(Hash.SET_VEHICLE_DOORS_LOCKED, Car6, 1);
                        Screen.ShowSubtitle("~r~The Collector: ~s~now get the fuck out of there!", 2500);
                        // Entry sets the configured high-value wanted level, as in heist 5.
                        Game.Player.WantedLevel = HV_WantedLevel;
                        car6int = 15;
                    }
                }
                else if (car6int == 15)
                {
                    if (Game.Player.WantedLevel == 0)
                    {
                        blip5 = World.CreateBlip(Cord5);
                        if (blip5.Exists())
                        {
                            blip5.Sprite = BlipSprite.Standard;
                            blip5.Color = BlipColor.Yellow;
                            blip5.Name = "The Collector Hide Out";
                            blip5.ShowRoute = true;
                        }
                        car6int = 20;
                    }
                    // Dying and a destroyed car fail only while wanted is above 0; every fail path
                    // deletes both guards.
                    if (Game.Player.Character.Health == 0)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You Died!", 5000);
                            car6active = false;
                            p3.Delete();
                            p2.Delete();
                            car6int = -1;
                        }

                    }
                    if (Car6.IsDead)
                    {
                        if (Game.Player.WantedLevel == 0)
                        {

                        }
                        else
                        {
                            BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "The car was destroyed!", 5000);
                            car6active = false;
                            p3.Delete();
                            p2.Delete();
                            car6int = -1;

                        }

                    }
                    // Leaving the car fails regardless of wanted level, as in heist 5.
                    if (Game.Player.Character.IsInVehicle(Car6) == false)
                    {
                        
                        BigMessageThread.MessageInstance.ShowSimpleShard("~r~Heist Failed!", "You left the car!", 5000);
                        car6active = false;
                        car6int = -1;
                        p3.Delete();
                        p2.Delete();
                        

                    }
                }
                else if (car6int == 20)
                {
                    // Delivery matches heist 5, but removes both guards and pays Car6Cost, which
                    // stays at 300000 because no ini key sets it.
                    if (Game.Player.Character.Position.DistanceTo(Cord5) < 1.5f && Game.Player.Character.IsInVehicle(Car6))
                    {

                        DisplayHelpTextThisFrame("Press ~INPUT_CONTEXT~ to give the car to ~r~'The Collecter'");
                        if (Game.IsControlJustPressed(GTA.Control.Context))
                        {
                            if (KeepTheCar == true)
                            {
                            }
                            else
                            {
                                Car6.Delete();
                            }
                            BigMessageThread.MessageInstance.ShowSimpleShard("~g~Heist Passed!", "You have been given your money!", 5000);
                            Game.Player.Money = Game.Player.Money + Car6Cost;
                            blip5.Alpha = 0;
                            blip5.ShowRoute = false;
                            blip5.Delete();
                            p2.Delete();
                            p3.Delete();
                            car6active = false;
                            car6int = -1;
                        }
                    }
                }
            }
        }

        void onKeyDown(object sender, KeyEventArgs e)
        {
        }
    }
}
