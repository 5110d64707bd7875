/*
 * Handler signature for dancer position changes, passing the sender and the event arguments.
 */
using ChoreoMasterMobile.Core.Model;

namespace ChoreoMasterMobile.Core.Interfaces
{
	public delegate void DancerPositionChangedEventHandler(object sender, DancerPositionChangedEventArgs e);
}
