/*
 * Reads a choreography saved in the older JSON layout and converts it into the current Model
 * types. ImportFromFile reads the file and hands the text to Import, which deserializes it into
 * the nested protected classes and calls Choreography.ToNew. That method assigns role and dancer
 * IDs and passes the dancer map down to each Scene and Position conversion. Afterwards the music
 * path is resolved against the location of the loaded file.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MoreLinq;
using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Model;

namespace ChoreoMasterMobile.Core.Json
{
    public static class OldModel
    {
        public static Model.Choreography Import(string json)
        {
            return JsonConvert.DeserializeObject<Choreography>(json).ToNew();
        }

        public static Model.Choreography ImportFromFile(string loadFilePath)
        {
            // The path is opened read-only, and the reader disposes the stream when the using
            // block ends.
            using (var sr = new StreamReader(new FileStream(loadFilePath, FileMode.Open, FileAccess.Read)))
            {
                var imported = Import(sr.ReadToEnd());

                // Prefers the relative path resolved from the file's location; if that file is
                // absent but the stored absolute path exists, the relative path is recomputed from
                // the absolute one instead, and when neither exists both values are left as they
                // were.
                if (!string.IsNullOrWhiteSpace(imported.Settings.MusicPathRelative))
                {
                    var musicPath = FileHelper.MakeAbsolutePath(loadFilePath, imported.Settings.MusicPathRelative);

                    if (File.Exists(musicPath))
                        imported.Settings.MusicPathAbsolute = musicPath;
                    else if (File.Exists(imported.Settings.MusicPathAbsolute))
                        imported.Settings.MusicPathRelative = FileHelper.MakeRelativePath(Path.GetFullPath(loadFilePath), imported.Settings.MusicPathAbsolute);
                }

                return imported;
            }
        }

        protected class Choreography
        {
            public String Name;
            public String Subtitle;
            public String Date;
            public String Variation;
            public String Author;
            public String Description;
            public DateTime LastSaveDate;

            public Settings Settings;
            public Floor Floor;
            public IList<Role> Roles;
            public IList<Dancer> Dancers;
            public IList<Scene> Scenes;

            public Model.Choreography ToNew()
            {
                // Roles are sorted by ZIndex, highest first, and numbered in that order, so ZIndex
                // values 5, 2, 9 become RoleId 1, 2, 0. The dictionary is keyed by the old Role
                // object, and since Role does not override equality, lookups must use the very
                // same instances.
                var roles = Roles.OrderByDescending(r => r.ZIndex).Index().ToDictionary(r => r.Value, r => r.Value.ToNew((RoleId)r.Key));
                // Dancers keep list order for their DancerId, so the first dancer gets 0.
                // roles[d.Value.Role] throws KeyNotFoundException unless each dancer's Role is one
                // of the objects in Roles.
                var dancers = Dancers.Index().ToDictionary(d => d.Value, d => d.Value.ToNew((DancerId)d.Key, roles[d.Value.Role].Index));

                // Roles and Dancers are re-keyed by their new IDs, every scene is converted with
                // the old-to-new dancer map, and the first scene becomes current.
                return new Model.Choreography
                {
                    Name = Name,
                    Subtitle = Subtitle,
                    Date = Date,
                    Variation = Variation,
                    Author = Author,
                    Description = Description,
                    LastSaveDate = LastSaveDate,
                    Settings = Settings.ToNew(),
                    Floor = Floor.ToNew(),
                    Roles = roles.Select(r => r.Value).ToDictionary(r => r.Index),
                    Dancers = dancers.Select(d => d.Value).ToDictionary(d => d.Index),
                    SceneList = { Scenes = Scenes.Select(s => s.ToNew(dancers)).ToList(), CurrentSceneIndex = 0 },
                };
            }
        }

        protected class Settings
        {
            public Int32 AnimationMilliseconds;
            public FrontPosition FrontPosition;
            public FrontPosition DancerPosition;
            public Int32 Resolution;
            public Decimal Transparency;
            public Boolean PositionsAtSide;
            public String FloorColor;
            public Decimal DancerSize;
            public String MusicPathAbsolute;
            public String MusicPathRelative;
            public Boolean ShowTimestamps;

            public Model.Settings ToNew()
            {
                return new Model.Settings();
            }
        }

        public enum FrontPosition
        {
            Top, Right, Bottom, Left
        }

        protected class Floor
        {
            public Int32 SizeFront;
            public Int32 SizeBack;
            public Int32 SizeLeft;
            public Int32 SizeRight;

            public Model.Floor ToNew()
            {
                // Floor sizes are copied unchanged, and each of the four margins, which the old
                // layout lacks, is set to 1.
                return new Model.Floor
                {
                    SizeFront = SizeFront,
                    SizeBack = SizeBack,
                    SizeLeft = SizeLeft,
                    SizeRight = SizeRight,

                    MarginBack = 1,
                    MarginFront = 1,
                    MarginLeft = 1,
                    MarginRight = 1,
                };
            }
        }

        protected class Role
        {
            public String Name;
            public String Color;
            public Int32 ZIndex;

            public Model.Role ToNew(RoleId index)
            {
                return new Model.Role
                {
                    Name = Name,
                    Color = new Paint(Color),
                    Index = index,
                };
            }
        }

        protected class Dancer
        {
            public String Name;
            public String Shortcut;
            public String Icon;
            public String Color;
            public Role Role; //Of Type Role

            public Model.Dancer ToNew(DancerId dancerId, RoleId roleId)
            {
                // A null Color stays null rather than becoming a Paint; the role ID is the one
                // assigned in Choreography.ToNew.
                return new Model.Dancer(dancerId, roleId)
                {
                    Name = Name,
                    Shortcut = Shortcut,
                    Icon = Icon,
                    Color = Color == null ? null : new Paint(Color) as Paint?,
                };
            }
        }

        protected class Scene
        {
            public String Name;
            public TimeSpan? Timestamp;
            public IList<Position> Positions; //Of type Position
            public String Text;
            public Boolean FixedPositions;
            public Int32 VariationDepth;
            public IList<IList<Scene>> Variations; //List of list of scenes
            public IList<Scene> CurrentVariation; //List of scene
            public String Color;

            public Model.Scene ToNew(IDictionary<Dancer, Model.Dancer> dancers)
            {
                // Positions are re-keyed by new DancerId through the dancer map; a dancer
                // appearing twice in one scene makes ToDictionary throw ArgumentException, and a
                // dancer not in the map throws KeyNotFoundException.
                return new Model.Scene
                {
                    Name = Name,
                    Timestamp = Timestamp,
                    Positions = new ObservableDictionary<DancerId, Model.Position>(Positions.ToDictionary(p => dancers[p.Dancer].Index, p => p.ToNew())),
                    Text = Text,
                    FixedPositions = FixedPositions,
                    Color = new Paint(Color),
                };
            }
        }

        protected class Position
        {
            public Dancer Dancer; //Of type Dancer
            /// <summary>
            /// Each coordinate is read and written through PositionFormatJsonConverter; BX/BY and
            /// CX/CY are the JSON names of the two curve control points.
            /// </summary>
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            public Double? O { get; set; }
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            public Double X { get; set; }
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            public Double Y { get; set; }
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            [JsonProperty(PropertyName = "BX")]
            public Double? Curve1X { get; set; }
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            [JsonProperty(PropertyName = "BY")]
            public Double? Curve1Y { get; set; }
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            [JsonProperty(PropertyName = "CX")]
            public Double? Curve2X { get; set; }
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            [JsonProperty(PropertyName = "CY")]
            public Double? Curve2Y { get; set; }
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            public Double? Movement1X { get; set; }
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            public Double? Movement1Y { get; set; }
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            public Double? Movement2X { get; set; }
            [JsonConverter(typeof(PositionFormatJsonConverter))]
            public Double? Movement2Y { get; set; }

            public Model.Position ToNew()
            {
                // Curve points are stored as absolute coordinates in the old format and become
                // offsets from the position: with X = 2 and Curve1X = 3.5 the new Curve1 X is 1.5.
                // Curve1Y and Curve2Y must be present whenever the matching X is, because .Value
                // is read without a check. Orientation is copied and Speed starts unset.
                return new Model.Position(new Coords(X, Y))
                {
                    Orientation = O,
                    Curve1 = Curve1X == null ? null : new Coords(Curve1X.Value - X, Curve1Y.Value - Y) as Coords?,
                    Curve2 = Curve2X == null ? null : new Coords(Curve2X.Value - X, Curve2Y.Value - Y) as Coords?,
                    Speed = null
                };
            }
        }
    }
}
