/*
 * Defines three position transformations that share the ITransformation interface: translation of
 * one chosen target point, rotation, and directional scaling. Each constructor stores its
 * parameters and builds a readable Description. Each Apply returns the result of a
 * position-dictionary extension method and leaves the work to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChoreoMasterMobile.Core.Controller;

namespace ChoreoMasterMobile.Core.Model
{
    public static class TransformationTargetExtensions
    {
        /// <summary>
        /// Any value other than Coords or Curve1 falls to the default and is named "Second Curve
        /// Point".
        /// </summary>
        public static string GetName(this TransformationTarget target)
        {
            switch (target)
            {
                case TransformationTarget.Coords: return "Coordinates";
                case TransformationTarget.Curve1: return "First Curve Point";
                default: return "Second Curve Point";
            }
        }
    }


    public class TranslationTransformation : ITransformation
    {
        protected Coords TranslationVector;
        protected TransformationTarget Target;

        public string Description { get; protected set; }


        public TranslationTransformation(Coords translationVector, TransformationTarget target)
        {
            TranslationVector = translationVector;
            Target = target;
            Description = $"Move {target.GetName()} by {translationVector}";
        }


        public IDictionary<DancerId,Position> Apply(IDictionary<DancerId, Position> positions)
        {
            switch (Target)
            {
                case TransformationTarget.Coords:
                    return positions.Translate(TranslationVector);
                case TransformationTarget.Curve1:
                    return positions.TranslateCurve1(TranslationVector);
                case TransformationTarget.Curve2:
                    return positions.TranslateCurve2(TranslationVector);
                // A target outside the three handled cases yields an empty dictionary rather than
                // the unchanged input.
                default:
                    return new Dictionary<DancerId, Position>();
            }
        }
    }


    public class CenterRotationTransformation : ITransformation
    {
        protected double RotationAngle;
        protected bool RotateAroundOrigin;

        public string Description { get; protected set; }


        public CenterRotationTransformation(double rotationAngle, bool rotateAroundOrigin)
        {
            RotationAngle = rotationAngle;
            RotateAroundOrigin = rotateAroundOrigin;
            // The angle is in radians and is shown in degrees with at most two decimals; for
            // example, Math.PI / 2 gives "Rotate by 90°".
            Description = $"Rotate by {rotationAngle * 180 / Math.PI:0.##}°";
            if (rotateAroundOrigin)
            {
                Description += " around origin";
            }
        }


        public IDictionary<DancerId,Position> Apply(IDictionary<DancerId, Position> positions)
        {
            // Without origin rotation, the pivot is the centre of the circle that encloses the
            // distinct dancer coordinates. Distinct keeps dancers standing on the same spot from
            // counting twice.
            Coords rotationCenter = RotateAroundOrigin 
                ? Coords.Origin
                : positions.Select(p => p.Value.Coords).Distinct().GetEnclosingCircle().Center;

            return positions.Rotate(rotationCenter, RotationAngle);
        }
    }


    public class DirectionalScalingTransformation : ITransformation
    {
        protected Coords Scaling;
        protected DiagonalDirection ScalingDirection;

        public string Description { get; protected set; }


        public DirectionalScalingTransformation(Coords scaling, DiagonalDirection direction)
        {
            Scaling = scaling;
            ScalingDirection = direction;
            Description = $"Scale by {scaling} towards {ScalingDirection.GetName()}";
        }


        public IDictionary<DancerId,Position> Apply(IDictionary<DancerId, Position> positions)
        {
            // The X and Y components of Scaling are passed as separate factors along the chosen
            // diagonal direction.
            return positions.Scale(ScalingDirection, Scaling.X, Scaling.Y);
        }
    }
}
