/*
 * Keeps an ordered list of scenes with a current-scene index and offers navigation, insertion,
 * replacement and removal around that index. While a scene is in the list, its
 * Positions.PropertyChanged is subscribed to NotifyOfPropertyValueChanged. Every member that adds,
 * replaces or removes a scene adjusts that subscription, so listeners can use AnyPositionChanged
 * or DancerPositionChanged instead of watching each scene. CurrentScene indexes the list directly,
 * so at least one scene must be present before it is read.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using ChoreoMasterMobile.Core.Helper;
using ChoreoMasterMobile.Core.Interfaces;


namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// With IsReference set, Json.NET writes $id/$ref markers, so an instance reached twice in one
    /// graph is deserialized as one shared object.
    /// </summary>
    [JsonObject(IsReference = true)]
    public class SceneList : IDeepCloneable<SceneList>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event DictionaryValueChangedEventHandler<DancerId, Position> AnyPositionChanged;
        /// <summary>
        /// Per-dancer events. NotifyOfPropertyValueChanged looks them up with GetOrDefault, so
        /// dancers without an entry are skipped through the null-conditional call.
        /// </summary>
        public IDictionary<DancerId, SpecificValueChangedEvent<Position>> DancerPositionChanged = new Helper.NewValueDictionary<DancerId, SpecificValueChangedEvent<Position>>();


        /// <summary>
        /// Holds the scenes. Every scene stored here is expected to be subscribed to
        /// NotifyOfPropertyValueChanged, and each mutating member keeps that pairing.
        /// </summary>
        protected ObservableCollection<Scene> InnerSceneList = new ObservableCollection<Scene>();
        /// <summary>
        /// Counts nested suppressions. While it is above zero, the CurrentSceneIndex setter ignores
        /// every write.
        /// </summary>
        protected int SuppressSelectionChanges;

        /// <summary>
        /// Replace makes Json.NET build a new sequence and assign it through this setter, so the
        /// handler subscriptions below run on deserialization too.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public IEnumerable<Scene> Scenes
        {
            get => InnerSceneList;
            set
            {
                if (Equals(Scenes, value))
                {
                    return;
                }

                // Old scenes are unsubscribed before the list is swapped; otherwise they would
                // keep raising position events through this object.
                foreach (Scene scene in Scenes)
                {
                    scene.Positions.PropertyChanged -= NotifyOfPropertyValueChanged;
                }

                InnerSceneList = new ObservableCollection<Scene>(value);
                // The reset goes through the setter, so it is skipped while suppression is active.
                // An empty value leaves no valid CurrentScene.
                CurrentSceneIndex = 0;
                // An empty property name is the INotifyPropertyChanged convention for "all
                // properties changed".
                PropertyChanged?.Invoke(this, "");

                foreach (Scene scene in Scenes)
                {
                    scene.Positions.PropertyChanged += NotifyOfPropertyValueChanged;
                }
            }
        }


        public int SceneCount => InnerSceneList.Count;


        protected int _currentSceneIndex;
        public int CurrentSceneIndex
        {
            get => _currentSceneIndex;
            set
            {
                if (_currentSceneIndex == value)
                {
                    return;
                }

                // There is no range check: any index other than -1 is stored, and later reads of
                // CurrentScene throw if it is out of range.
                if (SuppressSelectionChanges == 0 && value != -1)
                {
                    _currentSceneIndex = value;
                }
            }
        }

        public Scene CurrentScene => InnerSceneList[CurrentSceneIndex];
        public Scene PreviousScene => CurrentIsFirst ? null : InnerSceneList[CurrentSceneIndex - 1];
        public Scene NextScene => CurrentIsLast ? null : InnerSceneList[CurrentSceneIndex + 1];

        /// <summary>
        /// Replaces the scene at index in place. During the assignment, index writes set off by the
        /// collection's change notification are ignored, so the selection stays on the same index.
        /// </summary>
        public void ChangeScene(int index, Scene newScene)
        {
            InnerSceneList[index].Positions.PropertyChanged -= NotifyOfPropertyValueChanged;

            SuppressSelectionChanges++;
            InnerSceneList[index] = newScene;
            SuppressSelectionChanges--;

            if (index == CurrentSceneIndex)
            {
                PropertyChanged?.Invoke(this, nameof(CurrentScene));
            }
            newScene.Positions.PropertyChanged += NotifyOfPropertyValueChanged;
        }


        /// <summary>
        /// With an empty list SceneCount - 1 is -1, so CurrentIsLast is true and both navigation
        /// methods refuse to move.
        /// </summary>
        public bool CurrentIsFirst => CurrentSceneIndex <= 0;
        public bool CurrentIsLast => CurrentSceneIndex >= SceneCount - 1;


        public bool GoToPrevious()
        {
            if (CurrentIsFirst)
            {
                return false;
            }
            CurrentSceneIndex--;
            return true;
        }

        public bool GoToNext()
        {
            if (CurrentIsLast)
            {
                return false;
            }
            CurrentSceneIndex++;
            return true;
        }


        public void AddLast(Scene scene)
        {
            InnerSceneList.Add(scene);
            scene.Positions.PropertyChanged += NotifyOfPropertyValueChanged;
        }

        /// <summary>
        /// The copy takes the current index, so the selection now points at the new copy. For
        /// example, with index 2 the copy goes to 2 and the original shifts to 3.
        /// </summary>
        public Scene AddBeforeCurrent()
        {
            Scene scene = CurrentScene.CopyScene();
            InnerSceneList.Insert(CurrentSceneIndex, scene);
            scene.Positions.PropertyChanged += NotifyOfPropertyValueChanged;
            return scene;
        }

        /// <summary>
        /// The copy lands after the current scene, so the selection stays on the original.
        /// </summary>
        public Scene AddAfterCurrent()
        {
            Scene scene = CurrentScene.CopyScene();
            InnerSceneList.Insert(CurrentSceneIndex + 1, scene);
            scene.Positions.PropertyChanged += NotifyOfPropertyValueChanged;
            return scene;
        }

        /// <summary>
        /// Selects the neighbour that follows, or the previous one if the last scene is removed.
        /// For example, at index 1 of 3: GoToNext goes to 2, RemoveAt(1) shifts that scene to 1,
        /// and GoToPrevious goes to 1. At index 2 of 3: GoToNext fails, RemoveAt(2) runs, and
        /// GoToPrevious goes to 1.
        /// </summary>
        public bool RemoveCurrent()
        {
            if (SceneCount == 1)
            {
                return false;
            }
            int index = CurrentSceneIndex;
            CurrentScene.Positions.PropertyChanged -= NotifyOfPropertyValueChanged;

            GoToNext();
            InnerSceneList.RemoveAt(index);
            GoToPrevious();
            return true;
        }


        /// <summary>
        /// Scenes are added through AddLast so the clone subscribes its own handlers. Event
        /// subscribers of this instance are not carried over.
        /// </summary>
        public SceneList DeepClone()
        {
            var clone = new SceneList();
            foreach (Scene scene in InnerSceneList)
            {
                clone.AddLast(scene.DeepClone());
            }
            clone.CurrentSceneIndex = CurrentSceneIndex;
            return clone;
        }


        /// <summary>
        /// Only dictionary-change arguments are forwarded; other property changes from Positions
        /// are ignored. The sender stays the Positions object that raised the change, not this
        /// list.
        /// </summary>
        protected void NotifyOfPropertyValueChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args is DictionaryValueChangedEventArgs<DancerId, Position> dict)
            {
                AnyPositionChanged?.Invoke(sender, dict);

                foreach (var pair in dict.NewValues)
                {
                    DancerPositionChanged.GetOrDefault(pair.Key)?.Invoke(sender, pair.Value);
                }
            }
        }
    }
}
