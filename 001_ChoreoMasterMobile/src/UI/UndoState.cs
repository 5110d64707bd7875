/*
 * Groups a choreography, a scene index and a dancer selection into one record.
 */
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.UI;

namespace ChoreoMasterMobile.UI
{
	public class UndoState
	{
		public Choreography Choreo;
		public int SceneIndex;
		public FloorView.MultiSelection SelectedDancers;
	}
}
