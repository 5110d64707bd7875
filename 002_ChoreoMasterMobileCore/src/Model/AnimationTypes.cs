/*
 * Byte-sized enums for four sides and four corners, both listed clockwise.
 */
namespace ChoreoMasterMobile.Core.Model
{
	public enum Direction : byte { Top, Right, Bottom, Left };
	public enum DiagonalDirection : byte { TopLeft, TopRight, BottomRight, BottomLeft }
}
