/*
 * Holds a whole choreography (metadata, settings, roles, dancers, floor and scene list) and is the
 * object that Json.NET serializes to and from a file. Edits go through Execute, which applies an
 * IChange and keeps it on the undo stack. Undo and Redo move changes between the two stacks and
 * jump to the scene each change was recorded on. Saving remembers the change at the head of the
 * undo stack, so HasUnsavedChanges can compare by reference, and stores the music path relative to
 * the file. Loading turns that path back into an absolute one. New builds a default choreography
 * with two roles, sixteen dancers and two scenes.
 */
using ChoreoMasterMobile.Core.Controller;
using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using MoreLinq;

namespace ChoreoMasterMobile.Core.Model
{
    public class Choreography : IDeepCloneable<Choreography>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        public string _JsonComment { get; set; }
        public string Name { get; set; } = "Choreography";

        public string Subtitle { get; set; }

        public string Date { get; set; }
        public string Variation { get; set; }
        public string Author { get; set; }
        public string Description { get; set; }
        public Settings Settings { get; set; } = new Settings();
        public DateTime LastSaveDate { get; set; } = DateTime.MinValue;
        public IReadOnlyDictionary<RoleId, Role> Roles { get; set; } = new Dictionary<RoleId, Role>();
        public IReadOnlyDictionary<DancerId, Dancer> Dancers { get; set; } = new Dictionary<DancerId, Dancer>();
        public Floor Floor { get; set; } = new Floor();
        public SceneList SceneList { get; set; } = new SceneList();
        public DancerSelection SelectedDancers { get; set; } = new DancerSelection();

        // Undo/Redo, runtime only: never written to JSON
        [JsonIgnore] public LimitedStack<IChange> UndoStack { get; protected set; } = new LimitedStack<IChange>();
        [JsonIgnore] public LimitedStack<IChange> RedoStack { get; protected set; } = new LimitedStack<IChange>();
        /// <summary>
        /// Not serialized, because Json.NET skips non-public fields by default. After Load or
        /// construction it is null, which matches an empty undo stack, so a new or freshly loaded
        /// choreography reports no unsaved changes.
        /// </summary>
        protected IChange LastSavedChange;
        /// <summary>
        /// Compares the identity of the first element of UndoStack, not a counter. Undoing back to
        /// the saved change makes this false again, while executing a new change after an undo
        /// leaves the saved change off the head, so the flag stays true.
        /// </summary>
        public bool HasUnsavedChanges => !ReferenceEquals(LastSavedChange, UndoStack.FirstOrDefault());
        public bool CanUndo => UndoStack.Any();
        public bool CanRedo => RedoStack.Any();
        public string UndoDescription => CanUndo ? $"{UndoStack.Count()} Undos. Last: {UndoStack.First().Description}" : $"No Undo available";
        public string RedoDescription => CanRedo ? $"{RedoStack.Count()} Redos. Last: {RedoStack.First().Description}" : $"No Redo available";

        // SelectedDancersDescription
        public string SelectedDancersDescription
        {
            get
            {
                // The order of the tests matters. The all-selected case is checked before the
                // short-list cases, so selecting both of two dancers gives "All Dancers" rather
                // than two names. With the dancers from New, 4 selected gives shortcuts such as
                // "H1, H2, D1, D2".
                int c = SelectedDancers.Count();
                if (c == 0)
                    return "Noone";
                else if (c == Dancers.Count)
                    return "All Dancers";
                else if (c < 3)
                    return String.Join(", ", SelectedDancers.Select(d => Dancers[d].Name));
                else if (c < 7)
                    return String.Join(", ", SelectedDancers.Select(d => Dancers[d].Shortcut));
                else
                    return $"{c} Dancers";
            }
        }

        #endregion Properties

        #region Undo/Redo Methods

        /// <summary>
        /// The change is pushed before it is applied. Any redo history is dropped, because those
        /// changes were recorded against a state that no longer exists.
        /// </summary>
        public void Execute(IChange change)
        {
            UndoStack.Push(change);
            change.Apply(this);
            RedoStack.Clear();

            PropertyChanged?.Invoke(this, nameof(CanUndo), nameof(CanRedo), nameof(UndoDescription), nameof(RedoDescription));
        }

        public void Undo()
        {
            if (UndoStack.Any())
            {
                var change = UndoStack.Pop();
                // move scene to specified Scene when undoing
                SceneList.CurrentSceneIndex = change.SceneIndex;
                // The scene index is set before Revert, so the current scene is the one the change
                // was recorded on when Revert runs.
                change.Revert(this);
                RedoStack.Push(change);
            }
            PropertyChanged?.Invoke(this, nameof(CanUndo), nameof(CanRedo), nameof(UndoDescription), nameof(RedoDescription));
        }

        public void Redo()
        {
            if (RedoStack.Any())
            {
                var change = RedoStack.Pop();
                // move scene to specified Scene when redoing
                SceneList.CurrentSceneIndex = change.SceneIndex;
                change.Apply(this);
                UndoStack.Push(change);
            }

            PropertyChanged?.Invoke(this, nameof(CanUndo), nameof(CanRedo), nameof(UndoDescription), nameof(RedoDescription));
        }

        #endregion Undo/Redo Methods

        #region Logic

        [JsonIgnore] public ObservableDictionary<DancerId, Position> DancerGhostPositions { get; set; }
            = new ObservableDictionary<DancerId, Position>();

        [JsonIgnore] public string FileName { get; set; }

        [JsonIgnore] public SelectionController SelectionController { get; protected set; }

        public Choreography()
        {
            // Json.NET also calls this constructor when deserializing, so loaded choreographies
            // get a controller bound to themselves too.
            SelectionController = new SelectionController(this);
        }
        #endregion Logic

        #region Methods
        /// <summary>
        /// Null-valued properties are left out of the written JSON entirely.
        /// </summary>
        [JsonIgnore] private readonly JsonSerializerSettings JsonSerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        public IDictionary<DancerId, Position> GetCurrentAllDancerPositions() => SceneList.CurrentScene.Positions;

        public IDictionary<DancerId, Position> GetCurrentSelectedDancerPositions() => SceneList.CurrentScene.GetDancerPositions(SelectedDancers);

        public Paint GetDancerColor(DancerId index)
        {
            var dancer = Dancers[index];
            // The colour falls back from the dancer's own colour, to its role's colour, to the
            // default in the settings.
            var color = dancer.Color ?? Roles[dancer.RoleIndex].Color ?? Settings.DefaultDancerColor;
            // Alpha is the inverse of the transparency setting: 0.25 gives 255 − 63.75 = 191.25,
            // which Convert.ToByte rounds to 191. A transparency outside 0 to 1 puts the result
            // outside byte range, and Convert.ToByte throws OverflowException.
            return new Paint(color, Convert.ToByte(255 - 255 * Convert.ToDouble(Settings.DancerTransparency)));
        }

        public Choreography DeepClone()
        {
            // Only the listed members are copied. The clone starts with a default Settings, an
            // empty selection, empty undo and redo stacks and no FileName.
            return new Choreography()
            {
                _JsonComment = _JsonComment,
                Name = Name,
                Subtitle = Subtitle,
                Date = Date,
                Variation = Variation,
                Author = Author,
                Description = Description,
                LastSaveDate = LastSaveDate,
                Floor = Floor.DeepClone(),
                Roles = Roles.DeepCloneValues(),
                Dancers = Dancers.DeepCloneValues(),
                SceneList = SceneList.DeepClone()
            };
        }

        public void Save(StreamWriter writer)
        {
            // Writes every public property not marked JsonIgnore, so undo state, ghost positions,
            // FileName and the selection controller stay out of the file.
            writer.Write(JsonConvert.SerializeObject(this, Formatting.None, JsonSerializerSettings));
        }

        public void Save(string saveFilePath)
        {
            // The relative music path is recomputed against this file's full path on every save,
            // which lets LoadFromFile find the music after the folder is moved. With no absolute
            // path, the relative one is cleared.
            if (String.IsNullOrWhiteSpace(Settings.MusicPathAbsolute))
                Settings.MusicPathRelative = null;
            else
                Settings.MusicPathRelative = Path.GetFullPath(saveFilePath).MakeRelativePath(Settings.MusicPathAbsolute);

            // Marks the current head of the undo stack as the saved point. The date is stamped
            // before serializing, so it is written into the file.
            LastSavedChange = UndoStack.FirstOrDefault();
            LastSaveDate = DateTime.Now;

            // FileMode.Create replaces any existing file at that path.
            using (var writer = new StreamWriter(new FileStream(saveFilePath, FileMode.Create)))
            {
                Save(writer);
            }
        }

        public static Choreography Load(string json)
        {
            // Returns the deserialized instance without setting FileName or adjusting the music
            // path; LoadFromFile adds both.
            return JsonConvert.DeserializeObject<Choreography>(json);
        }

        public static Choreography LoadFromFile(string loadFilePath)
        {
            using (var fileStream = new FileStream(loadFilePath, FileMode.Open, FileAccess.Read))
            using (var reader = new StreamReader(fileStream))
            {
                var content = reader.ReadToEnd();
                var c = Load(content);

                // Set relative Music Path
                if (!String.IsNullOrWhiteSpace(c.Settings.MusicPathRelative))
                {
                    // First try relative Path to Absolute Path
                    var p = loadFilePath.MakeAbsolutePath(c.Settings.MusicPathRelative);
                    // The relative path, resolved against the loaded file, wins when it points to
                    // an existing file. Otherwise a still-valid absolute path is kept and the
                    // relative path is rebuilt from it. If neither exists, both stay as stored.
                    if (File.Exists(p))
                        c.Settings.MusicPathAbsolute = p;
                    else if (File.Exists(c.Settings.MusicPathAbsolute))
                        c.Settings.MusicPathRelative = Path.GetFullPath(loadFilePath).MakeRelativePath(c.Settings.MusicPathAbsolute);
                }

                c.FileName = loadFilePath;

                return c;
            }
        }

        public static Choreography New()
        {
            // The floor extends 6 to the left and right and 8 to the back and front, with a margin
            // of 1 on every side.
            var choreo = new Choreography()
            {
                Floor = new Floor()
                {
                    SizeLeft = 6,
                    SizeRight = 6,
                    SizeBack = 8,
                    SizeFront = 8,
                    MarginLeft = 1,
                    MarginRight = 1,
                    MarginBack = 1,
                    MarginFront = 1
                },
            };

            // MoreLinq's Index pairs each role with its position, so the roles get ids 0 and 1,
            // and each Role's Index is set to match its key.
            choreo.Roles = new List<Role>(){
                new Role(){ Name = "Herr" },
                new Role(){ Name = "Dame" },
            }.
                Index().
                ToDictionary(r => (RoleId)r.Key, r => { r.Value.Index = (RoleId)r.Key; return r.Value; });

            var dancerNumbers = Enumerable.Range(1, 8);
            // Every role is paired with the numbers 1 to 8, giving 16 dancers numbered 0 to 15 in
            // enumeration order. A "Herr" dancer with number 3 is named "Herr 3" with shortcut
            // "H3".
            choreo.Dancers = choreo.Roles.
                SelectMany(r => dancerNumbers, (r, i) => new { Role = r, Index = i }).
                Index().
                Select(d => new Dancer((DancerId)d.Key, d.Value.Role.Key)
                {
                    Name = $"{d.Value.Role.Value.Name} {d.Value.Index}",
                    Shortcut = $"{d.Value.Role.Value.Name.Substring(0, 1)}{d.Value.Index}"
                }).
                ToDictionary(d => d.Index, d => d);

            // With 8 numbers, the row starts at x = −(8 − 1) / 2 = −3.5 and steps by 1 along x, so
            // slots 0 to 7 span −3.5 to 3.5, centred on 0.
            var startPoint = new Coords(-(dancerNumbers.Count() - 1d) / 2f, 0);
            var delta = new Coords(1, 0);

            // The aggregate starts from 8 empty slots keyed 0 to 7 and zips each role's dancers
            // into them, so slot k holds the k-th dancer of every role. Each dancer then stands at
            // startPoint + k · delta, which means dancers of different roles with the same number
            // share one point in this scene.
            var scene = new Scene()
            {
                Name = "Scene",
                Positions = new ObservableDictionary<DancerId, Position>(
                    choreo.Dancers.Values.
                        GroupBy(d => d.RoleIndex).
                        Aggregate(
                            dancerNumbers.Select(n => new KeyValuePair<int, List<DancerId>>(n - 1, new List<DancerId>())),
                            (ls, ds) => ls.Zip(ds, (l, d) => { l.Value.Add(d.Index); return l; })
                        ).
                        SelectMany(l => l.Value.Select(d => new KeyValuePair<int, DancerId>(l.Key, d))).
                        ToDictionary(
                            d => d.Value,
                            d => new Position(startPoint + (double)d.Key * delta)
                        )
                    )
            };

            choreo.SceneList.AddLast(scene);

            // The second scene is a copy with every position passed through Translate with offset
            // (0, 1). The current scene is then reset to the first.
            var s2 = scene.CopyScene();
            s2.Positions = new ObservableDictionary<DancerId, Position>(s2.Positions.Translate(new Coords(0, 1)));

            choreo.SceneList.AddLast(s2);
            choreo.SceneList.CurrentSceneIndex = 0;

            return choreo;
        }

        #endregion Methods
    }
}
