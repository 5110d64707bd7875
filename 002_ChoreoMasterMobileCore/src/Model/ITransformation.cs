/*
 * Lists three position targets and a contract that maps dancer positions to new positions, with a
 * description.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ChoreoMasterMobile.Core.Model
{
	public enum TransformationTarget
	{
		Coords,
		Curve1,
		Curve2
	}

	public interface ITransformation
	{
		IDictionary<DancerId, Position> Apply(IDictionary<DancerId, Position> positions);
		string Description { get; }
	}
}
