/*
 * Maps each key to its own value-change event object, typed by the value.
 */
using System.Collections.Generic;

namespace ChoreoMasterMobile.Core.Interfaces
{
    public interface ISpecificValueChanged<TKey, TValue>
    {
        IDictionary<TKey, SpecificValueChangedEvent<TValue>> SpecificValueChanged { get; }
    }
}
