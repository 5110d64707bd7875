using Newtonsoft.Json;

namespace ChoreoMasterMobile.Data
{
    /// <summary>
    /// The dance floor in whole metres around its centre: front and back, left and right.
    /// </summary>
    public class Floor
    {
        public int SizeFront { get; set; }
        public int SizeBack { get; set; }
        public int SizeLeft { get; set; }
        public int SizeRight { get; set; }

        [JsonIgnore]
        public int Width => SizeLeft + SizeRight;

        [JsonIgnore]
        public int Height => SizeFront + SizeBack;

        public Floor DeepClone() => (Floor)MemberwiseClone();
    }
}
