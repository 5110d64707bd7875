#pragma warning disable IDE1006
#pragma warning restore IDE1006
#pragma warning disable CA1822
#pragma warning restore CA1822

namespace ChoreoMasterMobile.Core.Model
{
	/// <summary>
	/// A change names its scene through SceneIndex, and Revert is the inverse of Apply.
	/// </summary>
	public interface IChange
	{
		void Apply(Choreography choreography);
		void Revert(Choreography choreography);

		int SceneIndex { get; }
		string Description { get; }
	}
}
