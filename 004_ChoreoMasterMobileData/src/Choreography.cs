using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ChoreoMasterMobile.Core.Helper;
using Newtonsoft.Json;
using ResourceLibrary;

namespace ChoreoMasterMobile.Data
{
    /// <summary>
    /// A choreography of the desktop program, saved as a .choreo file (JSON). Roles and dancers are
    /// written once and referred to by $id/$ref.
    /// </summary>
    public class Choreography
    {
        public string Name { get; set; }
        public string Subtitle { get; set; }
        public string Date { get; set; }
        public string Variation { get; set; }
        public string Author { get; set; }
        public string Description { get; set; }
        public DateTime LastSaveDate { get; set; }

        public Settings Settings { get; set; } = new Settings();
        public Floor Floor { get; set; } = new Floor();
        public IList<Role> Roles { get; set; } = new List<Role>();
        public IList<Dancer> Dancers { get; set; } = new List<Dancer>();
        public IList<Scene> Scenes { get; set; } = new List<Scene>();

        /// <summary>
        /// A copy sharing nothing with this one: the copied positions refer to the copied dancers,
        /// and those to the copied roles.
        /// </summary>
        public Choreography DeepClone()
        {
            var roles = Roles.ToDictionary(r => r, r => r.DeepClone());
            var dancers = Dancers.ToDictionary(d => d, d => new Dancer
            {
                Name = d.Name,
                Shortcut = d.Shortcut,
                Icon = d.Icon,
                Color = d.Color,
                Role = roles[d.Role]
            });
            var scenes = Scenes.Select(s => s.DeepClone()).ToList();
            foreach (var scene in scenes)
            {
                foreach (var position in scene.Positions)
                {
                    position.Dancer = dancers[position.Dancer];
                }
                scene.InvalidateDancers();
            }

            return new Choreography
            {
                Name = Name,
                Subtitle = Subtitle,
                Date = Date,
                Variation = Variation,
                Author = Author,
                Description = Description,
                LastSaveDate = LastSaveDate,
                Settings = Settings.DeepClone(),
                Floor = Floor.DeepClone(),
                Roles = Roles.Select(r => roles[r]).ToList(),
                Dancers = Dancers.Select(d => dancers[d]).ToList(),
                Scenes = scenes
            };
        }

        /// <summary>
        /// Writes the file; the music path is stored relative to it as well.
        /// </summary>
        public void Save(string path)
        {
            Settings.MusicPathRelative = string.IsNullOrWhiteSpace(Settings.MusicPathAbsolute)
                ? null
                : Path.GetFullPath(path).MakeRelativePath(Settings.MusicPathAbsolute);
            LastSaveDate = DateTime.Now;
            File.WriteAllText(path, JsonConvert.SerializeObject(this));
        }

        /// <summary>
        /// Reads a file. Music found through the relative path wins; otherwise a still existing
        /// absolute path is kept and the relative path recomputed.
        /// </summary>
        public static Choreography Load(string path)
        {
            var choreo = JsonConvert.DeserializeObject<Choreography>(File.ReadAllText(path));
            var settings = choreo.Settings;
            if (!string.IsNullOrWhiteSpace(settings.MusicPathRelative))
            {
                try
                {
                    var fullPath = Path.GetFullPath(path);
                    var music = fullPath.MakeAbsolutePath(settings.MusicPathRelative);
                    if (File.Exists(music))
                        settings.MusicPathAbsolute = music;
                    else if (File.Exists(settings.MusicPathAbsolute))
                        settings.MusicPathRelative = fullPath.MakeRelativePath(settings.MusicPathAbsolute);
                }
                catch (Exception)
                {
                    // A relative path that cannot be resolved leaves both paths as loaded.
                }
            }
            return choreo;
        }

        /// <summary>
        /// Gentlemen (on top) and ladies, eight of each standing as couples in one row.
        /// </summary>
        public static Choreography CreateNew()
        {
            var roles = new List<Role>
            {
                new Role { Name = Resources.Gentleman, ZIndex = 1 },
                new Role { Name = Resources.Lady, ZIndex = 0 }
            };
            var numbers = Enumerable.Range(1, 8);
            var dancers = numbers.SelectMany(i => roles.Select(r =>
                new Dancer { Name = $"{r.Name} {i}", Shortcut = $"{r.Name.Substring(0, 1)}{i}", Role = r })).ToList();
            var scene = new Scene
            {
                Positions = dancers.Select((d, i) => new Position(i / roles.Count - 3.5, 0) { Dancer = d }).ToList()
            };

            return new Choreography
            {
                Name = Resources.NeueChoreographie,
                LastSaveDate = DateTime.Now,
                Floor = new Floor { SizeFront = 8, SizeBack = 8, SizeLeft = 6, SizeRight = 6 },
                Roles = roles,
                Dancers = dancers,
                Scenes = new List<Scene> { scene }
            };
        }
    }
}
