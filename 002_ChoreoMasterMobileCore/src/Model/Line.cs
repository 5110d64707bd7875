// ReSharper disable AutoPropertyCanBeMadeGetOnly.Local
namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// Start and End can be set freely with no check that they differ; Importance ranges 0 to 255.
    /// </summary>
    public class Line
    {
        public Coords Start { get; set; }

        public Coords End { get; set; }

        public byte Importance { get; set; }
    }
}
