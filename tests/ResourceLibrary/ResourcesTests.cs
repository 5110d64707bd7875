/*
 * Checks that the resource texts follow CurrentUICulture: German for de-DE and English for en. The
 * position format strings pick their direction words by the sign of the number.
 */
using System.Globalization;
using Xunit;
using Res = ResourceLibrary.Resources;

namespace ChoreoMaster.Tests.ResourceLibrary
{
    public class ResourcesTests
    {
        [Fact]
        public void KeysReturnTheGermanTexts()
        {
            // Each test sets the UI culture itself before reading any text.
            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            Assert.Equal("Version {0}", Res.Version0);
            Assert.Equal("Choreographien|*.choreo", Res.ChoreographienChoreo);
            Assert.Equal("Dame", Res.Lady);
        }

        [Fact]
        public void TheCultureEnGivesTheEnglishTexts()
        {
            CultureInfo.CurrentUICulture = new CultureInfo("en");
            Assert.Equal("_File", Res._Datei);
            Assert.Equal("Choreo saved at x.choreo", string.Format(Res.ChoreoGespeichertUnter0, "x.choreo"));
            // These are .NET custom numeric formats with ';' sections. The first section serves
            // positive numbers and the second serves negatives without a minus sign, so -1.25
            // prints as "left 1.25".
            Assert.Equal("1.50 right", 1.5.ToString(Res.HorizontalDirectionLowerCaseBack_000Re000Li, CultureInfo.InvariantCulture));
            Assert.Equal("left 1.25", (-1.25).ToString(Res.HorizontalDirectionLowerCaseFront_Re000Li000, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void PositionFormatsAreNumberFormatsWithADirectionPerSign()
        {
            var de = new CultureInfo("de-DE");
            CultureInfo.CurrentUICulture = de;
            // The de-DE culture passed to ToString supplies the decimal comma.
            Assert.Equal("1,50 re", 1.5.ToString(Res.HorizontalDirectionLowerCaseBack_000Re000Li, de));
            Assert.Equal("1,25 li", (-1.25).ToString(Res.HorizontalDirectionLowerCaseBack_000Re000Li, de));
            Assert.Equal("Hi 2,00", (-2.0).ToString(Res.VerticalDirectionUpperCaseFront_Vo000Hi000, de));
            Assert.Equal("erhöht 10,00", 10.0.ToString(Res.Erhöht000Reduziert000, de));
        }
    }
}
