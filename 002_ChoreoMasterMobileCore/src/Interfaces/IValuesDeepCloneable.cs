/*
 * Covariant contract with a single parameterless method that returns T.
 */
namespace ChoreoMasterMobile.Core.Interfaces
{
    public interface IValuesDeepCloneable<out T>
    {
        T DeepCloneValues();
    }
}
