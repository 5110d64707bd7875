/*
 * Tracks which dancer ids are selected and which ids were passed to the most recent Add or Set.
 * Listeners are told of changes in two ways: PropertyChanged names the changed sets, and
 * per-dancer handlers in DancerSelectionChanged get true when their dancer is selected and false
 * when it is deselected. Each Dancer overload passes the dancers' indices to its DancerId
 * overload. The set changes before any event is raised, so handlers see the new selection, and
 * nothing fires when the selection stays the same.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ChoreoMasterMobile.Core.Helper;
using PropertyChanged;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ChoreoMasterMobile.Core.Model
{
    [JsonObject(IsReference = true)]
    public class DancerSelection : IEnumerable<DancerId>, INotifyPropertyChanged
    {
        /// <summary>
        /// Handlers are looked up with GetOrDefault and called with a null-conditional call, so a
        /// dancer without an entry gets no callback.
        /// </summary>
        public IDictionary<DancerId, DancerSelectionChangedEvent> DancerSelectionChanged =
            new NewValueDictionary<DancerId, DancerSelectionChangedEvent>();



        protected ISet<DancerId> Selected = new HashSet<DancerId>();
        /// <summary>
        /// Replaced on every Add or Set, even when nothing new is selected; Remove leaves it as it
        /// is.
        /// </summary>
        protected ISet<DancerId> LastAdded = new HashSet<DancerId>();



        public IEnumerable<DancerId> LastAddedDancers => LastAdded;
        



        public bool IsSelected(DancerId dancerIndex)
        {
            return Selected.Contains(dancerIndex);
        }

        public bool IsSelected(Dancer dancer)
        {
            return Selected.Contains(dancer.Index);
        }



        public bool Add(Dancer dancer)
        {
            return Add(dancer.Index);
        }

        public bool Add(DancerId dancerIndex)
        {
            // LastAdded is replaced before the add, so adding an already selected dancer still
            // makes it the last added, but no event reports that.
            LastAdded = dancerIndex.SingleToHashSet();

            bool updated = Selected.Add(dancerIndex);

            if (updated)
            {
                PropertyChanged?.Invoke(this, "Selected", "LastAdded");
                DancerSelectionChanged.GetOrDefault(dancerIndex)?.Invoke(this, true);
            }

            return updated;
        }

        public bool Add(IEnumerable<Dancer> dancers)
        {
            return Add(dancers.Select(dancer => dancer.Index));
        }

        public bool Add(IEnumerable<DancerId> dancerIndices)
        {
            // Building a set once collapses duplicates. For example, input [2, 2, 5] with 5
            // already selected gives LastAdded {2, 5} and added [2].
            HashSet<DancerId> dancerIndicesSet = dancerIndices.ToHashSet();

            LastAdded = dancerIndicesSet;

            // Selected.Add works as the filter: it inserts each id and keeps only those that were
            // not yet present. ToList makes this run at once instead of lazily.
            List<DancerId> added = dancerIndicesSet.Where(Selected.Add).ToList();
            bool updated = added.Any();

            if (updated)
            {
                PropertyChanged?.Invoke(this, "Selected", "LastAdded");

                foreach (DancerId dancerIndex in added)
                    DancerSelectionChanged.GetOrDefault(dancerIndex)?.Invoke(this, true);
            }

            return updated;
        }

        public bool Remove(IEnumerable<Dancer> dancers)
        {
            return Remove(dancers.Select(dancer => dancer.Index));
        }

        public bool Remove(IEnumerable<DancerId> dancerIndices)
        {
            // Selected.Remove deletes each id and keeps only those that were present. A repeated
            // id is harmless, because the second Remove returns false. Only "Selected" is raised,
            // because LastAdded does not change.
            List<DancerId> removed = dancerIndices.Where(Selected.Remove).ToList();
            bool updated = removed.Any();

            if (updated)
            {
                PropertyChanged?.Invoke(this, "Selected");

                foreach (DancerId dancerIndex in removed)
                    DancerSelectionChanged.GetOrDefault(dancerIndex)?.Invoke(this, false);
            }

            return updated;
        }

        public bool Set(IEnumerable<Dancer> dancers)
        {
            return Set(dancers.Select(dancer => dancer.Index));
        }

        public bool Set(IEnumerable<DancerId> dancerIndices)
        {
            var dancerIndicesSet = dancerIndices.ToHashSet();

            LastAdded = dancerIndicesSet;

            // Find added and removed values
            var addedDancers = dancerIndices.Except(Selected).ToList();
            // With Selected {1, 2} and input {2, 3}, added is [3] and removed is [1].
            var removedDancers = Selected.Except(dancerIndices).ToList();

            // The old set is replaced only after both differences are computed from it. Selected
            // gets its own copy, so a later Remove leaves LastAdded unchanged.
            Selected = new HashSet<DancerId>(dancerIndicesSet);

            // Passing exactly the current selection raises no events, although LastAdded has still
            // been replaced.
            bool updated = addedDancers.Any() || removedDancers.Any();

            if (updated)
            {
                PropertyChanged?.Invoke(this, "Selected", "LastAdded");

                // inform about added and removed
                foreach (DancerId dancerIndex in addedDancers)
                    DancerSelectionChanged.GetOrDefault(dancerIndex)?.Invoke(this, true);

                foreach (DancerId dancerIndex in removedDancers)
                    DancerSelectionChanged.GetOrDefault(dancerIndex)?.Invoke(this, false);
            }

            return updated;
        }



        #region IEnumerable<DancerId> Implementation

        /// <summary>
        /// Enumerates the live set, so Add or Remove during iteration breaks the HashSet
        /// enumerator. Set installs a new set, so an iteration already running continues over the
        /// old one.
        /// </summary>
        public IEnumerator<DancerId> GetEnumerator()
        {
            return Selected.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion IEnumerable<DancerId> Implementation



        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged Implementation
    }
}
