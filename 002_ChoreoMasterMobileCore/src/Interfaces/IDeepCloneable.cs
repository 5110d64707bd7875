/*
 * Covariant contract whose one method returns a deep copy typed as T.
 */
namespace ChoreoMasterMobile.Core.Interfaces
{
    public interface IDeepCloneable<out T>
    {
        T DeepClone();
    }
}
