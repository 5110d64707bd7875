/*
 * Checks scene navigation, adding and removing scenes, and the position-change events on the two
 * scenes of Choreography.New(). The indexes in the first test follow from each earlier step.
 */
using System.Linq;
using ChoreoMasterMobile.Core.Interfaces;
using ChoreoMasterMobile.Core.Model;
using Xunit;

namespace ChoreoMaster.Tests.Core
{
    public class SceneListTests
    {
        [Fact]
        public void NavigationAndAddingBeforeAfterAndRemoving()
        {
            var scenes = Choreography.New().SceneList;
            scenes.Scenes.ElementAt(0).Name = "A";
            scenes.Scenes.ElementAt(1).Name = "B";
            scenes.Scenes.ElementAt(1).Timestamp = System.TimeSpan.FromSeconds(3);

            // Index 0 has no previous scene, and after one step to index 1 there is no next scene.
            Assert.False(scenes.GoToPrevious());
            Assert.True(scenes.GoToNext());
            Assert.False(scenes.GoToNext());
            Assert.Equal("A", scenes.PreviousScene.Name);

            // Inserts at index 1 and pushes B to index 2. The new scene has no timestamp, and its
            // Position objects are its own, not those of B.
            var before = scenes.AddBeforeCurrent();
            Assert.Same(before, scenes.Scenes.ElementAt(1));
            Assert.Equal("B", scenes.Scenes.ElementAt(2).Name);
            Assert.Null(before.Timestamp);
            Assert.NotSame(scenes.Scenes.ElementAt(2).Positions[(DancerId)0], before.Positions[(DancerId)0]);

            scenes.CurrentSceneIndex = 2;
            // Inserted at index 3, while the current scene stays B at index 2.
            var after = scenes.AddAfterCurrent();
            Assert.Same(after, scenes.Scenes.ElementAt(3));
            Assert.Equal("B", scenes.CurrentScene.Name);

            scenes.CurrentSceneIndex = 3;
            // Removing the last scene moves the current index back to 2.
            Assert.True(scenes.RemoveCurrent());
            Assert.Equal(3, scenes.SceneCount);
            Assert.Equal(2, scenes.CurrentSceneIndex);
        }

        [Fact]
        public void SettingAPositionRaisesTheGlobalAndThatDancersEventOnce()
        {
            var scenes = Choreography.New().SceneList;
            var any = 0;
            Position forThree = null;
            var callsForThree = 0;
            scenes.AnyPositionChanged += (s, e) => any++;
            scenes.DancerPositionChanged[(DancerId)3] += (s, e) => { forThree = e.NewValue; callsForThree++; };
            var position = new Position(new Coords(1, 2));

            scenes.CurrentScene.Positions[(DancerId)3] = position;
            scenes.CurrentScene.Positions[(DancerId)4] = new Position(new Coords(0, 0));

            // The global event fires once per assignment. Dancer 3's event fires only for its own
            // assignment and passes the same Position object that was assigned.
            Assert.Equal(2, any);
            Assert.Same(position, forThree);
            Assert.Equal(1, callsForThree);
        }
    }
}
