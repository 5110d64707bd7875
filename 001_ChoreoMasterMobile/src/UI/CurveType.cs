namespace ChoreoMasterMobile.UI
{
	/// <summary>
	/// The way to the next scene; the values are the CurveBox item indices (no selection = -1).
	/// </summary>
	public enum CurveType
	{
		Undefined = -1,
		Ignore = 0,
		Straight = 1,
		Simple = 2,
		Complex = 3
	}
}
