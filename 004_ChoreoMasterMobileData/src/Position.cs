/*
 * Holds one spot on the floor in stage coordinates, with optional control points that bend the
 * path toward the next position and optional easing points for movement timing. Floor's SizeLeft
 * and SizeFront convert canvas points to and from stage coordinates, flipping the vertical axis.
 * The Transform methods switch a path between straight (no control points), simple (one control
 * point) and complex (two control points), each taking the next position as the path's end.
 * PositionSamePlace sorts and groups positions by their place alone.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using ChoreoMasterMobile.Core;
using ChoreoMasterMobile.Core.Json;
using Newtonsoft.Json;

namespace ChoreoMasterMobile.Data
{
    public class Position : IDeepCloneable<Position>
    {
        /// <summary>
        /// Shared reference: DeepClone copies it rather than cloning the dancer, and
        /// Scene.DancersToPositions keys its lookup on it.
        /// </summary>
        public Dancer Dancer;

        /// <summary>
        /// Used by JSON deserialization and DeepClone; places the position at the stage origin.
        /// </summary>
        public Position() : this(0, 0)
        {
        }

        public Position(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, then overwrites X and Y with the stage
        /// equivalent of the canvas point.
        /// </summary>
        public Position(Point point, Floor floor) : this()
        {
            SetCanvasPoint(point, floor);
        }

        #region Json-Properties

        [JsonConverter(typeof(PositionFormatJsonConverter))]
        public double? O { get; set; }

        [JsonConverter(typeof(PositionFormatJsonConverter))]
        public double X { get; set; }

        [JsonConverter(typeof(PositionFormatJsonConverter))]
        public double Y { get; set; }

        /// <summary>
        /// Curve1 and Curve2 are written to JSON as BX/BY and CX/CY; the Transform methods test
        /// only the X component to tell which control points exist.
        /// </summary>
        [JsonConverter(typeof(PositionFormatJsonConverter))]
        [JsonProperty(PropertyName = "BX")]
        public double? Curve1X { get; set; }

        [JsonConverter(typeof(PositionFormatJsonConverter))]
        [JsonProperty(PropertyName = "BY")]
        public double? Curve1Y { get; set; }

        [JsonConverter(typeof(PositionFormatJsonConverter))]
        [JsonProperty(PropertyName = "CX")]
        public double? Curve2X { get; set; }

        [JsonConverter(typeof(PositionFormatJsonConverter))]
        [JsonProperty(PropertyName = "CY")]
        public double? Curve2Y { get; set; }

        /// <summary>
        /// GetMovementPath uses the two Movement points as control points of a Bezier from (0,0) to
        /// (1,1).
        /// </summary>
        [JsonConverter(typeof(PositionFormatJsonConverter))]
        public double? Movement1X { get; set; }

        [JsonConverter(typeof(PositionFormatJsonConverter))]
        public double? Movement1Y { get; set; }

        [JsonConverter(typeof(PositionFormatJsonConverter))]
        public double? Movement2X { get; set; }

        [JsonConverter(typeof(PositionFormatJsonConverter))]
        public double? Movement2Y { get; set; }

        #endregion

        /// <summary>
        /// Copies every value field, but the clone keeps the same Dancer instance as this one.
        /// </summary>
        public Position DeepClone()
        {
            return new Position
            {
                Dancer = Dancer,
                O = O,
                X = X,
                Y = Y,
                Curve1X = Curve1X,
                Curve1Y = Curve1Y,
                Curve2X = Curve2X,
                Curve2Y = Curve2Y,
                Movement1X = Movement1X,
                Movement1Y = Movement1Y,
                Movement2X = Movement2X,
                Movement2Y = Movement2Y
            };
        }

        /// <summary>
        /// Skips the square root, which is enough for comparing distances; from (0,0) to (3,4) this
        /// gives 25, and Distance gives 5.
        /// </summary>
        public double SquaredDistance(Position other)
        {
            return Math.Pow(X - other.X, 2) + Math.Pow(Y - other.Y, 2);
        }

        public double SquaredDistance(Point other)
        {
            return Math.Pow(X - other.X, 2) + Math.Pow(Y - other.Y, 2);
        }

        public double Distance(Position other)
        {
            return Math.Sqrt(SquaredDistance(other));
        }

        public double Distance(Point other)
        {
            return Math.Sqrt(SquaredDistance(other));
        }

        /// <summary>
        /// Returns this point minus the target, in stage coordinates: this (5,2) from target (1,1)
        /// gives the vector (4,1).
        /// </summary>
        public Vector From(Position target)
        {
            return new Point(X, Y) - new Point(target.X, target.Y);
        }

        public Vector From(Point target)
        {
            return new Point(X, Y) - new Point(target.X, target.Y);
        }

        /// <summary>
        /// Clearing both control points makes the path to the next position a straight line.
        /// </summary>
        public void TransformToStraight()
        {
            Curve1X = null;
            Curve1Y = null;
            Curve2X = null;
            Curve2Y = null;
        }

        /// <summary>
        /// Two control points are merged into their midpoint, and a single one is kept. With none,
        /// the control point goes on the midpoint of the straight segment, so the curve starts out
        /// straight: this (0,0) with next (4,2) gives Curve1 (2,1).
        /// </summary>
        public void TransformToSimpleCurve(Position next)
        {
            if (Curve1X != null)
            {
                if (Curve2X != null)
                {
                    Curve1X = (Curve1X + Curve2X) / 2;
                    Curve1Y = (Curve1Y + Curve2Y) / 2;
                    Curve2X = null;
                    Curve2Y = null;
                }
            }
            else
            {
                Curve1X = (X + next.X) / 2;
                Curve1Y = (Y + next.Y) / 2;
            }
        }

        /// <summary>
        /// A single control point C is raised to two points at (P0+2C)/3 and (2C+next)/3, the
        /// standard degree elevation that keeps the curve's shape unchanged. With none, the points
        /// go at one and two thirds of the straight segment: this (0,0) with next (3,6) gives (1,2)
        /// and (2,4). Two existing points are left alone.
        /// </summary>
        public void TransformToComplexCurve(Position next)
        {
            if (Curve1X != null)
            {
                if (Curve2X == null)
                {
                    var curveX = Curve1X;
                    var curveY = Curve1Y;

                    Curve1X = (X + 2 * curveX) / 3;
                    Curve1Y = (Y + 2 * curveY) / 3;

                    Curve2X = (2 * curveX + next.X) / 3;
                    Curve2Y = (2 * curveY + next.Y) / 3;
                }
            }
            else
            {
                Curve1X = (2 * X + next.X) / 3;
                Curve1Y = (2 * Y + next.Y) / 3;
                Curve2X = (X + 2 * next.X) / 3;
                Curve2Y = (Y + 2 * next.Y) / 3;
            }
        }

        /// <summary>
        /// Compares only X and Y through DoubleEquals; the dancer and all control points are
        /// ignored.
        /// </summary>
        public bool EqualPosition(Position position)
        {
            return X.DoubleEquals(position.X) && Y.DoubleEquals(position.Y);
        }

        public Point GetCanvasPoint(Floor floor)
        {
            return ConvertToCanvasPoint(X, Y, floor);
        }

        public void SetCanvasPoint(Point point, Floor floor)
        {
            var positionPoint = GetPositionPoint(point, floor);
            X = positionPoint.Item1;
            Y = positionPoint.Item2;
        }

        /// <summary>
        /// Returns null unless both components are set, so a half-set control point counts as
        /// absent.
        /// </summary>
        public Point? GetCurve1CanvasPoint(Floor floor)
        {
            if (!Curve1X.HasValue || !Curve1Y.HasValue)
            {
                return null;
            }

            return ConvertToCanvasPoint(Curve1X.Value, Curve1Y.Value, floor);
        }

        /// <summary>
        /// A null point removes this control point, setting both components back to null.
        /// </summary>
        public void SetCurve1CanvasPoint(Point? point, Floor floor)
        {
            if (point != null)
            {
                var positionPoint = GetPositionPoint(point.Value, floor);
                Curve1X = positionPoint.Item1;
                Curve1Y = positionPoint.Item2;
            }
            else
            {
                Curve1X = null;
                Curve1Y = null;
            }
        }

        public Point? GetCurve2CanvasPoint(Floor floor)
        {
            if (!Curve2X.HasValue || !Curve2Y.HasValue)
            {
                return null;
            }

            return ConvertToCanvasPoint(Curve2X.Value, Curve2Y.Value, floor);
        }

        public void SetCurve2CanvasPoint(Point? point, Floor floor)
        {
            if (point != null)
            {
                var positionPoint = GetPositionPoint(point.Value, floor);
                Curve2X = positionPoint.Item1;
                Curve2Y = positionPoint.Item2;
            }
            else
            {
                Curve2X = null;
                Curve2Y = null;
            }
        }

        /// <summary>
        /// Shows at most two decimals, so X 1.5 and Y 2 print as [1.5 | 2]; the decimal separator
        /// follows the current culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[{0:0.##} | {1:0.##}]", X, Y);
        }

        /// <summary>
        /// Returns null when Movement1X is unset. Otherwise it builds one open figure over the unit
        /// square, with a stroked cubic Bezier from (0,0) to (1,1) that uses Movement1 and
        /// Movement2 as its control points.
        /// </summary>
        public PathGeometry GetMovementPath()
        {
            if (Movement1X == null)
            {
                return null;
            }

            var pathFigures = new List<PathFigure>();

            pathFigures.Add(
                new PathFigure
                (
                    new Point(0, 0),
                    new List<PathSegment>
                    {
                        new BezierSegment(
                            new Point((double) Movement1X, (double) Movement1Y),
                            new Point((double) Movement2X, (double) Movement2Y),
                            new Point(1, 1),
                            true)
                    },
                    false
                )
            );

            return new PathGeometry(pathFigures);
        }

        #region (static)

        /// <summary>
        /// The stage origin maps to canvas (SizeLeft, SizeFront), and stage Y grows upward on the
        /// canvas: with SizeLeft 5 and SizeFront 4, stage (1,1) becomes canvas (6,3).
        /// </summary>
        public static Point ConvertToCanvasPoint(double x, double y, Floor floor)
        {
            return new Point(
                x + floor.SizeLeft,
                floor.SizeFront - y
            );
        }

        /// <summary>
        /// The inverse of ConvertToCanvasPoint: with SizeLeft 5 and SizeFront 4, canvas (6,3) goes
        /// back to stage (1,1).
        /// </summary>
        private static Tuple<double, double> GetPositionPoint(Point p, Floor floor)
        {
            return Tuple.Create(p.X - floor.SizeLeft, floor.SizeFront - p.Y);
        }

        #endregion
    }

    public class PositionSamePlace : EqualityComparer<Position>, IComparer<Position>
    {
        /// <summary>
        /// Positions within EqualPosition's tolerance compare as 0. Otherwise they are ordered by
        /// X, then by Y.
        /// </summary>
        public int Compare(Position x, Position y)
        {
            if (x.EqualPosition(y))
            {
                return 0;
            }

            var val = x.X.CompareTo(y.X);
            if (val != 0)
            {
                return val;
            }

            val = x.Y.CompareTo(y.Y);
            if (val != 0)
            {
                return val;
            }

            return 1;
        }

        /// <summary>
        /// Positions count as equal by place alone, whatever their dancers or curves.
        /// </summary>
        public override bool Equals(Position x, Position y)
        {
            return x.EqualPosition(y);
        }

        public override int GetHashCode(Position obj)
        {
            // Equals allows a small tolerance, so equal positions can differ in any value that a
            // hash is taken from. Only a hash shared by all positions agrees with it.
            return 0;
        }
    }
}
