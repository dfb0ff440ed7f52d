// Plain stand-in for GTA V's entities: the values that the script reads, set by the script or by the host.
using System;
using GTA.Math;

namespace GTA
{
    public enum VehicleHash
    {
        Toros = -1168952148,
        Dominator2 = -915704871,
        GT500 = -2079788230,
        Zentorno = -1403128555,
        ItaliGTB = -2048333973
    }

    public enum WeaponHash
    {
        CarbineRifle = -2084633992
    }

    public struct Model
    {
        public Model(int hash)
        {
            Hash = hash;
        }

        public int Hash { get; }

        public static implicit operator Model(VehicleHash hash)
        {
            return new Model((int)hash);
        }

        public override string ToString()
        {
            return Enum.IsDefined(typeof(VehicleHash), Hash) ? ((VehicleHash)Hash).ToString() : Hash.ToString();
        }
    }

    public abstract class Entity
    {
        protected Entity(Model model, Vector3 position, int health)
        {
            Model = model;
            Position = position;
            Health = health;
        }

        public Model Model { get; }

        public Vector3 Position { get; set; }

        public int Health { get; set; }

        /// <summary>
        /// Dead here just means health at zero or below; ScriptHookVDotNet asks the game through a
        /// native.
        /// </summary>
        public bool IsDead
        {
            get { return Health <= 0; }
        }

        public bool IsPersistent { get; set; }

        /// <summary>
        /// Existence here is membership of World.Entities; ScriptHookVDotNet asks the game whether
        /// the entity's handle still exists.
        /// </summary>
        public bool Exists()
        {
            return World.Entities.Contains(this);
        }

        public void Delete()
        {
            if (World.Entities.Remove(this))
            {
                Console.WriteLine(this + " deleted");
            }
        }

        public override string ToString()
        {
            return GetType().Name + " " + Model;
        }
    }

    public sealed class Vehicle : Entity
    {
        private int lockStatus = 1;

        public Vehicle(Model model, Vector3 position) : base(model, position, 1000)
        {
        }

        public bool IsAlarmSet { get; set; }

        // 1: unlocked; any other state keeps the player from simply opening the doors.
        public int LockStatus
        {
            get { return lockStatus; }
            set
            {
                Console.WriteLine(this + " doors " + (value == 1 ? "unlocked" : "locked") + " (" + value + ")");
                lockStatus = value;
            }
        }
    }

    public sealed class Ped : Entity
    {
        public Ped(Model model, Vector3 position) : base(model, position, 200)
        {
        }

        public Vehicle CurrentVehicle { get; private set; }

        public bool IsEnemy { get; set; }

        public WeaponCollection Weapons { get; } = new WeaponCollection();

        public bool IsInVehicle(Vehicle vehicle)
        {
            return CurrentVehicle == vehicle;
        }

        // The host's part: the player gets in or out.
        public void EnterVehicle(Vehicle vehicle)
        {
            CurrentVehicle = vehicle;
            Position = vehicle.Position;
            Console.WriteLine("Got in " + vehicle);
        }

        public void LeaveVehicle()
        {
            if (CurrentVehicle != null)
            {
                Console.WriteLine("Got out of " + CurrentVehicle);
            }
            CurrentVehicle = null;
        }
    }

    public sealed class WeaponCollection
    {
        public WeaponHash? Current { get; private set; }

        /// <summary>
        /// Ammo and the loaded flag are ignored here and an unequipped weapon is not kept;
        /// ScriptHookVDotNet gives the ped the weapon and its ammo.
        /// </summary>
        public void Give(WeaponHash weapon, int ammo, bool equipNow, bool isAmmoLoaded)
        {
            if (equipNow)
            {
                Current = weapon;
            }
        }

        public void Select(WeaponHash weapon)
        {
            Current = weapon;
        }
    }
}
