using System;

namespace Visualization.Common
{
    /// <summary>
    /// A three-component vector, used by DatFile for the gradient of each voxel.
    /// </summary>
    public class Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public float Magnitude
        {
            get { return (float)Math.Sqrt(X * X + Y * Y + Z * Z); }
        }

        /// <summary>
        /// Scales the vector in place to length 1; a zero vector gives NaN components.
        /// </summary>
        public void Normalize()
        {
            float magnitude = Magnitude;
            X /= magnitude;
            Y /= magnitude;
            Z /= magnitude;
        }
    }
}
