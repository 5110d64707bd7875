using System.Windows.Media;

namespace ChoreoMasterMobile.Data
{
    /// <summary>
    /// The settings saved with a choreography.
    /// </summary>
    public class Settings
    {
        public int AnimationMilliseconds { get; set; } = 250;
        public FrontPosition FrontPosition { get; set; } = FrontPosition.Top;

        /// <summary>
        /// Quarter turns of the dancers on the screen, independent of the floor.
        /// </summary>
        public FrontPosition DancerPosition { get; set; } = FrontPosition.Top;

        /// <summary>
        /// Positions snap to 1/Resolution metres.
        /// </summary>
        public int Resolution { get; set; } = 2;
        public decimal Transparency { get; set; } = 0.15M;
        public bool PositionsAtSide { get; set; }
        public Color FloorColor { get; set; } = Colors.LightGray;
        public decimal DancerSize { get; set; } = 0.8M;
        public string MusicPathAbsolute { get; set; }
        public string MusicPathRelative { get; set; }
        public bool ShowTimestamps { get; set; } = true;
        public bool GridLines { get; set; } = true;

        public Settings DeepClone() => (Settings)MemberwiseClone();
    }
}
