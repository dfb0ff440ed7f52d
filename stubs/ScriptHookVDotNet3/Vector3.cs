// Plain stand-in for ScriptHookVDotNet's Vector3: a point in the game world.
using System;
using System.Globalization;

namespace GTA.Math
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float DistanceTo(Vector3 position)
        {
            float x = position.X - X, y = position.Y - Y, z = position.Z - Z;
            return (float)System.Math.Sqrt(x * x + y * y + z * z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", X, Y, Z);
        }
    }
}
