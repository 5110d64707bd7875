/*
 * Decimal format converter preset to 2, applied to the old position coordinates.
 */
using Newtonsoft.Json;


namespace ChoreoMasterMobile.Core.Json
{
    public class PositionFormatJsonConverter : DecimalFormatJsonConverter
    {
        public PositionFormatJsonConverter() : base(2) { }
    }
}
