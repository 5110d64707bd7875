namespace ChoreoMasterMobile.Core.Model
{
    /// <summary>
    /// An axis-aligned area; Y grows towards the front, so Bottom holds the smaller Y.
    /// </summary>
    public class Rectangle
    {
        public double Left { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public double Top { get; set; }
    }
}
