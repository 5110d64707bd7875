/*
 * Tests the Core choreography model. They cover the default new choreography, a save and load
 * round trip, finding music through the relative path after a move, import of the desktop JSON
 * with $id/$ref, deep-clone independence, and dancer colour fallback. Each test gets its own temp
 * folder: it is created in the constructor and deleted in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using ChoreoMasterMobile.Core.Json;
using ChoreoMasterMobile.Core.Model;
using Xunit;

namespace ChoreoMaster.Tests.Core
{
    public class ChoreographyTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the folder unique, and xUnit builds a new instance for each test, so
        /// tests do not share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "core test " + Guid.NewGuid().ToString("N"));

        public ChoreographyTests() => Directory.CreateDirectory(folder);

        /// <summary>
        /// The recursive delete also removes the old/new folders that the music test moves around.
        /// </summary>
        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// Finds a position by the scene's place in enumeration order and by dancer number.
        /// </summary>
        internal static Coords At(Choreography choreo, int scene, int dancer)
            => choreo.SceneList.Scenes.ElementAt(scene).Positions[(DancerId)dancer].Coords;

        [Fact]
        public void NewHasTwoRolesSixteenDancersAndTwoRowsOfPositions()
        {
            var choreo = Choreography.New();

            Assert.Equal(new[] { "Herr", "Dame" }, new[] { choreo.Roles[(RoleId)0].Name, choreo.Roles[(RoleId)1].Name });
            Assert.Equal(16, choreo.Dancers.Count);
            Assert.Equal(("Herr 1", "H1", (RoleId)0), (choreo.Dancers[(DancerId)0].Name, choreo.Dancers[(DancerId)0].Shortcut, choreo.Dancers[(DancerId)0].RoleIndex));
            Assert.Equal(("Dame 8", "D8", (RoleId)1), (choreo.Dancers[(DancerId)15].Name, choreo.Dancers[(DancerId)15].Shortcut, choreo.Dancers[(DancerId)15].RoleIndex));
            Assert.Equal(2, choreo.SceneList.SceneCount);
            // Dancer k and dancer 8+k share a spot, so the first eight dancers belong to role 0
            // and the next eight to role 1. For example, k=0 gives x = −3.5 and k=7 gives x = 3.5;
            // the second scene moves the first eight to Y=1.
            for (var k = 0; k < 8; k++)
            {
                Assert.True(At(choreo, 0, k) == new Coords(-3.5 + k, 0));
                Assert.True(At(choreo, 0, 8 + k) == new Coords(-3.5 + k, 0));
                Assert.True(At(choreo, 1, k) == new Coords(-3.5 + k, 1));
            }
            // The tuple order is left, right, back, front, then the four margins.
            Assert.Equal((6, 6, 8, 8, 1, 1, 1, 1), (choreo.Floor.SizeLeft, choreo.Floor.SizeRight, choreo.Floor.SizeBack, choreo.Floor.SizeFront,
                choreo.Floor.MarginLeft, choreo.Floor.MarginRight, choreo.Floor.MarginBack, choreo.Floor.MarginFront));
        }

        [Fact]
        public void SaveAndLoadKeepTheChoreographyWithPositionsRoundedToTwoDecimals()
        {
            var choreo = Choreography.New();
            choreo.Dancers[(DancerId)3].Color = new Paint("#FF112233");
            // Six hex digits get alpha FF, which is why the loaded role colour is expected as
            // Paint(255, 0x44, 0x55, 0x66).
            choreo.Roles[(RoleId)1].Color = new Paint("#445566");
            // At this point the current scene is scene 0; the index moves to 1 only afterwards,
            // and both facts are checked after loading.
            choreo.SceneList.CurrentScene.Positions[(DancerId)2] = new Position(new Coords(1.234, 2.345)) { Curve1 = new Coords(1, 1) };
            choreo.SceneList.CurrentSceneIndex = 1;
            choreo.Settings.SelectionMode = SelectionMode.OnlyLast;
            var path = Path.Combine(folder, "a.choreo");

            choreo.Save(path);
            var json = File.ReadAllText(path);
            var loaded = Choreography.LoadFromFile(path);

            // These checks match two-decimal rounding away from zero: Convert.ToDecimal(2.345) is
            // exactly 2.345, which becomes 2.35, whereas banker's rounding would give 2.34. The
            // trailing "," and "}" check that X comes first and Y last.
            Assert.Contains("\"X\":1.23,", json);
            Assert.Contains("\"Y\":2.35}", json);
            Assert.Equal(2, loaded.Roles.Count);
            Assert.Equal("Dame", loaded.Roles[(RoleId)1].Name);
            Assert.Equal(new Paint(255, 0x44, 0x55, 0x66), loaded.Roles[(RoleId)1].Color);
            Assert.Equal(16, loaded.Dancers.Count);
            Assert.Equal("Herr 4", loaded.Dancers[(DancerId)3].Name);
            Assert.Equal(new Paint("#FF112233"), loaded.Dancers[(DancerId)3].Color);
            Assert.True(At(loaded, 0, 2) == new Coords(1.23, 2.35));
            Assert.True(loaded.SceneList.Scenes.First().Positions[(DancerId)2].Curve1 == new Coords(1, 1));
            Assert.True(At(loaded, 1, 15) == new Coords(3.5, 1));
            Assert.Equal(1, loaded.SceneList.CurrentSceneIndex);
            // Assert.Same checks reference identity, which boxed enums would fail, so
            // SelectionMode values must be shared instances that loading maps back to.
            Assert.Same(SelectionMode.OnlyLast, loaded.Settings.SelectionMode);
            Assert.Equal(path, loaded.FileName);
        }

        [Fact]
        public void MusicBesideTheFileIsFoundThroughTheRelativePathAfterTheFolderMoved()
        {
            var choreo = Choreography.New();
            Directory.CreateDirectory(Path.Combine(folder, "old", "music"));
            var music = Path.Combine(folder, "old", "music", "song.mp3");
            File.WriteAllText(music, "mp3");
            choreo.Settings.MusicPathAbsolute = music;
            choreo.Save(Path.Combine(folder, "old", "a.choreo"));
            // Moving the folder leaves the stored absolute path pointing nowhere, so only the
            // relative path music/song.mp3 can still find the file.
            Directory.Move(Path.Combine(folder, "old"), Path.Combine(folder, "new"));

            var loaded = Choreography.LoadFromFile(Path.Combine(folder, "new", "a.choreo"));

            Assert.Equal(Path.Combine("music", "song.mp3"), loaded.Settings.MusicPathRelative);
            Assert.Equal(Path.Combine(folder, "new", "music", "song.mp3"), loaded.Settings.MusicPathAbsolute);
        }

        [Fact]
        public void ImportOfTheDesktopFormat()
        {
            // This is the desktop format: roles and dancers are written once with $id and referred
            // to by $ref, curve points BX/BY are absolute, and O is the orientation.
            const string json = @"{""Name"":""Old"",""Settings"":{""Transparency"":0.1,""FloorColor"":""#FFD3D3D3""},
                ""Floor"":{""SizeFront"":4,""SizeBack"":3,""SizeLeft"":5,""SizeRight"":5},
                ""Roles"":[{""$id"":""1"",""Name"":""Dame"",""Color"":""#FFFF0000"",""ZIndex"":0},{""$id"":""2"",""Name"":""Herr"",""Color"":""#FF0000FF"",""ZIndex"":1}],
                ""Dancers"":[{""$id"":""3"",""Name"":""Anna"",""Shortcut"":""A"",""Role"":{""$ref"":""1""}},
                             {""$id"":""4"",""Name"":""Ben"",""Shortcut"":""B"",""Color"":""#FF00FF00"",""Role"":{""$ref"":""2""}}],
                ""Scenes"":[{""Name"":""Start"",""Timestamp"":""00:00:05"",""Text"":""t"",
                    ""Positions"":[{""Dancer"":{""$ref"":""3""},""X"":1.0,""Y"":2.0,""BX"":3.0,""BY"":4.0},{""Dancer"":{""$ref"":""4""},""X"":0.0,""Y"":0.0,""O"":90.0}]}]}";

            var choreo = OldModel.Import(json);

            // Herr has ZIndex 1 in the JSON yet becomes role 0, and Anna's $ref to the Dame role
            // makes her role 1.
            Assert.Equal("Herr", choreo.Roles[(RoleId)0].Name);
            Assert.Equal(new Paint("#FFFF0000"), choreo.Roles[(RoleId)1].Color);
            Assert.Equal(("Anna", (RoleId)1), (choreo.Dancers[(DancerId)0].Name, choreo.Dancers[(DancerId)0].RoleIndex));
            Assert.Equal(((RoleId)0, new Paint("#FF00FF00")), (choreo.Dancers[(DancerId)1].RoleIndex, choreo.Dancers[(DancerId)1].Color));
            var scene = choreo.SceneList.CurrentScene;
            Assert.Equal(TimeSpan.FromSeconds(5), scene.Timestamp);
            // The absolute curve point (3, 4) minus the position (1, 2) gives the relative Curve1
            // (2, 2).
            Assert.True(scene.Positions[(DancerId)0].Curve1 == new Coords(2, 2));
            Assert.Equal(90, scene.Positions[(DancerId)1].Orientation);
            // MarginLeft is missing from the JSON, so the expected 1 comes from the default.
            Assert.Equal((4, 3, 1), (choreo.Floor.SizeFront, choreo.Floor.SizeBack, choreo.Floor.MarginLeft));
        }

        [Fact]
        public void DeepCloneIsIndependentKeepsTheMarginsAndReportsItsOwnChanges()
        {
            var choreo = Choreography.New();
            var clone = choreo.DeepClone();
            var changes = 0;
            // The handler is attached to the clone only: one position assignment should count
            // exactly once, and renaming a dancer should not count.
            clone.SceneList.AnyPositionChanged += (s, e) => changes++;

            clone.SceneList.CurrentScene.Positions[(DancerId)0] = new Position(new Coords(5, 5));
            clone.Dancers[(DancerId)0].Name = "X";

            Assert.True(At(choreo, 0, 0) == new Coords(-3.5, 0));
            Assert.Equal("Herr 1", choreo.Dancers[(DancerId)0].Name);
            Assert.Equal(1, changes);
            Assert.Equal(1, clone.Floor.MarginFront);
            // Checks that DeepClone also copies MusicEditMode.
            Assert.True(new Settings { MusicEditMode = true }.DeepClone().MusicEditMode);
        }

        [Fact]
        public void DancerColourFallsBackToTheRoleAndTheDefaultWithTransparencyAsAlpha()
        {
            var choreo = Choreography.New();

            // Dancer 0 belongs to role 0, which has no colour, so the default black is used with
            // alpha = 255 × (1 − transparency).
            Assert.Equal("#D9000000", choreo.GetDancerColor((DancerId)0).ToString());
            choreo.Roles[(RoleId)1].Color = new Paint("#FF0000FF");
            choreo.Settings.DancerTransparency = 0.5M;
            // Dancer 8 is the first dancer of role 1. At transparency 0.5, 255 × 0.5 = 127.5,
            // which is expected as 0x80 (128).
            Assert.Equal("#800000FF", choreo.GetDancerColor((DancerId)8).ToString());
        }
    }
}
