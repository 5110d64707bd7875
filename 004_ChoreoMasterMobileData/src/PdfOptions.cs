/*
 * Holds the settings that shape PDF output: page layout, which boxes and connecting lines are
 * drawn, how positions are ordered and formatted, and a color theme built from PdfSharp colors.
 * The theme is picked by colorOption and read through SelectedColorScheme, which looks it up in a
 * per-instance dictionary of six prebuilt ColorScheme objects, one for each ColorOption member.
 * Most enum members carry LocalizedDescription or Description attributes. Every setting is a
 * public mutable field with a default from its initializer or the enum's zero value, so a new
 * instance needs no setup calls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Data.Helper;
using PdfSharp.Drawing;

namespace ChoreoMasterMobile.Data {
   /// <summary>
   /// Nothing here validates or cross-checks fields, so any combination of values can be set; enum
   /// fields without an initializer start at their first member, for example colorOption at Normal,
   /// centerOption at BigCross and ShowPositionBox at Both.
   /// </summary>
   public class PdfOptions {
      /// <summary>
      /// Each member has exactly one matching entry in _colorSchemes; a new member without its own
      /// entry makes SelectedColorScheme throw KeyNotFoundException when it is selected.
      /// </summary>
      public enum ColorOption {
         [LocalizedDescription("NormaleFarben")] Normal,
         [LocalizedDescription("EinfacherDruckInFarbe")] Simple,
         [LocalizedDescription("SparsamerDruckInGraustufen")] Gray,
         [LocalizedDescription("WarumNichtMalInPink")] Pink,
         [LocalizedDescription("FeelinBlueBlueBlueBlueBlue")] FeelingBlue,
         [LocalizedDescription("IMBlueDaBaDeeDaBaDie")] ImBlue
      }

      /// <summary>
      /// Members are numbered 0 to 7 in declaration order, but pageLayout starts at
      /// OneFloorStepsBottomPositionsRight (value 1) through its initializer rather than at the
      /// zero value.
      /// </summary>
      public enum PageLayout {
         [LocalizedDescription("EinBildA4BeschriftungUnten")]
         OneFloorDescriptionsBottom,
         [LocalizedDescription("EinBildA4SchritteUntenPositionenRechts")]
         OneFloorStepsBottomPositionsRight,

         [LocalizedDescription("_22BilderA4QuerSchritteRechts")]
         FourFloorsPerPage,

         [LocalizedDescription("_33BilderA4OhneBeschriftung")]
         NineFloorsPerPage,

         [LocalizedDescription("EinBildUndPositionenAufA6")]
         MiniPageA6,

         [LocalizedDescription("SpickzettelfuerTaenzerA4")]
         CheatSheetForDancersA4,

         [LocalizedDescription("SpickzettelfuerTaenzerA5")]
         CheatSheetForDancersA5,

         [LocalizedDescription("SpickzettelfuerTaenzerA6")]
         CheatSheetForDancersA6
      }

      /// <summary>
      /// Both is the zero value, so a fresh ShowPositionBox field holds Both.
      /// </summary>
      public enum ShowPositionBoxes {
         Both,
         Gentleman,
         Lady,
         None
      }

      public enum StepTextBoxOption {
         Both,
         Before,
         After,
         None
      }

      /// <summary>
      /// Nine orderings; PositionsOrder defaults to TopToBottom through its initializer rather than
      /// to LeftToRight, the zero value.
      /// </summary>
      public enum PositionOrders {
         LeftToRight,
         RightToLeft,
         TopToBottom,
         BottomToTop,
         Alphabetic,
         AlphabeticReverse,
         FrontToNearest,
         FromImageMid,
         ToImageMid
      }

      /// <summary>
      /// Two coordinate formats carry plain Description text, and the other eight cover every
      /// combination of horizontal or vertical, upper or lower case, and Front or Back, each with a
      /// LocalizedDescription.
      /// </summary>
      public enum PositionFormat {
         /// <summary>
         /// Read as a .NET two-section custom numeric format, 1.5 gives "+1.50" and -1.5 gives
         /// "-1.50".
         /// </summary>
         [Description("+0.00;-0.00")]
         CoordinatesWithSign,
         /// <summary>
         /// The negative section has no minus sign, so under .NET numeric formatting -1.5 and 1.5
         /// both give "1.50".
         /// </summary>
         [Description("0.00;0.00")]
         CoordinatesWithoutSign,
         [LocalizedDescription("HorizontalDirectionUpperCaseFront_Re000Li000")]
         HorizontalDirectionUpperCaseFront,
         [LocalizedDescription("VerticalDirectionUpperCaseFront_Vo000Hi000")]
         VerticalDirectionUpperCaseFront,
         [LocalizedDescription("HorizontalDirectionUpperCaseBack_000Re000Li")]
         HorizontalDirectionUpperCaseBack,
         [LocalizedDescription("VerticalDirectionUpperCaseBack_000Vo000Hi")]
         VerticalDirectionUpperCaseBack,
         [LocalizedDescription("HorizontalDirectionLowerCaseFront_Re000Li000")]
         HorizontalDirectionLowerCaseFront,
         [LocalizedDescription("VerticalDirectionLowerCaseFront_Vo000Hi000")]
         VerticalDirectionLowerCaseFront,
         [LocalizedDescription("HorizontalDirectionLowerCaseBack_000Re000Li")]
         HorizontalDirectionLowerCaseBack,
         [LocalizedDescription("VerticalDirectionLowerCaseBack_000Vo000Hi")]
         VerticalDirectionLowerCaseBack,
      }

      /// <summary>
      /// BigCross is the zero value and therefore the starting value of centerOption.
      /// </summary>
      public enum CenterOption {
         [LocalizedDescription("DickeMittellinien")]
         BigCross,
         [LocalizedDescription("NormalesMittelkreuz")]
         SmallCross,
         [LocalizedDescription("MittelkreuzMitGepunktetenLinien")]
         SmallCrossDotted
      }

      /// <summary>
      /// Its field defaults make up the Normal theme, since that entry is built with no
      /// initializer; every other theme overrides only some fields and keeps the rest, so Simple
      /// still has DarkGray floor orientation, the translucent line colors and null dancer colors.
      /// </summary>
      public class ColorScheme {
         /// <summary>
         /// Shared base color that several instance defaults point to; FromArgb with three
         /// arguments yields a fully opaque color.
         /// </summary>
         public static XColor ColorMimeNo = XColor.FromArgb(61, 126, 45);
         public XColor ColorBottomlineBackground = ColorMimeNo;
         public XColor ColorBottomlineLicenseText = XColors.White;
         /// <summary>
         /// The eight dancer colors have no default, so they stay null in the Normal and Simple
         /// themes; Gray, Pink, FeelingBlue and ImBlue set all eight.
         /// </summary>
         public XColor? ColorDancerGentlemanBackground;
         public XColor? ColorDancerGentlemanBorder;

         public XColor? ColorDancerGentlemanOrientation;

         /// <summary>Gentlemen name text color, null for disabled</summary>
         public XColor? ColorDancerGentlemanText;

         public XColor? ColorDancerLadyBackground;
         public XColor? ColorDancerLadyBorder;

         public XColor? ColorDancerLadyOrientation;
         public XColor? ColorDancerLadyText;
         public XColor ColorFloorBackground = XColor.FromArgb(240, 240, 240);
         public XColor ColorFloorCross = ColorMimeNo;
         public XColor ColorFloorFrame = ColorMimeNo;
         public XColor ColorFloorInnerLines = XColors.DarkGray;
         public XColor ColorFloorOrientation = XColors.DarkGray;
         public XColor ColorImageHeadline = ColorMimeNo;
         /// <summary>
         /// The first FromArgb argument is alpha, so 60 of 255 gives roughly 24 percent opaque
         /// blue; no theme overrides this color or ColorLineToNext, so all six themes share both.
         /// </summary>
         public XColor ColorLineFromLast = XColor.FromArgb(60, 0, 0, 255);

         /// <summary>
         /// Same alpha of 60 as ColorLineFromLast, but pure green.
         /// </summary>
         public XColor ColorLineToNext = XColor.FromArgb(60, 0, 255, 0);
         public XColor ColorPageNumberText = XColors.White;
         public XColor ColorPositionsBoxContentBackground = XColor.FromArgb(240, 240, 240);
         public XColor ColorPositionsBoxContentText = XColors.Black;
         public XColor ColorPositionsBoxHeaderBackground = ColorMimeNo;
         public XColor ColorPositionsBoxHeaderText = XColors.White;
         public XColor ColorTextBoxContentBackground = XColor.FromArgb(240, 240, 240);
         public XColor ColorTextBoxContentText = XColors.Black;
         public XColor ColorTextBoxHeaderBackground = ColorMimeNo;
         public XColor ColorTextBoxHeaderText = XColors.White;
         public XColor ColorToplineCreditsBackground = ColorMimeNo;
         public XColor ColorToplineCreditsText = XColors.White;
         /// <summary>
         /// True in Normal and Simple, which keep the default, and false in Gray, Pink, FeelingBlue
         /// and ImBlue.
         /// </summary>
         public bool IsPositionColorizeAllowed = true;
      }

      /// <summary>
      /// SelectedColorScheme is computed on every access, so a change here takes effect on the next
      /// read of it with no further call.
      /// </summary>
      public ColorOption colorOption;

      /// <summary>
      /// Returns the stored ColorScheme object itself, so changing its fields changes that theme
      /// for later reads; the dictionary is created by a field initializer for each PdfOptions
      /// instance, so such changes never reach other instances.
      /// </summary>
      public ColorScheme SelectedColorScheme => this._colorSchemes[this.colorOption];

      /// <summary>
      /// Starts null.
      /// </summary>
      public Dancer highlightDancer;

      //Floor-Page
      public PageLayout pageLayout = PageLayout.OneFloorStepsBottomPositionsRight;

      public CenterOption centerOption;
      /// <summary>
      /// Both connecting-line flags start as false.
      /// </summary>
      public bool showLineFromLast;
      public bool showLineToNext;
      public ShowPositionBoxes ShowPositionBox;

      /// <summary>
      /// Defaults to false.
      /// </summary>
      public bool FrontBottom;

      /// <summary>PdfOptions.ColorOption As KeyValue</summary>
      private IDictionary<ColorOption, ColorScheme> _colorSchemes =
         new Dictionary<ColorOption, ColorScheme>() {
            {
               ColorOption.Normal,
               new ColorScheme()
            },
            {
               ColorOption.Simple,
               new ColorScheme()
               {
                  ColorToplineCreditsText = ColorScheme.ColorMimeNo,
                  ColorToplineCreditsBackground = XColors.Transparent,
                  ColorBottomlineLicenseText = ColorScheme.ColorMimeNo,
                  ColorBottomlineBackground = XColors.Transparent,
                  ColorPageNumberText = ColorScheme.ColorMimeNo,
                  ColorImageHeadline = XColors.Black,
                  ColorFloorBackground = XColors.Transparent,
                  ColorFloorFrame = XColors.Black,
                  ColorFloorCross = XColors.Black,
                  ColorFloorInnerLines = XColors.DarkGray,
                  ColorTextBoxHeaderBackground = XColors.Transparent,
                  ColorTextBoxHeaderText = XColors.Black,
                  ColorTextBoxContentBackground = XColors.Transparent,
                  ColorTextBoxContentText = XColors.Black,
                  ColorPositionsBoxHeaderBackground = XColors.Transparent,
                  ColorPositionsBoxHeaderText = XColors.Black,
                  ColorPositionsBoxContentBackground = XColors.Transparent,
                  ColorPositionsBoxContentText = XColors.Black
               }
            },
            {
               ColorOption.Gray,
               new ColorScheme()
               {
                  ColorToplineCreditsText = XColors.DarkGray,
                  ColorToplineCreditsBackground = XColors.Transparent,
                  ColorBottomlineLicenseText = XColors.DarkGray,
                  ColorBottomlineBackground = XColors.Transparent,
                  ColorPageNumberText = XColors.DarkGray,
                  ColorImageHeadline = XColors.Black,
                  ColorFloorBackground = XColors.Transparent,
                  ColorFloorFrame = XColors.Black,
                  ColorFloorCross = XColors.Black,
                  ColorFloorInnerLines = XColors.DarkGray,
                  ColorDancerGentlemanBackground = XColors.White,
                  ColorDancerGentlemanBorder = XColors.Black,
                  ColorDancerGentlemanOrientation = XColors.Gray,
                  ColorDancerGentlemanText = XColors.Black,
                  ColorDancerLadyBackground = XColors.LightGray,
                  ColorDancerLadyBorder = XColors.Black,
                  ColorDancerLadyOrientation = XColors.Gray,
                  ColorDancerLadyText = XColors.Black,
                  ColorTextBoxHeaderBackground = XColors.Transparent,
                  ColorTextBoxHeaderText = XColors.Black,
                  ColorTextBoxContentBackground = XColors.Transparent,
                  ColorTextBoxContentText = XColors.Black,
                  ColorPositionsBoxHeaderBackground = XColors.Transparent,
                  ColorPositionsBoxHeaderText = XColors.Black,
                  ColorPositionsBoxContentBackground = XColors.Transparent,
                  ColorPositionsBoxContentText = XColors.Black,
                  IsPositionColorizeAllowed = false
               }
            },
            {
               ColorOption.Pink,
               new ColorScheme()
               {
                  ColorToplineCreditsText = XColors.White,
                  ColorToplineCreditsBackground = XColors.DeepPink,
                  ColorBottomlineLicenseText = XColors.White,
                  ColorBottomlineBackground = XColors.DeepPink,
                  ColorPageNumberText = XColors.White,
                  ColorImageHeadline = XColors.DeepPink,
                  ColorFloorBackground = XColors.HotPink,
                  ColorFloorFrame = XColors.Black,
                  ColorFloorCross = XColors.Black,
                  ColorFloorInnerLines = XColors.White,
                  ColorFloorOrientation = XColors.HotPink,
                  ColorDancerGentlemanBackground = XColors.White,
                  ColorDancerGentlemanBorder = XColors.Transparent,
                  ColorDancerGentlemanOrientation = XColors.Gray,
                  ColorDancerGentlemanText = XColors.Black,
                  ColorDancerLadyBackground = XColors.LightGray,
                  ColorDancerLadyBorder = XColors.Transparent,
                  ColorDancerLadyOrientation = XColors.Gray,
                  ColorDancerLadyText = XColors.Black,
                  ColorTextBoxHeaderBackground = XColors.DeepPink,
                  ColorTextBoxHeaderText = XColors.White,
                  ColorTextBoxContentBackground = XColors.Transparent,
                  ColorTextBoxContentText = XColors.DeepPink,
                  ColorPositionsBoxHeaderBackground = XColors.DeepPink,
                  ColorPositionsBoxHeaderText = XColors.White,
                  ColorPositionsBoxContentBackground = XColors.Transparent,
                  ColorPositionsBoxContentText = XColors.DeepPink,
                  IsPositionColorizeAllowed = false
               }
            },
            {
               ColorOption.FeelingBlue,
               new ColorScheme()
               {
                  ColorToplineCreditsText = XColors.White,
                  ColorToplineCreditsBackground = XColors.DarkBlue,
                  ColorBottomlineLicenseText = XColors.White,
                  ColorBottomlineBackground = XColors.DarkBlue,
                  ColorPageNumberText = XColors.White,
                  ColorImageHeadline = XColors.DarkBlue,
                  ColorFloorBackground = XColors.PowderBlue,
                  ColorFloorFrame = XColors.Black,
                  ColorFloorCross = XColors.Black,
                  ColorFloorInnerLines = XColors.White,
                  ColorFloorOrientation = XColors.PowderBlue,
                  ColorDancerGentlemanBackground = XColors.White,
                  ColorDancerGentlemanBorder = XColors.Transparent,
                  ColorDancerGentlemanOrientation = XColors.Gray,
                  ColorDancerGentlemanText = XColors.Black,
                  ColorDancerLadyBackground = XColors.LightGray,
                  ColorDancerLadyBorder = XColors.Transparent,
                  ColorDancerLadyOrientation = XColors.Gray,
                  ColorDancerLadyText = XColors.Black,
                  ColorTextBoxHeaderBackground = XColors.DarkBlue,
                  ColorTextBoxHeaderText = XColors.White,
                  ColorTextBoxContentBackground = XColors.Transparent,
                  ColorTextBoxContentText = XColors.DarkBlue,
                  ColorPositionsBoxHeaderBackground = XColors.DarkBlue,
                  ColorPositionsBoxHeaderText = XColors.White,
                  ColorPositionsBoxContentBackground = XColors.Transparent,
                  ColorPositionsBoxContentText = XColors.DarkBlue,
                  IsPositionColorizeAllowed = false
               }
            },
            {
               ColorOption.ImBlue,
               new ColorScheme()
               {
                  ColorToplineCreditsText = XColors.White,
                  ColorToplineCreditsBackground = XColors.SteelBlue,
                  ColorBottomlineLicenseText = XColors.White,
                  ColorBottomlineBackground = XColors.SteelBlue,
                  ColorPageNumberText = XColors.White,
                  ColorImageHeadline = XColors.SteelBlue,
                  ColorFloorBackground = XColors.LightSteelBlue,
                  ColorFloorFrame = XColors.Black,
                  ColorFloorCross = XColors.Black,
                  ColorFloorInnerLines = XColors.White,
                  ColorFloorOrientation = XColors.LightSteelBlue,
                  ColorDancerGentlemanBackground = XColors.White,
                  ColorDancerGentlemanBorder = XColors.Transparent,
                  ColorDancerGentlemanOrientation = XColors.Gray,
                  ColorDancerGentlemanText = XColors.Black,
                  ColorDancerLadyBackground = XColors.LightGray,
                  ColorDancerLadyBorder = XColors.Transparent,
                  ColorDancerLadyOrientation = XColors.Gray,
                  ColorDancerLadyText = XColors.Black,
                  ColorTextBoxHeaderBackground = XColors.SteelBlue,
                  ColorTextBoxHeaderText = XColors.White,
                  ColorTextBoxContentBackground = XColors.Transparent,
                  ColorTextBoxContentText = XColors.SteelBlue,
                  ColorPositionsBoxHeaderBackground = XColors.SteelBlue,
                  ColorPositionsBoxHeaderText = XColors.White,
                  ColorPositionsBoxContentBackground = XColors.Transparent,
                  ColorPositionsBoxContentText = XColors.SteelBlue,
                  IsPositionColorizeAllowed = false
               }
            }
         };

      /// <summary>
      /// Stored as a decimal with a default of 0.1M; this class enforces no range.
      /// </summary>
      public decimal DancerTransparency = 0.1M;

      //Options
      public bool PositionsAtSide = true;

      /// <summary>
      /// Defaults to true, as does PositionsAtSide.
      /// </summary>
      public bool FloorGrid = true;

      /// <summary>
      /// Starts at After by its initializer, not at Both, the enum's zero value.
      /// </summary>
      public StepTextBoxOption StepTextBoxes = StepTextBoxOption.After;

      //Position-Page
      public PositionOrders PositionsOrder = PositionOrders.TopToBottom;

      /// <summary>
      /// The field type accepts any PositionFormat member, including coordinate and vertical ones;
      /// the defaults for both axes are the lower-case Back variants.
      /// </summary>
      public PositionFormat PositionFormatStringHorizontal =
         PositionFormat.HorizontalDirectionLowerCaseBack;

      public PositionFormat PositionFormatStringVertical =
         PositionFormat.VerticalDirectionLowerCaseBack;

      /// <summary>
      /// Both per-role flags default to true and are kept apart from
      /// ColorScheme.IsPositionColorizeAllowed; nothing in this class combines them.
      /// </summary>
      public bool PositionColorizeGentleman = true;
      public bool PositionColorizeLady = true;

      /// <summary>
      /// Defaults to true.
      /// </summary>
      public bool PrintFixedScenesOnly = true;
   }
}
