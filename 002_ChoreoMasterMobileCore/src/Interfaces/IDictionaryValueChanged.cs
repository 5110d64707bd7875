/*
 * Handler signature for dictionary value changes, generic over the key and value types.
 */
namespace ChoreoMasterMobile.Core.Interfaces
{
    public delegate void DictionaryValueChangedEventHandler<TKey, TValue>(
        object sender, DictionaryValueChangedEventArgs<TKey, TValue> e);
}
