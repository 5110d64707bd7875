/*
 * Event argument types and helpers for dancer position, dancer selection and dictionary value
 * changes. The two Invoke extensions build the matching args object from a bare value and call the
 * handler. SpecificValueChangedEvent wraps an event that only subclasses can touch directly, so
 * outside callers subscribe with + and - and raise it with Invoke.
 */
using System;
using System.Collections.Generic;

using ChoreoMasterMobile.Core.Model;
using ChoreoMasterMobile.Core.Helper;

namespace ChoreoMasterMobile.Core.Interfaces
{
    public static class DancerPositionChangedEventExtensions
    {
        /// <summary>
        /// Calls the delegate directly with no null check, so invoking an event that has no
        /// subscribers throws NullReferenceException; callers must test for null first.
        /// </summary>
        public static void Invoke(this DancerPositionChangedEventHandler handler, object sender, Position newPosition) => handler(sender, new DancerPositionChangedEventArgs(newPosition));
    }

    public class DancerPositionChangedEventArgs : EventArgs
    {
        public Position NewPosition;

        public DancerPositionChangedEventArgs(Position newPosition) => this.NewPosition = newPosition;
    }

    public static class DancerSelectionChangedEventExtensions
    {
        /// <summary>
        /// Same direct call as the position variant: a null handler throws.
        /// </summary>
        public static void Invoke(this DancerSelectionChangedEventHandler handler, object sender, bool isSelected) => handler(sender, new DancerSelectionChangedEventArgs(isSelected));
    }

    public class DancerSelectionChangedEventArgs : EventArgs
    {
        public bool IsNowSelected;

        public DancerSelectionChangedEventArgs(bool isNowSelected) => this.IsNowSelected = isNowSelected;
    }
    
    public class DictionaryValueChangedEventArgs<TKey, TValue> : System.ComponentModel.PropertyChangedEventArgs
    {
        public IEnumerable<KeyValuePair<TKey, TValue>> NewValues { get; protected set; }

        public DictionaryValueChangedEventArgs(TKey key, TValue newValue) : this(new KeyValuePair<TKey, TValue>(key, newValue).ToEnumerable()) { }
        /// <summary>
        /// Reports "Value" as the changed property name for every notification, whatever keys the
        /// pairs carry.
        /// </summary>
        public DictionaryValueChangedEventArgs(IEnumerable<KeyValuePair<TKey, TValue>> newValues) : base("Value") => NewValues = newValues;
    }

    public class SpecificValueChangedEvent<TValue> : IDeepCloneable<SpecificValueChangedEvent<TValue>>
    {
        protected event SpecificValueChangedEventHandler<TValue> EventHandler;

        /// <summary>
        /// With no subscribers the null-conditional makes this a no-op.
        /// </summary>
        public void Invoke(object sender, TValue newValue) => this.EventHandler?.Invoke(sender, new SpecificValueChangedEventArgs<TValue>(newValue));

        /// <summary>
        /// Both operators change the wrapper in place and return the same instance, so a compound
        /// assignment such as evt += h leaves the variable on the original object.
        /// </summary>
        public static SpecificValueChangedEvent<TValue> operator +(SpecificValueChangedEvent<TValue> eventWrapper, SpecificValueChangedEventHandler<TValue> handler) { eventWrapper.EventHandler += handler; return eventWrapper; }
        public static SpecificValueChangedEvent<TValue> operator -(SpecificValueChangedEvent<TValue> eventWrapper, SpecificValueChangedEventHandler<TValue> handler) { eventWrapper.EventHandler -= handler; return eventWrapper; }

        /// <summary>
        /// The clone is a new wrapper with no subscribers; handlers on this instance are not
        /// carried over.
        /// </summary>
        public SpecificValueChangedEvent<TValue> DeepClone() => new SpecificValueChangedEvent<TValue>();
    }

    public class SpecificValueChangedEventArgs<TValue> : EventArgs
    {
        public TValue NewValue { get; }

        public SpecificValueChangedEventArgs(TValue newValue) => this.NewValue = newValue;
    }
}
