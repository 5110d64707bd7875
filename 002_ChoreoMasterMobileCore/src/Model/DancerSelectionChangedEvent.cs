/*
 * Wraps a protected selection-changed event in a class so handlers attach through + and - and fire
 * through Invoke.
 */
namespace ChoreoMasterMobile.Core.Model {
    using Core.Interfaces;

    public class DancerSelectionChangedEvent : IDeepCloneable<DancerSelectionChangedEvent> {
        /// <summary>
        /// Protected, so outside code can attach handlers only through the operators below.
        /// </summary>
        protected event DancerSelectionChangedEventHandler EventHandler;

        public void Invoke(object sender, bool isSelected) => EventHandler?.Invoke(sender, isSelected);

        /// <summary>
        /// The wrapper itself is changed and returned, so `x += h` reassigns x to the same
        /// instance.
        /// </summary>
        public static DancerSelectionChangedEvent operator +(DancerSelectionChangedEvent eventWrapper,
            DancerSelectionChangedEventHandler handler) {
            eventWrapper.EventHandler += handler;
            return eventWrapper;
        }

        public static DancerSelectionChangedEvent operator -(DancerSelectionChangedEvent eventWrapper,
            DancerSelectionChangedEventHandler handler) {
            eventWrapper.EventHandler -= handler;
            return eventWrapper;
        }

        /// <summary>
        /// The clone starts with no handlers; subscribers stay with the original.
        /// </summary>
        public DancerSelectionChangedEvent DeepClone() => new DancerSelectionChangedEvent();
    }
}
