/*
 * Choreography edit with Apply and Revert, plus a scene index and a description.
 */
namespace ChoreoMasterMobile.Core.Model
{
	public interface IChange
	{
		void Apply(Choreography choreography);
		void Revert(Choreography choreography);

		int SceneIndex { get; }
		string Description { get; }
	}
}
