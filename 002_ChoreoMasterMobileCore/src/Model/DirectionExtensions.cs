/*
 * Maps four-way and diagonal directions to their horizontal or vertical part, their opposite and a
 * display name, using each enum's byte value.
 */
namespace ChoreoMasterMobile.Core.Model
{
    using static DiagonalDirection;
    using static Direction;
    using Helper;

    public static class DirectionExtensions
    {
        public static Direction GetHorizontalDirection(this DiagonalDirection direction)
            => direction.In(BottomLeft, TopLeft) ? Left : Right;

        /// <summary>
        /// Underlying values 2 and 3 count as Bottom, lower values as Top.
        /// </summary>
        public static Direction GetVerticalDirection(this DiagonalDirection direction)
            => (byte)direction >= 2 ? Bottom : Top;

        /// <summary>
        /// Adding 2 modulo 4 wraps around the four values, so 3 becomes (3+2)%4 = 1.
        /// </summary>
        public static Direction GetOpposite(this Direction direction)
            => (Direction)(((byte)direction + 2) % 4);

        public static DiagonalDirection GetOpposite(this DiagonalDirection direction)
            => (DiagonalDirection)(((byte)direction + 2) % 4);

        public static bool IsHorizontal(this Direction direction) => direction.In(Left, Right);

        public static bool IsVertical(this Direction direction) => direction.In(Bottom, Top);

        /// <summary>
        /// Any value other than Left, Bottom or Top gets the name "Right".
        /// </summary>
        public static string GetName(this Direction direction) => direction == Left ? "Left" : direction == Bottom ? "Bottom" : direction == Top ? "Top" : "Right";

        public static string GetName(this DiagonalDirection direction) => direction == BottomLeft ? "BottomLeft" : direction == TopLeft ? "TopLeft" : direction == TopRight ? "TopRight" : "BottomRight";
    }
}
