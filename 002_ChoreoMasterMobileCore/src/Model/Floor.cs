/*
 * Describes a dance floor by its distances from a central origin to each edge, plus margins beyond
 * each edge. From these it derives the total size, the box that includes the margins, and a grid
 * of unit lines for drawing. Only the eight side values are stored and cloned; every derived
 * member is recomputed on each access and left out of JSON.
 */
using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;

namespace ChoreoMasterMobile.Core.Model
{
    [JsonObject(IsReference = true)]
    public class Floor : IDeepCloneable<Floor>, INotifyPropertyChanged
    {
        /// <summary>
        /// Sizes run outward from the origin, so y spans -SizeBack to SizeFront. For example, back
        /// 4 and front 6 give a Height of 10.
        /// </summary>
        [JsonIgnore]
        public int Height => SizeFront + SizeBack;

        [JsonIgnore]
        public int Width => SizeLeft + SizeRight;

        /// <summary>
        /// Each Box value adds a side's margin to its size; BoxHeight and BoxWidth sum them in the
        /// same way as Height and Width.
        /// </summary>
        [JsonIgnore]
        public int BoxFront => SizeFront + MarginFront;

        [JsonIgnore]
        public int BoxBack => SizeBack + MarginBack;

        [JsonIgnore]
        public int BoxLeft => SizeLeft + MarginLeft;

        [JsonIgnore]
        public int BoxRight => SizeRight + MarginRight;

        [JsonIgnore]
        public int BoxHeight => BoxFront + BoxBack;

        [JsonIgnore]
        public int BoxWidth => BoxLeft + BoxRight;



        public int SizeLeft { get; set; }

        public int SizeRight { get; set; }

        public int SizeBack { get; set; }

        public int SizeFront { get; set; }

        public int MarginLeft { get; set; }

        public int MarginRight { get; set; }

        public int MarginBack { get; set; }

        public int MarginFront { get; set; }


        /// <summary>
        /// Yields one horizontal line per whole y from -SizeBack to SizeFront, then one vertical
        /// line per whole x from -SizeLeft to SizeRight, which is why each count is the extent plus
        /// one. For example, back 2 and front 3 give 6 horizontal lines. Lines at 0 or on an edge
        /// get importance 255 and the rest get 50. A new sequence is built on each enumeration.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<Line> Lines
        {
            get => Enumerable
                .Range(-SizeBack, Height + 1)
                .Select(y => new Line
                {
                    Start = new Coords(-SizeLeft, y),
                    End = new Coords(SizeRight, y),
                    Importance = (byte)(y.In(0, -SizeBack, SizeFront) ? 255 : 50)
                })
                .Union(Enumerable
                    .Range(-SizeLeft, Width + 1)
                    .Select(x => new Line
                    {
                        Start = new Coords(x, -SizeBack),
                        End = new Coords(x, SizeFront),
                        Importance = (byte)(x.In(0, -SizeLeft, SizeRight) ? 255 : 50)
                    })
                );
        }



        /// <summary>
        /// Copies only the eight stored side values, since every other member is derived from them.
        /// </summary>
        public Floor DeepClone() => new Floor
        {
            SizeFront = this.SizeFront,
            SizeBack = this.SizeBack,
            SizeLeft = this.SizeLeft,
            SizeRight = this.SizeRight,
            MarginFront = this.MarginFront,
            MarginBack = this.MarginBack,
            MarginLeft = this.MarginLeft,
            MarginRight = this.MarginRight
        };

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
