/*
 * Handler signature for dancer selection changes, passing the sender and the event arguments.
 */
using ChoreoMasterMobile.Core.Model;

namespace ChoreoMasterMobile.Core.Interfaces
{
	public delegate void DancerSelectionChangedEventHandler(object sender, DancerSelectionChangedEventArgs e);
}
