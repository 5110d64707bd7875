/*
 * Re-exposes the core deep-clone contract under the data namespace and adds no members.
 */
namespace ChoreoMasterMobile.Data
{
    public interface IDeepCloneable<out T> : Core.Interfaces.IDeepCloneable<T>
    {
    }
}
