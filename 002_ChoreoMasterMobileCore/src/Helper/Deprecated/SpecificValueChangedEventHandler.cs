/*
 * Specific value-change handler with the same signature as the same-named delegate in the
 * Interfaces namespace.
 */
using ChoreoMasterMobile.Core.Interfaces;

// ATTENTION: DEPRECATED

namespace ChoreoMasterMobile.Core.Helper.Deprecated
{
    public delegate void SpecificValueChangedEventHandler<TValue>(
        object sender, SpecificValueChangedEventArgs<TValue> e);
}
