using ChoreoMasterMobile.Core.Model;

#pragma warning disable IDE1006
#pragma warning restore IDE1006

namespace ChoreoMasterMobile.Core.Interfaces
{
	/// <summary>
	/// Uses the standard sender and event-args pattern; subscribers get the new selection through
	/// the event args.
	/// </summary>
	public delegate void DancerSelectionChangedEventHandler(object sender, DancerSelectionChangedEventArgs e);
}
