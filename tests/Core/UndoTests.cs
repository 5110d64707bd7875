/*
 * Checks undo and redo with MoveChange, which moves one dancer in one scene. Execute applies a
 * change and keeps it, Undo reverts the top change, and Redo applies it again. MoveChange
 * therefore records the old coordinates in Apply, before Revert needs them. The limit and
 * newest-first order of the stack, and the saved flag, are checked against the same changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ChoreoMasterMobile.Core.Model;
using Xunit;

namespace ChoreoMaster.Tests.Core
{
    public class UndoTests
    {
        /// <summary>
        /// The caller's undo step: moves one dancer in one scene. It keeps the choreography, as a
        /// host's change may.
        /// </summary>
        private class MoveChange : IChange
        {
            private readonly DancerId dancer;
            private readonly Coords to;
            /// <summary>
            /// Filled in by each Apply, so Revert goes back to the coordinates seen by the latest
            /// Apply.
            /// </summary>
            private Coords from;

            public MoveChange(Choreography choreography, int scene, int dancer, Coords to)
            {
                Choreography = choreography;
                SceneIndex = scene;
                this.dancer = (DancerId)dancer;
                this.to = to;
            }

            public Choreography Choreography { get; }
            public int SceneIndex { get; }
            public string Description => "Move";

            /// <summary>
            /// Scenes are reached by index through ElementAt, so SceneIndex must be below the scene
            /// count.
            /// </summary>
            private IDictionary<DancerId, Position> Positions(Choreography c) => c.SceneList.Scenes.ElementAt(SceneIndex).Positions;

            public void Apply(Choreography c)
            {
                from = Positions(c)[dancer].Coords;
                Positions(c)[dancer] = new Position(to);
            }

            public void Revert(Choreography c) => Positions(c)[dancer] = new Position(from);
        }

        [Fact]
        public void UndoJumpsToTheChangedSceneAndRedoReappliesUntilANewChange()
        {
            var choreo = Choreography.New();
            var raised = new List<string>();
            choreo.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            choreo.Execute(new MoveChange(choreo, 1, 0, new Coords(9, 9)));
            Assert.Contains(nameof(Choreography.CanUndo), raised);
            Assert.True(ChoreographyTests.At(choreo, 1, 0) == new Coords(9, 9));

            choreo.Undo();
            // Undo makes the change's scene, scene 1, the current one, although scene 0 was
            // current.
            Assert.Equal(1, choreo.SceneList.CurrentSceneIndex);
            Assert.True(ChoreographyTests.At(choreo, 1, 0) == new Coords(-3.5, 1));
            Assert.True(choreo.CanRedo);

            choreo.Redo();
            Assert.True(ChoreographyTests.At(choreo, 1, 0) == new Coords(9, 9));
            choreo.Undo();
            // A new change after an undo drops what could be redone.
            choreo.Execute(new MoveChange(choreo, 0, 1, new Coords(0, 0)));
            Assert.False(choreo.CanRedo);
        }

        [Fact]
        public void TheOldestChangeIsDroppedPastTheLimitAndResizingKeepsTheOrder()
        {
            var choreo = Choreography.New();
            var changes = Enumerable.Range(0, 6).Select(i => new MoveChange(choreo, 0, i, new Coords(i, 5))).ToList();
            changes.ForEach(choreo.Execute);

            // Six changes with five kept means change 0 is dropped, and the stack lists the newest
            // change first.
            Assert.Equal(5, choreo.UndoStack.Count());
            Assert.Equal(changes.Skip(1).Reverse(), choreo.UndoStack);

            choreo.UndoStack.Limit = 10;
            Assert.Equal(changes.Skip(1).Reverse(), choreo.UndoStack);
            // Growing the limit to 10 kept all five in order; shrinking it to 2 keeps the newest
            // two.
            choreo.UndoStack.Limit = 2;
            Assert.Equal(new[] { changes[5], changes[4] }, choreo.UndoStack);
        }

        [Fact]
        public void SavingMarksTheChangesAsSaved()
        {
            var choreo = Choreography.New();
            choreo.Execute(new MoveChange(choreo, 0, 0, new Coords(1, 1)));
            Assert.True(choreo.HasUnsavedChanges);

            // Saves to a unique temporary file and removes it right away; the saved state stays
            // recorded.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".choreo");
            choreo.Save(path);
            File.Delete(path);
            Assert.False(choreo.HasUnsavedChanges);

            choreo.Undo();
            // Undoing back past the saved state counts as unsaved again.
            Assert.True(choreo.HasUnsavedChanges);
        }
    }
}
