// Plain stand-in for GTA V's world: keeps the entities and blips that exist, so that the host can find them.
using System;
using System.Collections.Generic;
using GTA.Math;

namespace GTA
{
    public static class World
    {
        public static readonly List<Entity> Entities = new List<Entity>();

        public static readonly List<Blip> Blips = new List<Blip>();

        public static Blip CreateBlip(Vector3 position)
        {
            var blip = new Blip { Position = position };
            Blips.Add(blip);
            return blip;
        }

        /// <summary>
        /// Heading is ignored here and in CreatePed; ScriptHookVDotNet spawns the entity facing
        /// that heading.
        /// </summary>
        public static Vehicle CreateVehicle(Model model, Vector3 position, float heading)
        {
            return Spawn(new Vehicle(model, position));
        }

        public static Ped CreatePed(Model model, Vector3 position, float heading)
        {
            return Spawn(new Ped(model, position));
        }

        private static T Spawn<T>(T entity) where T : Entity
        {
            Entities.Add(entity);
            Console.WriteLine(entity + " created at " + entity.Position);
            return entity;
        }
    }

    public enum BlipSprite
    {
        Standard,
        Enemy
    }

    public enum BlipColor
    {
        Yellow,
        Red
    }

    public sealed class Blip
    {
        private bool showRoute;

        public BlipSprite Sprite { get; set; }

        public BlipColor Color { get; set; }

        public string Name { get; set; }

        public int Alpha { get; set; } = 255;

        public Vector3 Position { get; set; }

        public bool ShowRoute
        {
            get { return showRoute; }
            set
            {
                if (value && !showRoute)
                {
                    Console.WriteLine("Route set to blip \"" + Name + "\" at " + Position);
                }
                showRoute = value;
            }
        }

        /// <summary>
        /// Exists here only checks World.Blips; ScriptHookVDotNet asks the game through a native.
        /// </summary>
        public bool Exists()
        {
            return World.Blips.Contains(this);
        }

        public void Delete()
        {
            if (World.Blips.Remove(this))
            {
                Console.WriteLine("Blip \"" + Name + "\" removed");
            }
        }
    }
}
