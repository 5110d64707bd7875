namespace ChoreoMasterMobile.UI
{
	/// <summary>
	/// How dragging selected dancers changes them; the order of the TransformationBox items.
	/// </summary>
	public enum TransformationType
	{
		Move,
		TurnAroundMid,
		TurnAroundDancer,
		Scale,
		Direction,
		Locked
	}
}
