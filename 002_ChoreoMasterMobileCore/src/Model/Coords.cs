using System;
using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Json;
using Newtonsoft.Json;

namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// Ordering is by Y ascending, and ties are broken by X descending (see CompareTo).
    /// </summary>
    public struct Coords : IComparable<Coords>
    {
        [JsonConverter(typeof(PositionFormatJsonConverter))]
        public readonly double X;

        [JsonConverter(typeof(PositionFormatJsonConverter))]
        public readonly double Y;



        /// <summary>
        /// The fields are readonly, so Newtonsoft.Json must deserialize through this constructor,
        /// matching x and y to X and Y by name.
        /// </summary>
        [JsonConstructor]
        public Coords(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }



        // Vector addition
        public static Coords operator +(Coords a, Coords b)
        {
            return new Coords(a.X + b.X, a.Y + b.Y);
        }

        // Vector subtraction
        public static Coords operator -(Coords a, Coords b)
        {
            return new Coords(a.X - b.X, a.Y - b.Y);
        }

        // Vector multiplication with scalar 
        public static Coords operator *(double mult, Coords p)
        {
            return new Coords(p.X * mult, p.Y * mult);
        }

        // Vector division by scalar 
        public static Coords operator /(Coords p, double div)
        {
            return new Coords(p.X.DivideSafe(div), p.Y.DivideSafe(div));
        }

        // equality operator
        public static bool operator ==(Coords a, Coords b)
        {
            return a.X.DoubleEquals(b.X) && a.Y.DoubleEquals(b.Y);
        }

        // inequality operator
        public static bool operator !=(Coords a, Coords b)
        {
            return !(a == b);
        }



        /// <summary>
        /// Retruns the squared distance between two points.
        /// This is much faster than calculation the actual distance and used
        /// when relative distances are comapared, for example when figuring
        /// out which of two points is closer to a third point.
        /// </summary>
        public static double operator %(Coords a, Coords b)
        {
            return a.DistanceSquared(b);
        }

        /// <summary>
        /// Returns the distance between two points.
        /// </summary>
        public static double operator ^(Coords a, Coords b)
        {
            return a.Distance(b);
        }



        public override bool Equals(object obj)
        {
            return obj is Coords && this == (Coords)obj;
        }

        public override int GetHashCode()
        {
            // == allows a small tolerance, so equal coords can lie on either side of any rounding
            // step (-3.5 and -3.4999999 round apart). Only a hash shared by all coords agrees
            // with it.
            return 0;
        }

        /// <summary>
        /// Squared Length for faster calculation without the sqrt.
        /// </summary>
        public double LengthSquared()
        {
            return Math.Pow(X, 2) + Math.Pow(Y, 2);
        }

        /// <summary>
        /// Length of this coords.
        /// </summary>
        public double Length()
        {
            return Math.Sqrt(LengthSquared());
        }

        /// <summary>
        /// Squared Distance to another point
        /// </summary>
        public double DistanceSquared(Coords other)
        {
            return (this - other).LengthSquared();
        }

        /// <summary>
        /// Distance to another point
        /// </summary>
        public double Distance(Coords other)
        {
            return (this - other).Length();
        }

        /// <summary>
        /// The scaler product of this coords with another coords.
        /// </summary>
        public double Dot(Coords other)
        {
            return this.X * other.X + this.Y * other.Y;
        }

        /// <summary>
        /// The 2D cross product with another coords (actually scalor).
        /// </summary>
        public double Cross(Coords other)
        {
            return this.X * other.Y - this.Y * other.X;
        }

        /// <summary>
        /// Divides both X and Y by the respective other argument.
        /// Useful for comparing the ratio between points.
        /// </summary>
        public Coords ScalingFrom(Coords origin)
        {
            return new Coords(X.DivideSafe(origin.X), Y.DivideSafe(origin.Y));
        }

        /// <summary>
        /// Returns a new point with X set to -X.
        /// </summary>
        public Coords MirrorX()
        {
            return new Coords(-X, Y);
        }

        /// <summary>
        /// Returns a new point with Y set to -Y.
        /// </summary>
        public Coords MirrorY()
        {
            return new Coords(X, -Y);
        }

        /// <summary>
        /// Relative angle to origin of coordinate system.
        /// Uses atan2() which automatically compensates the sign.
        /// </summary>
        public double GetAngle()
        {
            return Math.Atan2(Y, X);
        }



        public static Coords Origin { get { return new Coords(0, 0); } }
        public static Coords Base { get { return new Coords(1, 1); } }
        public static Coords BaseX { get { return new Coords(1, 0); } }
        public static Coords BaseY { get { return new Coords(0, 1); } }

        /// <summary>
        /// Rotate around coords origin.
        /// </summary>
        /// <param name="rotation">Rotation in radians.</param>
        public Coords GetRotated(double rotation)
        {
            double length = Length();
            // Converts to polar form and adds the rotation. For the origin, Atan2(0, 0) is 0 and
            // the length is 0, so the result is the origin again.
            double angle = Math.Atan2(Y, X) + rotation;

            // Example: (1, 0) rotated by π/2 gives about (0, 1). X comes out near 6e-17 rather
            // than exactly 0, because of floating-point error.
            return new Coords(length * Math.Cos(angle), length * Math.Sin(angle));
        }

        /// <summary>
        /// Rotate around another coords.
        /// </summary>
        /// <param name="rotation">Rotation in radians.</param>
        public Coords GetRotated(double rotation, Coords center)
        {
            // Moves the centre to the origin, rotates, then moves it back. Without the final
            // addition the point would stay relative to the centre.
            return (this - center).GetRotated(rotation) + center;
        }



        /// <summary>
        /// Scales around coords origin
        /// </summary>
        public Coords GetScaled(double scale)
        {
            return scale * this;
        }

        /// <summary>
        /// Scales around another coords.
        /// </summary>
        public Coords GetScaled(double scale, Coords center)
        {
            // Same translate, scale and translate-back order as GetRotated with a centre.
            return scale * (this - center) + center;
        }

        /// <summary>
        /// Scales around coords origin with two different values for X and Y.
        /// </summary>
        public Coords GetScaled(double scaleX, double scaleY)
        {
            return new Coords(scaleX * X, scaleY * Y);
        }

        /// <summary>
        /// Scales around another coords with two different values for X and Y.
        /// </summary>
        public Coords GetScaled(double scaleX, double scaleY, Coords center)
        {
            return (this - center).GetScaled(scaleX, scaleY) + center;
        }



        public Coords GetSquared()
        {
            return new Coords(X.Square(), Y.Square());
        }

        public Coords GetSquaredKeepSign()
        {
            // Squares each component but keeps its sign, e.g. (-3, 2) gives (-9, 4).
            return new Coords(X * Math.Abs(X), Y * Math.Abs(Y));
        }

        public Coords GetSquareRooted()
        {
            // A negative component gives NaN, because Math.Sqrt of a negative number is NaN.
            return new Coords(Math.Sqrt(X), Math.Sqrt(Y));
        }

        public Coords GetSquareRootedKeepSign()
        {
            // Inverse of GetSquaredKeepSign, e.g. (-9, 4) gives (-3, 2). Math.Sign(0) is 0, so a
            // zero component stays zero.
            return new Coords(Math.Sign(X) * Math.Sqrt(Math.Abs(X)), Math.Sign(Y) * Math.Sqrt(Math.Abs(Y)));
        }

        public Coords Towards(Coords direction, double ratio)
        {
            // Ratio 0 returns this point and 1 returns direction. Other values extrapolate.
            // Example: (0, 0) towards (10, 4) with ratio 0.5 gives (5, 2).
            return this + ratio * (direction - this);
        }

        /// <summary>
        /// Moves the point to match the respective resolution.
        /// Can also be used for room size.
        /// </summary>
        /// <param name="resolution">Minor resolution of the X and Y axis</param>
        /// <param name="origin">If not null, snaps to the respective origin value when it is closer</param>
        public Coords FitToResolution(double resolution, Coords? origin = null)
        {
            double x = X.RoundToRatio(resolution);
            double y = Y.RoundToRatio(resolution);

            if (origin != null)
            {
                // Each axis is decided on its own. The origin value wins only when strictly closer
                // than the rounded value, so a tie keeps the rounded value.
                if (Math.Abs(X - origin.Value.X) < Math.Abs(X - x))
                    x = origin.Value.X;

                if (Math.Abs(Y - origin.Value.Y) < Math.Abs(Y - y))
                    y = origin.Value.Y;
            }

            return new Coords(x, y);
        }

        public bool IsInRectangle(Rectangle rectangle)
        {
            // Y is checked with Bottom as the lower bound and Top as the upper bound.
            return this.X.IsBetween(rectangle.Left, rectangle.Right) && this.Y.IsBetween(rectangle.Bottom, rectangle.Top);
        }



        public override string ToString()
        {
            // "0.##" prints at most two decimals and drops trailing zeros, e.g. "( 1.5 | 2 )". It
            // uses the current culture's decimal separator.
            return $"( {X:0.##} | {Y:0.##} )";
        }

        public int CompareTo(Coords other)
        {
            // Compares exactly, not through DoubleEquals. Two coords that are equal under == can
            // therefore still compare as non-zero.
            int compared = Y.CompareTo(other.Y);

            if (compared == 0)
                compared = -X.CompareTo(other.X);

            return compared;
        }
    }
}
