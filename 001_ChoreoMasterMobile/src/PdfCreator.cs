/*
 * Renders a choreography into a PDF with PDFsharp, using one of several page layouts that SavePdf
 * picks from PdfOptions.pageLayout. Each layout method first adds a front page. All but the cheat
 * sheets then add a dancer table page. Each then adds scene pages, limited to scenes with fixed
 * positions when the options ask for it. Scene pages are assembled from shared helpers: coloured
 * top and bottom strips, a scene header that also nests a bookmark, the scaled floor with its
 * dancers, step text boxes and position lists. Only after every page is drawn is the document
 * saved and started, and a failure there becomes an error message box.
 */
using ChoreoMasterMobile.Data;
using ChoreoMasterMobile.Helper;
using MoreLinq;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Pdf;
using ResourceLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using XFontStyle = PdfSharp.Drawing.XFontStyleEx;

namespace ChoreoMasterMobile
{
    /// <summary>
    /// Create PDFs in different variations
    /// </summary>
    static class PdfCreator
    {
        // constants
        private static readonly XPdfFontOptions options = new XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode);
        /// <summary>
        /// Shared fonts for the scene pages: 11 pt for the normal layouts and 9 pt for the compact
        /// ones chosen through the isSmallLayout and smallFont flags. All use Unicode encoding
        /// through options, so names and resource texts outside ASCII can be embedded.
        /// </summary>
        private static readonly XFont fontRegular = new XFont("Verdana", 11, XFontStyle.Regular, options);
        private static readonly XFont fontRegularSmall = new XFont("Verdana", 9, XFontStyle.Regular, options);
        private static readonly XFont fontBold = new XFont("Verdana", 11, XFontStyle.Bold, options);
        private static readonly XFont fontBoldSmall = new XFont("Verdana", 9, XFontStyle.Bold, options);
        /// <summary>
        /// Monospaced font for the position lists, so padded shortcuts and coordinates line up in
        /// columns from row to row.
        /// </summary>
        private static readonly XFont fontMonospace = new XFont("Consolas", 9, XFontStyle.Regular, options);
        /// <summary>
        /// Height of the bottom strip in the portrait scene layouts; the landscape, A6 and
        /// cheat-sheet layouts use 10 points instead.
        /// </summary>
        private static readonly double bottomLineHeight = 15;

        /// <summary>
        /// Page sizes for the cheat sheet layout
        /// </summary>
        private enum PageSizeEx
        {
            /// <summary>
            /// CreateCheatSheetLayout has a case for each of these three sizes. A6 is built as a
            /// 148 × 105 mm landscape sheet rather than from a PdfSharp page size.
            /// </summary>
            A4 = 0,
            A5 = 1,
            A6 = 2,
        }

        /// <summary>
        /// PDFsharp's colour from a WPF colour.
        /// </summary>
        private static XColor ToXColor(System.Windows.Media.Color color) => XColor.FromArgb(color.A, color.R, color.G, color.B);

        /// <summary>
        /// The WPF colour of a PDFsharp colour (whose alpha runs from 0 to 1).
        /// </summary>
        private static System.Windows.Media.Color ToWpfColor(this XColor color) => System.Windows.Media.Color.FromArgb((byte)Math.Round(color.A * 255), color.R, color.G, color.B);

        #region pages creation
        /// <summary>
        /// save pdf document (to pdf file with given filename)
        /// </summary>
        /// <param name="window"></param>
        /// <param name="filename"></param>
        /// <param name="pdfOptions"></param>
        /// <param name="choreo"></param>
        /// <param name="licenseText"></param>
        public static void SavePdf(Window window, string filename, PdfOptions pdfOptions, Choreography choreo, string licenseText)
        {
            // Builds the whole document in memory first and writes it only at the end. The switch
            // picks exactly one layout method per PageLayout value, and the three cheat-sheet
            // values share one method that differs only in page size. Exceptions thrown while
            // laying out pages are not caught here, only those from saving or starting the file.
            PdfDocument document = new PdfDocument();
            // The title metadata comes from a resource string, not from the choreography name.
            document.Info.Title = Resources.ErstelltMitChoreoMasterAltaNixUGHaftungsbeschränkt;

            // switch create layout for all pages
            switch (pdfOptions.pageLayout)
            {
                case PdfOptions.PageLayout.OneFloorDescriptionsBottom:
                    CreateOneFloorDescriptionsBottomLayout(pdfOptions, choreo, document, licenseText);
                    break;
                case PdfOptions.PageLayout.OneFloorStepsBottomPositionsRight:
                    CreateOneFloorDescriptionsBottomAndRightLayout(pdfOptions, choreo, document, licenseText);
                    break;
                case PdfOptions.PageLayout.NineFloorsPerPage:
                    CreateNineFloorsPerPageLayout(pdfOptions, choreo, document, licenseText);
                    break;
                case PdfOptions.PageLayout.MiniPageA6:
                    CreateMiniA6Layout(pdfOptions, choreo, document, licenseText);
                    break;
                case PdfOptions.PageLayout.FourFloorsPerPage:
                    CreateFourFloorsPerPageLayout(pdfOptions, choreo, document, licenseText);
                    break;
                case PdfOptions.PageLayout.CheatSheetForDancersA4:
                    CreateCheatSheetLayout(pdfOptions, choreo, document, licenseText, PageSizeEx.A4);
                    break;
                case PdfOptions.PageLayout.CheatSheetForDancersA5:
                    CreateCheatSheetLayout(pdfOptions, choreo, document, licenseText, PageSizeEx.A5);
                    break;
                case PdfOptions.PageLayout.CheatSheetForDancersA6:
                    CreateCheatSheetLayout(pdfOptions, choreo, document, licenseText, PageSizeEx.A6);
                    break;
                default:
                    // A PageLayout value without a case ends here before anything is written, so
                    // every new layout needs its own case in this switch.
                    throw new KeyNotFoundException();
            }

            try
            {
                // Any exception from Save or from the following Process.Start lands in the catch
                // below.
                document.Save(filename);
                // Process.Start is given the saved file path. If Save has succeeded but this call
                // fails, the file stays on disk and the error box still appears.
                Process.Start(filename);
            }
            catch
            {
                // The message box is owned by the passed window; the exception itself is swallowed
                // and not rethrown.
                MessageBoxEx.Show(window, Resources.DiePDFDateiKonnteNichtGespeichertWerden, Resources.Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Create the document with layout for one floor view on each page with descriptions right nad bottom.
        /// </summary>
        /// <param name="pdfOptions"></param>
        /// <param name="choreo"></param>
        /// <param name="document"></param>
        /// <param name="licenseText"></param>
        private static void CreateOneFloorDescriptionsBottomAndRightLayout(PdfOptions pdfOptions, Choreography choreo,
            PdfDocument document, string licenseText)
        {
            // get scenes to print
            IList<Scene> scenes = pdfOptions.PrintFixedScenesOnly ? choreo.Scenes.Where(s => s.FixedPositions).ToList() : choreo.Scenes;

            // create variable for layout calculation
            int iPages = scenes.Count;
            // Lays out one A4 portrait page per scene: the floor in a left column, up to two
            // position boxes in a 110-point right column, and step boxes below. Page numbers count
            // only scene pages. currentPage starts at 0 and is incremented before drawing, so
            // scene pages read 1 to iPages while the front and dancer pages carry no number.
            int currentPage = 0;
            // Fixed width of the right-hand position column. When position boxes are shown, the
            // floor loses this width plus a 10-point gap.
            double positionBoxesWidth = 110;

            // page 0: front page
            PdfPage page = document.AddPage();
            // The front page is also the target of the top-level bookmark created below, and every
            // scene bookmark is nested under that one.
            AddFrontPage(XGraphics.FromPdfPage(page), pdfOptions, page, choreo);

            // get color scheme
            PdfOptions.ColorScheme colorScheme = pdfOptions.SelectedColorScheme;

            // add bookmark for choreo
            PdfOutline choreoBookmark = document.Outlines.Add(string.IsNullOrWhiteSpace(choreo.Name) ? Resources.Choreografie : choreo.Name, page, true, PdfOutlineStyle.Regular, XColors.Black);

            // page 1: dancer page
            page = document.AddPage();
            // AddDancerTable creates its own XGraphics for this page, while AddFrontPage is handed
            // one.
            AddDancerTable(pdfOptions, page, choreo);

            // other pages
            foreach (Scene scene in scenes)
            {
                page = document.AddPage();
                currentPage++;

                // graphics and layout orientation
                page.Size = PdfSharp.PageSize.A4;
                // Every coordinate below is derived from page.Width and page.Height, which reflect
                // this A4 portrait setting.
                page.Orientation = PdfSharp.PageOrientation.Portrait;
                XGraphics gfx = XGraphics.FromPdfPage(page);

                // rectPositionBoxLeft is the 10 mm left margin, about 28.35 points.
                // rectPositionBoxRight is the content width rather than a right edge: page width
                // minus both margins, about 595.3 − 56.7 = 538.6 points on A4.
                double rectPositionBoxLeft = (double)XUnit.FromMillimeter(10);
                double rectPositionBoxRight = (double)page.Width - (double)XUnit.FromMillimeter(10) - rectPositionBoxLeft;
                // Running vertical cursor. Each block below adds its height to it, starting just
                // under the 10-point top strip.
                double layoutY = 15;

                // top line
                XRect rect = new XRect(0, 0, page.Width, 10);
                AddTopLine(rect, colorScheme, gfx);

                // create header and bookmark for scene
                XRect layout;

                // Draws counter, name and time across the content width and nests a bookmark for
                // this page under choreoBookmark. captionTextHeight returns the tallest of the
                // three measured texts, so the floor starts 5 points below it.
                AddSceneHeaderAndBookmark(rectPositionBoxLeft, layoutY, rectPositionBoxRight, false, scene, gfx, page, choreo, colorScheme, choreoBookmark, out layout, out double captionTextHeight);
                layoutY += captionTextHeight + 5;

                // first column layout
                // floor matrix, step boxes on bottom and position boxes on right
                XRect layoutRectFloor = new XRect(rectPositionBoxLeft, layoutY, rectPositionBoxRight - positionBoxesWidth - 10, 500);
                // The floor is 500 points high by default. Without step boxes it grows by 215
                // points into the space the step boxes would otherwise use.
                layoutY += 500;
                if (pdfOptions.StepTextBoxes == PdfOptions.StepTextBoxOption.None)
                {
                    layoutRectFloor.Height += 215;
                    layoutY += 215;
                }
                // Without position boxes the right column is unused, so the floor also takes its
                // 110 points; the 10-point gap stays.
                if (pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None)
                {
                    // width of first column is longer
                    layoutRectFloor.Width += positionBoxesWidth;
                }
                // DrawFloor fits the floor into this rectangle with its aspect ratio kept, so a
                // wider rectangle does not always give a wider floor.
                DrawFloor(pdfOptions, gfx, layoutRectFloor, choreo.Floor, scene, scenes, choreo.Roles);

                // show postion boxes on side
                if (pdfOptions.ShowPositionBox != PdfOptions.ShowPositionBoxes.None)
                {
                    // Both boxes draw from this one ordered list, filtered per role below, so each
                    // box keeps the order chosen in PositionsOrder.
                    IEnumerable<Position> positions = GetOrderedPositionList(pdfOptions, scene);

                    // Calculate Y-position for gentleman and ladies box
                    double layoutPositionHeight = layoutRectFloor.Top + (layoutRectFloor.Height - 2 * 215 - 20) / 2;

                    // add gentlemen position box
                    if (pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Both
                        || pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Gentleman)
                    {
                        // Roles are sorted by descending ZIndex. The first role fills the
                        // gentleman box and the second the lady box, so at least two roles are
                        // needed. Positions are matched to a box by role name.
                        string roleName = choreo.Roles.OrderByDescending(r => r.ZIndex).ToList()[0].Name;
                        // layoutPositionHeight centres two 215-point boxes with a 20-point gap
                        // beside the floor. For a 500-point floor that is floor top + (500 − 430 −
                        // 20) / 2 = top + 25; for a 715-point floor it is top + 132.5.
                        layout = new XRect(layoutRectFloor.Right + 10, layoutPositionHeight, positionBoxesWidth, 215);
                        AddPositionsBox(gfx, layout, roleName,
                            true,
                            positions.Where(p => p.Dancer.Role.Name == roleName).ToList(),
                            pdfOptions);
                    }

                    // add ladies position box
                    if (pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Both
                        || pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Lady)
                    {
                        // The role with the second-highest ZIndex goes in the lady box.
                        string roleName = choreo.Roles.OrderByDescending(r => r.ZIndex).ToList()[1].Name;
                        // Shown alone, the lady box takes the upper slot. Shown together with the
                        // gentleman box, it sits 215 + 20 points lower, reusing the gentleman box
                        // rectangle still held in layout.
                        if (pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Lady)
                        {
                            layout = new XRect(layoutRectFloor.Right + 10, layoutPositionHeight, positionBoxesWidth, 215);
                        }
                        else
                        {
                            layout.Y += 215 + 20;
                        }
                        AddPositionsBox(gfx, layout, roleName,
                            false,
                            positions.Where(p => p.Dancer.Role.Name == roleName).ToList(),
                            pdfOptions);
                    }
                }

                // 15-point gap between the floor area and the step boxes.
                layoutY += 15;

                // second row layout (step boxes on bottom)
                XRect layoutRectStepBoxes = new XRect(rectPositionBoxLeft, layoutY, rectPositionBoxRight, page.Height - bottomLineHeight - layoutY - 5);
                // The step boxes fill the rest of the page down to 5 points above the bottom
                // strip, so their height is page height − 15 − layoutY − 5.
                AddStepBoxes(pdfOptions, choreo, colorScheme, scene, gfx, layoutRectStepBoxes, false);

                // bottom
                rect = new XRect(0, page.Height - bottomLineHeight, page.Width, bottomLineHeight);
                // The bottom strip is drawn first, then page number and license on top of it
                // inside the margins. Both use the same rectangle: AddPageNumber aligns its text
                // left and AddLicense aligns it right.
                AddBottomLine(rect, colorScheme, gfx);
                rect = new XRect(rectPositionBoxLeft, page.Height - bottomLineHeight, rectPositionBoxRight, bottomLineHeight);
                AddPageNumber(rect, choreo.Name, iPages, currentPage, colorScheme, gfx);
                rect = new XRect(rectPositionBoxLeft, page.Height - bottomLineHeight, rectPositionBoxRight, bottomLineHeight);
                AddLicense(rect, colorScheme, gfx, licenseText);
            }
        }

        /// <summary>
        /// Adds the step boxes.
        /// </summary>
        /// <param name="pdfOptions">The PDF options.</param>
        /// <param name="choreo">The choreo.</param>
        /// <param name="colorScheme">The color scheme.</param>
        /// <param name="scene">The scene.</param>
        /// <param name="gfx">The GFX.</param>
        /// <param name="layoutRectStepBoxes">The layout rect step boxes.</param>
        /// <param name="isSmallLayout">if set to <c>true</c> [is small layout].</param>
        private static void AddStepBoxes(PdfOptions pdfOptions, Choreography choreo, PdfOptions.ColorScheme colorScheme, Scene scene, XGraphics gfx, XRect layoutRectStepBoxes, bool isSmallLayout)
        {
            // step boxes
            int idx = pdfOptions.StepTextBoxes != PdfOptions.StepTextBoxOption.None ? choreo.Scenes.IndexOf(scene) : 0;
            // With StepTextBoxes set to None, neither branch runs and nothing is drawn. With Both,
            // the width is split into two halves with a 6-point gap: the left box shows the
            // previous scene's text and the right box this scene's text. idx is the scene's index
            // in choreo.Scenes, so "previous" means the preceding scene of the whole choreography.
            // For the first scene that text is empty.
            if (pdfOptions.StepTextBoxes == PdfOptions.StepTextBoxOption.Both)
            {
                // 2 Step Boxes below
                AddTextBox(gfx, new XRect(layoutRectStepBoxes.X,
                                          layoutRectStepBoxes.Y,
                                          layoutRectStepBoxes.Width / 2 - 3,
                        layoutRectStepBoxes.Height),
                    Resources.VorhergehendeSchritte, idx > 0 ? choreo.Scenes[idx - 1].Text : string.Empty,
                    colorScheme, isSmallLayout);
                // The right half starts 3 points past the middle and the left half ends 3 points
                // before it, each Width / 2 − 3 wide. A 538.6-point row gives 266.3 points per
                // box.
                AddTextBox(gfx, new XRect(layoutRectStepBoxes.X + layoutRectStepBoxes.Width / 2 + 3,
                                          layoutRectStepBoxes.Y,
                                          layoutRectStepBoxes.Width / 2 - 3,
                    layoutRectStepBoxes.Height),
                    Resources.NächsteSchritte, scene.Text,
                    colorScheme, isSmallLayout);
            }
            else if (pdfOptions.StepTextBoxes != PdfOptions.StepTextBoxOption.None)
            {
                // 1 Step Box below
                string text = pdfOptions.StepTextBoxes == PdfOptions.StepTextBoxOption.Before
                    ? (idx > 0 ? choreo.Scenes[idx - 1].Text : string.Empty)
                    : scene.Text;
                // One box over the full width. Before shows the preceding scene's text under the
                // previous-steps header; every other value that is not None shows this scene's own
                // text.
                AddTextBox(gfx, new XRect(layoutRectStepBoxes.X,
                                          layoutRectStepBoxes.Y,
                                          layoutRectStepBoxes.Width,
                                          layoutRectStepBoxes.Height),
                    pdfOptions.StepTextBoxes == PdfOptions.StepTextBoxOption.Before ? Resources.VorhergehendeSchritte : Resources.NächsteSchritte,
                    text,
                    colorScheme, isSmallLayout);
            }
        }

        /// <summary>
        /// Create the document with layout for one floor view on each page with step boxes on bottom.
        /// </summary>
        /// <param name="pdfOptions"></param>
        /// <param name="choreo"></param>
        /// <param name="document"></param>
        /// <param name="licenseText"></param>
        private static void CreateOneFloorDescriptionsBottomLayout(PdfOptions pdfOptions, Choreography choreo,
            PdfDocument document, string licenseText)
        {
            // get scenes to print
            IList<Scene> scenes = pdfOptions.PrintFixedScenesOnly ? choreo.Scenes.Where(s => s.FixedPositions).ToList() : choreo.Scenes;

            // create variable for layout calculation
            int iPages = scenes.Count;
            // Lays out one A4 portrait page per scene. The floor spans the full content width, and
            // a bottom row holds the step box and up to two position boxes side by side. As in the
            // right-column layout, page numbers count only the scene pages.
            int currentPage = 0;

            // page 0: front page
            PdfPage page = document.AddPage();
            AddFrontPage(XGraphics.FromPdfPage(page), pdfOptions, page, choreo);

            // get color scheme
            PdfOptions.ColorScheme colorScheme = pdfOptions.SelectedColorScheme;

            // add bookmark for choreo
            PdfOutline choreoBookmark = document.Outlines.Add(string.IsNullOrWhiteSpace(choreo.Name) ? Resources.Choreografie : choreo.Name, page, true, PdfOutlineStyle.Regular, XColors.Black);

            // page 1: dancer page
            page = document.AddPage();
            AddDancerTable(pdfOptions, page, choreo);

            // other pages
            foreach (Scene scene in scenes)
            {
                page = document.AddPage();
                currentPage++;

                // layout orientation
                page.Size = PdfSharp.PageSize.A4;
                page.Orientation = PdfSharp.PageOrientation.Portrait;
                XGraphics gfx = XGraphics.FromPdfPage(page);

                double rectPositionBoxLeft = (double)XUnit.FromMillimeter(10);
                double rectPositionBoxRight = (double)page.Width - (double)XUnit.FromMillimeter(10) - rectPositionBoxLeft;
                // layoutRowX tracks the left edge of the next box in the bottom row as the row
                // fills from left to right.
                double layoutRowX = rectPositionBoxLeft;
                double layoutY = 15;
                // Share of the content width reserved for position boxes: half when both boxes are
                // shown, a quarter for one, none otherwise. Each box comes out equally wide either
                // way. With 538.6 points, both boxes get 269.3 / 2 − 1.5 = 133.15, and a single
                // box gets 134.65 − 1.5 = 133.15.
                double positionBoxWidth = 0;
                switch (pdfOptions.ShowPositionBox)
                {
                    case PdfOptions.ShowPositionBoxes.Both: positionBoxWidth = rectPositionBoxRight / 2; break;
                    case PdfOptions.ShowPositionBoxes.Gentleman:
                    case PdfOptions.ShowPositionBoxes.Lady: positionBoxWidth = rectPositionBoxRight / 4; break;
                }
                // positionBoxSizeLayout is the height of the bottom row. layoutColWidth is the gap
                // between neighbouring boxes, split half to each side.
                double positionBoxSizeLayout = 215;
                double layoutColWidth = 3;
                double bottomBorderHeight = 15;

                // top line
                XRect rect = new XRect(0, 0, page.Width, 10);
                AddTopLine(rect, colorScheme, gfx);

                // create header and bookmark for scene
                AddSceneHeaderAndBookmark(rectPositionBoxLeft, layoutY, rectPositionBoxRight, false, scene, gfx, page, choreo, colorScheme, choreoBookmark, out XRect layout, out double captionTextHeight);
                // The caption spans the full content width. Its rectangle comes back in layout,
                // which the position boxes later overwrite.
                layoutY += captionTextHeight + 5;

                // floor matrix
                XRect layoutRectFloor = new XRect(rectPositionBoxLeft, layoutY, rectPositionBoxRight, 500);
                layoutY += 500;
                // The floor only grows into the bottom row when neither step boxes nor position
                // boxes would occupy it.
                if ((pdfOptions.StepTextBoxes == PdfOptions.StepTextBoxOption.None) &&
                        (pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.None))
                {
                    layoutRectFloor.Height += positionBoxSizeLayout;
                    layoutY += positionBoxSizeLayout;
                }
                DrawFloor(pdfOptions, gfx, layoutRectFloor, choreo.Floor, scene, scenes, choreo.Roles);
                layoutY += 15;

                // step boxes
                XRect layoutRectStepBoxes = new XRect(rectPositionBoxLeft, layoutY, rectPositionBoxRight - positionBoxWidth - layoutColWidth / 2, positionBoxSizeLayout);
                // The step box leaves room for positionBoxWidth plus half a gap. With
                // StepTextBoxes set to None, AddStepBoxes draws nothing and this part of the row
                // stays blank, while the position boxes still start after it.
                AddStepBoxes(pdfOptions, choreo, colorScheme, scene, gfx, layoutRectStepBoxes, false);

                // advance layout column
                layoutRowX = layoutRectStepBoxes.Right + layoutColWidth;

                // position boxes for gentleman and lady dancers
                if (pdfOptions.ShowPositionBox != PdfOptions.ShowPositionBoxes.None)
                {
                    // get sorted position list
                    IEnumerable<Position> positions = GetOrderedPositionList(pdfOptions, scene);

                    // add boxes
                    if (pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Both
                        || pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Gentleman)
                    {
                        string roleName = choreo.Roles.OrderByDescending(r => r.ZIndex).ToList()[0].Name;
                        // The gentleman box begins half a gap right of layoutRowX. Its width is
                        // positionBoxWidth, halved when both boxes share the space, minus half a
                        // gap.
                        layout = new XRect(layoutRowX + layoutColWidth / 2, layoutY,
                                           positionBoxWidth / (pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Both ? 2 : 1) - layoutColWidth / 2,
                                           positionBoxSizeLayout);
                        // The lady box starts from this box's right edge.
                        layoutRowX = layout.Right;
                        AddPositionsBox(gfx, layout, roleName, true,
                                        positions.Where(p => p.Dancer.Role.Name == roleName).ToList(), pdfOptions);
                    }
                    if (pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Both
                        || pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Lady)
                    {
                        string roleName = choreo.Roles.OrderByDescending(r => r.ZIndex).ToList()[1].Name;
                        // When only the lady box is shown, it takes the slot right after the step
                        // box, since no gentleman box has advanced layoutRowX.
                        layout = new XRect(layoutRowX + layoutColWidth / 2, layoutY,
                                           positionBoxWidth / (pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Both ? 2 : 1) - layoutColWidth / 2,
                                           positionBoxSizeLayout);
                        layoutRowX += positionBoxWidth;
                        AddPositionsBox(gfx, layout, roleName, false,
                                        positions.Where(p => p.Dancer.Role.Name == roleName).ToList(), pdfOptions);
                    }
                    layoutY += positionBoxSizeLayout;
                }

                // bottom lines
                rect = new XRect(0, page.Height - bottomBorderHeight, page.Width, bottomBorderHeight);
                AddBottomLine(rect, colorScheme, gfx);
                rect = new XRect(rectPositionBoxLeft, page.Height - bottomBorderHeight, rectPositionBoxRight, bottomBorderHeight);
                AddPageNumber(rect, choreo.Name, iPages, currentPage, colorScheme, gfx);
                rect = new XRect(rectPositionBoxLeft, page.Height - bottomBorderHeight, rectPositionBoxRight, bottomBorderHeight);
                AddLicense(rect, colorScheme, gfx, licenseText);
            }
        }

        /// <summary>
        /// Create the document with layout for nine floors per page.
        /// </summary>
        /// <param name="pdfOptions"></param>
        /// <param name="choreo"></param>
        /// <param name="document"></param>
        /// <param name="licenseText"></param>
        private static void CreateNineFloorsPerPageLayout(PdfOptions pdfOptions, Choreography choreo,
            PdfDocument document, string licenseText)
        {
            // get scenes to print
            IList<Scene> scenes = pdfOptions.PrintFixedScenesOnly ? choreo.Scenes.Where(s => s.FixedPositions).ToList() : choreo.Scenes;

            // create variable for layout calculation
            int iPages = (scenes.Count + 8) / 9;
            // Puts up to nine scenes on each A4 portrait page in a 3 × 3 grid. iPages is the
            // ceiling of scenes / 9: 10 scenes give (10 + 8) / 9 = 2 pages, 9 scenes give 1, and
            // no scenes give 0 with no grid page added.
            int currentPage = 0;

            // page 0: front page
            PdfPage page = document.AddPage();
            AddFrontPage(XGraphics.FromPdfPage(page), pdfOptions, page, choreo);

            // get color scheme
            PdfOptions.ColorScheme colorScheme = pdfOptions.SelectedColorScheme;

            // add bookmark for choreo
            PdfOutline choreoBookmark = document.Outlines.Add(string.IsNullOrWhiteSpace(choreo.Name) ? Resources.Choreografie : choreo.Name, page, true, PdfOutlineStyle.Regular, XColors.Black);

            // page 1: dancer page
            page = document.AddPage();
            AddDancerTable(pdfOptions, page, choreo);

            // other pages
            foreach (IEnumerable<Scene> tmpScenes in scenes.Batch(9))
            {
                page = document.AddPage();
                currentPage++;

                // layout orientation
                page.Size = PdfSharp.PageSize.A4;
                page.Orientation = PdfSharp.PageOrientation.Portrait;
                XGraphics gfx = XGraphics.FromPdfPage(page);

                // create layout variable
                double rectPositionBoxLeft = (double)XUnit.FromMillimeter(10);
                double rectPositionBoxRight = (double)page.Width - (double)XUnit.FromMillimeter(10) - rectPositionBoxLeft;
                double layoutRectCaptionY = 10;
                double layoutRectFloorMarginY = 25;
                double layoutRectFloorMarginX = 30;
                double layoutY = 15;
                double layoutBottomSpace = 25;
                // Cell width is the content width minus two 25-point column gaps, divided by
                // three. Despite their names, layoutRectFloorMarginY is the gap between columns
                // and layoutRectFloorMarginX the gap between rows.
                double layoutWidthContent = (rectPositionBoxRight - 2 * layoutRectFloorMarginY) / 3;
                // Cell height is the page height minus two 30-point row gaps, a further 30, the
                // 15-point top offset and 25 points of bottom space, divided by three. On A4
                // (841.9 points) that is (841.9 − 60 − 30 − 15 − 25) / 3 ≈ 237.3.
                double layoutHeightContent = ((double)page.Height - 2 * layoutRectFloorMarginX - 30 - layoutY - layoutBottomSpace) / 3;

                // top line
                XRect rect = new XRect(0, 0, page.Width, 10);
                AddTopLine(rect, colorScheme, gfx);
                // The caption of the first grid row starts at y 25, below the top strip.
                layoutRectCaptionY += layoutY;

                // print floor matrix for each scene
                foreach (var tmp in tmpScenes.Zip(Enumerable.Range(0, 9), (s, i) => new
                {
                    scene = s,
                    pageIndex = i
                }))
                {
                    // Zipping with 0 to 8 gives each scene in the batch its slot. Batch yields at
                    // most nine scenes, so the last page may hold fewer cells. Slot i goes to
                    // column i % 3 and row i / 3, so slot 4 is the centre cell and slot 7 the
                    // bottom middle.
                    Scene scene = tmp.scene;
                    int rectIndex = tmp.pageIndex;

                    // create header and bookmark for scene
                    AddSceneHeaderAndBookmark(rectPositionBoxLeft + rectIndex % 3 * (layoutWidthContent + layoutRectFloorMarginY),
                                              layoutRectCaptionY + rectIndex / 3 * (layoutHeightContent + layoutRectFloorMarginX),
                                              layoutWidthContent, true, scene, gfx, page, choreo, colorScheme, choreoBookmark,
                                              out XRect layout, out double captionTextHeight);

                    // floor matrix
                    XRect layoutRectFloor = new XRect(layout.X,
                                                      layout.Y + captionTextHeight + fontRegular.GetHeight(),
                                                      layout.Width,
                                                      layoutHeightContent - layout.Height);
                    // The floor rectangle starts one regular line height below the caption. Its
                    // height is the cell height minus the caption rectangle's height.
                    DrawFloor(pdfOptions, gfx, layoutRectFloor, choreo.Floor, scene, scenes, choreo.Roles);
                }

                // bottom lines
                rect = new XRect(0, page.Height - bottomLineHeight, page.Width, bottomLineHeight);
                AddBottomLine(rect, colorScheme, gfx);
                rect = new XRect(rectPositionBoxLeft, page.Height - bottomLineHeight, rectPositionBoxRight, bottomLineHeight);
                // Here the page number counts grid pages, from 1 to iPages.
                AddPageNumber(rect, choreo.Name, iPages, currentPage, colorScheme, gfx);
                rect = new XRect(rectPositionBoxLeft, page.Height - bottomLineHeight, rectPositionBoxRight, bottomLineHeight);
                AddLicense(rect, colorScheme, gfx, licenseText);
            }
        }

        /// <summary>
        /// Add header and bookmark for a given scene
        /// </summary>
        /// <param name="headerX"></param>
        /// <param name="headerY"></param>
        /// <param name="width"></param>
        /// <param name="smallFont"></param>
        /// <param name="scene"></param>
        /// <param name="gfx"></param>
        /// <param name="page"></param>
        /// <param name="choreo"></param>
        /// <param name="colorScheme"></param>
        /// <param name="outline"></param>
        /// <param name="tmpLayoutRect"></param> 
        /// <param name="captionHeight"></param>
        private static void AddSceneHeaderAndBookmark(double headerX, double headerY, double width, bool smallFont, Scene scene, XGraphics gfx, PdfPage page,
            Choreography choreo, PdfOptions.ColorScheme colorScheme, PdfOutline outline, out XRect tmpLayoutRect, out double captionHeight)
        {
            // Counter and total come from the full choreo.Scenes list, so a scene shows its place
            // in the whole choreography, for example 3/10, even when fewer scenes are printed.
            int idx = choreo.Scenes.IndexOf(scene) + 1;
            string sceneCounter = string.Format("{0}/{1}", idx, choreo.Scenes.Count);
            string sceneName = scene.Name;
            // The time is built from TimeSpan's Minutes and Seconds parts, with two-digit seconds:
            // 1 min 5 s reads " [1:05]". Without a timestamp the time text is empty and measures
            // zero wide, so the name slot reaches the right edge.
            string sceneTime = scene.Timestamp.HasValue ? string.Format(" [{0}:{1}]", scene.Timestamp.Value.Minutes, scene.Timestamp.Value.Seconds.ToString("00")) : string.Empty;
            XFont smallFontRegular = smallFont ? fontRegularSmall : fontRegular;
            XFont smallFontBold = smallFont ? fontBoldSmall : fontBold;

            // measure every single text
            XSize counterSize = gfx.MeasureString(sceneCounter, smallFontRegular);
            XSize nameSize = gfx.MeasureString(sceneName, smallFontBold);
            XSize timeSize = gfx.MeasureString(sceneTime, smallFontRegular);
            // The caption height is the tallest of the three measured texts and is returned to the
            // caller, which places the floor below it.
            captionHeight = Math.Max(Math.Max(counterSize.Height, nameSize.Height), timeSize.Height);

            // create variable for print scene rectangles
            tmpLayoutRect = new XRect(headerX, headerY, width, captionHeight);
            // The counter sits at the left edge and the time at the right edge, each at its
            // measured width; the name gets the space between them.
            XRect counterRect = new XRect(tmpLayoutRect.X, tmpLayoutRect.Y, counterSize.Width, captionHeight);
            XRect timeRect = new XRect(tmpLayoutRect.Right - timeSize.Width, tmpLayoutRect.Y, timeSize.Width, captionHeight);
            // If the name is wider than its slot, a font scaled by slot width / name width
            // replaces the bold font. A 200-point name in a 150-point slot at 11 pt drops to 11 ×
            // 150 / 200 = 8.25 pt, and because text width scales linearly with size it then fits.
            XRect nameRect = new XRect(counterRect.Right, tmpLayoutRect.Y, timeRect.Left - counterRect.Right, captionHeight);

            // shrink font of scene name to fit between counter and time
            smallFontBold = new XFont(smallFontBold.FontFamily.Name,
                nameSize.Width <= nameRect.Width ? smallFontBold.Size : smallFontBold.Size * nameRect.Width / nameSize.Width, smallFontBold.Style, smallFontBold.PdfOptions);

            // print header texts
            gfx.DrawString(sceneCounter, smallFontRegular, new XSolidBrush(colorScheme.ColorImageHeadline),
                counterRect,
                new XStringFormat() { Alignment = XStringAlignment.Near, LineAlignment = XLineAlignment.Center });
            // The name is centred between counter and time. All three texts share the headline
            // colour and are centred vertically in the caption row.
            gfx.DrawString(sceneName, smallFontBold, new XSolidBrush(colorScheme.ColorImageHeadline),
                nameRect,
                new XStringFormat() { Alignment = XStringAlignment.Center, LineAlignment = XLineAlignment.Center });
            // After the texts, a bookmark titled with counter, time and name is nested under
            // outline and points at page. In the grid layouts, several scene bookmarks point at
            // the same page.
            gfx.DrawString(sceneTime, smallFontRegular, new XSolidBrush(colorScheme.ColorImageHeadline),
                timeRect,
                new XStringFormat() { Alignment = XStringAlignment.Far, LineAlignment = XLineAlignment.Center });

            //create bookmark
            outline.Outlines.Add(string.Format("{0} {1} {2}", sceneCounter, sceneTime, sceneName), page, true);
        }

        /// <summary>
        /// Create the document with layout for four floors per landscape page.
        /// </summary>
        /// <param name="pdfOptions"></param>
        /// <param name="choreo"></param>
        /// <param name="document"></param>
        /// <param name="licenseText"></param>
        private static void CreateFourFloorsPerPageLayout(PdfOptions pdfOptions, Choreography choreo,
            PdfDocument document, string licenseText)
        {
            // get scenes
            IList<Scene> scenes = pdfOptions.PrintFixedScenesOnly ? choreo.Scenes.Where(s => s.FixedPositions).ToList() : choreo.Scenes;

            // create variable for layout calculation
            int counter = 0;

            // page 0: front page
            PdfPage page = document.AddPage();
            // Puts up to four scenes on each A4 landscape page, one per quarter. Each quarter has
            // the floor on its left half and a combined position list plus step boxes on its right
            // half. counter numbers these pages from 1.
            AddFrontPage(XGraphics.FromPdfPage(page), pdfOptions, page, choreo);

            // get color scheme
            PdfOptions.ColorScheme colorScheme = pdfOptions.SelectedColorScheme;

            // add bookmark for choreo
            PdfOutline choreoBookmark = document.Outlines.Add(string.IsNullOrWhiteSpace(choreo.Name) ? Resources.Choreografie : choreo.Name, page, true, PdfOutlineStyle.Regular, XColors.Black);

            // page 1: dancer page
            page = document.AddPage();
            AddDancerTable(pdfOptions, page, choreo);

            // print one scene in a quarter of the page
            Action<XRect, Scene, XGraphics> printScene = (rect, scene, graphics) =>
            {
                // print header and bookmark for scene
                AddSceneHeaderAndBookmark(rect.X, rect.Y, rect.Width, true, scene, graphics, page, choreo, colorScheme, choreoBookmark,
                    out XRect layout, out double captionTextHeight);

                // print floor matrix
                DrawFloor(pdfOptions, graphics, new XRect(rect.X, rect.Y + captionTextHeight, rect.Width / 2, rect.Height - captionTextHeight), choreo.Floor, scene, scenes, choreo.Roles);

                // add box for position of both dancers
                XRect rectPositionSoloLayout3 = new XRect(rect.X + rect.Width / 2, rect.Y + captionTextHeight + 15, rect.Width / 2, (rect.Height - captionTextHeight - 15) / 2);
                // print extra position box
                if (pdfOptions.ShowPositionBox != PdfOptions.ShowPositionBoxes.None)
                {
                    // get sorted position list
                    IEnumerable<Position> positions = GetOrderedPositionList(pdfOptions, scene);
                    // Here the roles are picked as the highest and lowest ZIndex with MoreLinq's
                    // MaxBy and MinBy, which yield every extreme element, hence First. Positions
                    // are matched by role reference rather than by role name as in the portrait
                    // layouts.
                    Role gentlemenRole = choreo.Roles.MaxBy(r => r.ZIndex).First();
                    Role ladiesRole = choreo.Roles.MinBy(r => r.ZIndex).First();
                    IList<Position> gentlemen = positions.Where(p => p.Dancer.Role == gentlemenRole).ToList();
                    IList<Position> ladies = positions.Where(p => p.Dancer.Role == ladiesRole).ToList();

                    // The combined list takes the upper half of the quarter's right column, 15
                    // points below the caption. The step boxes take the lower half with 5 points
                    // off its top and 5 off its bottom, whether or not the list was drawn.
                    AddSpecialPositionsBox(graphics, rectPositionSoloLayout3, gentlemen, ladies, pdfOptions);
                }

                // add steps boxes, shown with or without the position box
                AddStepBoxes(pdfOptions, choreo, colorScheme, scene, graphics, new XRect(rectPositionSoloLayout3.X, rectPositionSoloLayout3.Bottom + 5, rectPositionSoloLayout3.Width, rectPositionSoloLayout3.Height - 10), true);
            };

            // print four scenes on a page
            foreach (List<Scene> tmpScenes in scenes.Batch(4).Select(e => e.ToList()))
            {
                // page is reassigned before printScene runs. The lambda captures the variable
                // itself, so the bookmarks it adds point at this new page and not at the dancer
                // page it saw when created.
                page = document.AddPage();
                counter++;

                // layout orientation
                page.Size = PdfSharp.PageSize.A4;
                // Landscape A4 is 841.9 × 595.3 points, and the quarters below are computed from
                // these swapped dimensions.
                page.Orientation = PdfSharp.PageOrientation.Landscape;
                XGraphics gfx = XGraphics.FromPdfPage(page);

                // top line
                XRect rect = new XRect(0, 0, page.Width, 10);
                AddTopLine(rect, colorScheme, gfx);

                // print small separators
                XPen pen = new XPen(XColors.Gray, 1);
                // Grey lines through the page centre divide it into four quarters; they are drawn
                // over the top strip.
                gfx.DrawLine(pen, 0, (double)page.Height / 2, (double)page.Width, (double)page.Height / 2);
                gfx.DrawLine(pen, (double)page.Width / 2, 0, (double)page.Width / 2, (double)page.Height);

                // calculate layout sizes and positions
                int spaceBorder = 15;
                // Each quarter keeps a 15-point border on every side. On landscape A4 that leaves
                // 420.9 − 30 = 390.9 by 297.6 − 30 = 267.6 points.
                double badgeWidth = (double)page.Width / 2 - 2 * spaceBorder;
                double badgeHeight = (double)page.Height / 2 - 2 * spaceBorder;
                XRect layout1 = new XRect(spaceBorder, spaceBorder, badgeWidth, badgeHeight);
                XRect layout2 = new XRect((double)page.Width / 2 + spaceBorder, spaceBorder, badgeWidth, badgeHeight);
                XRect layout3 = new XRect(spaceBorder, (double)page.Height / 2 + spaceBorder, badgeWidth, badgeHeight);
                XRect layout4 = new XRect((double)page.Width / 2 + spaceBorder, (double)page.Height / 2 + spaceBorder, badgeWidth, badgeHeight);

                // Batch(4) may leave fewer than four scenes for the last page, and the unused
                // quarters stay empty apart from the separators.
                if (tmpScenes.Count > 0) { printScene(layout1, tmpScenes[0], gfx); }
                if (tmpScenes.Count > 1) { printScene(layout2, tmpScenes[1], gfx); }
                if (tmpScenes.Count > 2) { printScene(layout3, tmpScenes[2], gfx); }
                if (tmpScenes.Count > 3) { printScene(layout4, tmpScenes[3], gfx); }

                // bottom lines
                rect = new XRect(0, page.Height - 10, page.Width, 10);
                AddBottomLine(rect, colorScheme, gfx);
                double layoutWidth = (double)page.Width - (double)XUnit.FromMillimeter(20);
                rect = new XRect((double)XUnit.FromMillimeter(10), page.Height - 10, layoutWidth, 10);
                // The total page count is the ceiling of scenes / 4: 5 scenes give (5 + 3) / 4 =
                // 2.
                AddPageNumber(rect, choreo.Name, (scenes.Count + 3) / 4, counter, colorScheme, gfx);
                // License and page number share one rectangle, the number aligned left and the
                // license aligned right.
                AddLicense(rect, colorScheme, gfx, licenseText);
            }
        }

        /// <summary>
        /// Create the document with layout for a mini page (a6).
        /// </summary>
        /// <param name="pdfOptions"></param>
        /// <param name="choreo"></param>
        /// <param name="document"></param>
        /// <param name="licenseText"></param>
        private static void CreateMiniA6Layout(PdfOptions pdfOptions, Choreography choreo,
            PdfDocument document, string licenseText)
        {
            // get scenes
            IList<Scene> scenes = pdfOptions.PrintFixedScenesOnly ? choreo.Scenes.Where(s => s.FixedPositions).ToList() : choreo.Scenes;

            // initialize variables for layout calculation
            int counter = 0;

            // page 0: front page
            PdfPage page = document.AddPage();
            // Builds one 148 × 105 mm page per scene, with the floor on the left and an optional
            // combined position list on the right. Only the choreography bookmark is added; scenes
            // get neither a header nor a bookmark of their own.
            AddFrontPage(XGraphics.FromPdfPage(page), pdfOptions, page, choreo);

            // get color scheme
            PdfOptions.ColorScheme colorScheme = pdfOptions.SelectedColorScheme;

            // add bookmark for choreo
            document.Outlines.Add(string.IsNullOrWhiteSpace(choreo.Name) ? Resources.Choreografie : choreo.Name, page, true, PdfOutlineStyle.Regular, XColors.Black);

            // page 1: dancer page
            page = document.AddPage();
            AddDancerTable(pdfOptions, page, choreo);

            // other pages
            foreach (int index in Enumerable.Range(0, scenes.Count))
            {
                Scene scene = scenes[index];

                page = document.AddPage();
                counter++;

                // graphics and layout orientation for scene on page
                page.Width = new XUnit() { Millimeter = 148 };
                // 148 × 105 mm is about 419.5 × 297.6 points, set directly instead of through a
                // PageSize value.
                page.Height = new XUnit() { Millimeter = 105 };
                XGraphics gfx = XGraphics.FromPdfPage(page);

                // top line
                XRect rect = new XRect(0, 0, page.Width, 10);
                AddTopLine(rect, colorScheme, gfx);

                // draw floor matrix
                XRect layoutFloor = new XRect(10, 15, page.Width / 2, page.Height - 25);
                // The floor box starts 10 points from the left, just under the top strip. It is
                // half the page wide and ends 10 points above the bottom edge.
                DrawFloor(pdfOptions, gfx, layoutFloor, choreo.Floor, scene, scenes, choreo.Roles);

                // print extra position box
                if (pdfOptions.ShowPositionBox != PdfOptions.ShowPositionBoxes.None)
                {
                    // get sorted position list
                    IEnumerable<Position> positions = GetOrderedPositionList(pdfOptions, scene);

                    // get names of roles
                    string gentlemenName = choreo.Roles.OrderByDescending(r => r.ZIndex).ToList()[0].Name;
                    // As in the portrait layouts, the first and second roles by descending ZIndex
                    // feed the left and right sides of the list.
                    string ladiesName = choreo.Roles.OrderByDescending(r => r.ZIndex).ToList()[1].Name;
                    IList<Position> gentlemen = positions.Where(p => p.Dancer.Role.Name == gentlemenName).ToList();
                    // The list rectangle below is fixed in points: x 219 to 419 and y 10 to 288,
                    // the right part of this 419.5 × 297.6-point page.
                    IList<Position> ladies = positions.Where(p => p.Dancer.Role.Name == ladiesName).ToList();

                    // add position box
                    AddSpecialPositionsBox(gfx, new XRect(219, 10, 200, 278), gentlemen, ladies, pdfOptions);
                }

                // bottom line
                const double bottomBorderHeight = 10;
                rect = new XRect(0, page.Height - bottomBorderHeight, page.Width, bottomBorderHeight);
                AddBottomLine(rect, colorScheme, gfx);
                double layoutWidth = (double)page.Width - (double)XUnit.FromMillimeter(20);
                rect = new XRect((double)XUnit.FromMillimeter(10), page.Height - bottomBorderHeight, layoutWidth, bottomBorderHeight);
                // Page numbers run over the scene pages only, from 1 to scenes.Count.
                AddPageNumber(rect, choreo.Name, scenes.Count, counter, colorScheme, gfx);
                AddLicense(rect, colorScheme, gfx, licenseText);
            }
        }

        /// <summary>
        /// Create the document with cheat sheet layout for every single dancer.
        /// </summary>
        /// <param name="pdfOptions"></param>
        /// <param name="choreo"></param>
        /// <param name="document"></param>
        /// <param name="licenseText"></param>
        /// <param name="pageSize">pageSize</param>
        private static void CreateCheatSheetLayout(PdfOptions pdfOptions, Choreography choreo,
            PdfDocument document, string licenseText, PageSizeEx pageSize)
        {
            // Builds pages per dancer. Each printed scene appears as a small iconic floor focused
            // on that dancer, with its number, its name and optionally the dancer's coordinates. A
            // page holds two columns of positionsOnPage scenes each. Each dancer's pages start on
            // a fresh page and carry their own page count.
            XFont fontDancer = new XFont("Verdana", 11, XFontStyle.Regular, options);
            // get scenes
            IList<Scene> scenes = pdfOptions.PrintFixedScenesOnly ? choreo.Scenes.Where(s => s.FixedPositions).ToList() : choreo.Scenes;

            // front pages
            PdfPage page = document.AddPage();
            AddFrontPage(XGraphics.FromPdfPage(page), pdfOptions, page, choreo);

            // get color scheme
            PdfOptions.ColorScheme colorScheme = pdfOptions.SelectedColorScheme;

            // add bookmark for choreo
            document.Outlines.Add(string.IsNullOrWhiteSpace(choreo.Name) ? Resources.Choreografie : choreo.Name, page, true, PdfOutlineStyle.Regular, XColors.Black);

            // create variables
            XUnit smallPageWidth = (XUnit)0;
            XUnit smallPageHeight = (XUnit)0;
            // Slots per column: 17 on A4, 12 on A5 and 5 on the A6 sheet. The initial 5 would
            // apply only to a pageSize without a case.
            int positionsOnPage = 5;

            // initialize page by page size
            PdfPage pageSmall = new PdfPage();
            // pageSmall only serves to read the width and height PdfSharp assigns to A4 or A5; it
            // is not added to the document.
            switch (pageSize)
            {
                case PageSizeEx.A4:
                    pageSmall.Size = PdfSharp.PageSize.A4;
                    smallPageWidth = pageSmall.Width;
                    smallPageHeight = pageSmall.Height;
                    positionsOnPage = 17;
                    break;
                case PageSizeEx.A5:
                    pageSmall.Size = PdfSharp.PageSize.A5;
                    smallPageWidth = pageSmall.Width;
                    smallPageHeight = pageSmall.Height;
                    positionsOnPage = 12;
                    break;
                case PageSizeEx.A6:
                    smallPageWidth = new XUnit() { Millimeter = 148 };
                    smallPageHeight = new XUnit() { Millimeter = 105 };
                    positionsOnPage = 5;
                    break;
            }

            // other pages
            foreach (Dancer dancer in choreo.Dancers)
            {
                // create variable for layout for current dancer
                int currentPage = 0;
                // gfxSmall and page are replaced whenever a new page starts and keep pointing at
                // that page for the following scenes.
                XGraphics gfxSmall = null;
                double captionRectsHeight = 0;

                // print page for each scene
                XRect rectScene = default;
                // rectScene is the current floor slot. rectText is the caption label rectangle,
                // whose bottom anchors the rows of slots.
                XRect rectText = default;
                foreach (int index in Enumerable.Range(0, scenes.Count))
                {
                    Scene scene = scenes[index];
                    // currentScene is the row within a column. A new page starts when index is a
                    // multiple of 2 × positionsOnPage, and a new column when it is only a multiple
                    // of positionsOnPage. With A5 (12), index 0 opens page 1 in the left column,
                    // 12 moves to the right column and 24 opens page 2.
                    int currentScene = index % positionsOnPage;

                    // new page with or without caption for dancer
                    if (index % (2 * positionsOnPage) == 0)
                    {
                        // create new page and graphics
                        page = document.AddPage();
                        currentPage++;

                        // create current graphics object with size of current page
                        page.Width = smallPageWidth;
                        page.Height = smallPageHeight;
                        gfxSmall = XGraphics.FromPdfPage(page);

                        // calculate caption size
                        captionRectsHeight = fontDancer.GetHeight() + 6;

                        // draw line on top of page with font colors
                        XRect rect = new XRect(0, 0, page.Width, 10);
                        AddTopLine(rect, colorScheme, gfxSmall);

                        // draw bottom line on page
                        rect = new XRect(0, page.Height - 10, page.Width, 10);
                        AddBottomLine(rect, colorScheme, gfxSmall);
                        double layoutWidth = (double)page.Width - (double)XUnit.FromMillimeter(20);
                        rect = new XRect((double)XUnit.FromMillimeter(10), page.Height - 10, layoutWidth, 10);
                        // The total page count per dancer is the ceiling of scenes / (2 ×
                        // positionsOnPage): 30 scenes on A5 give (30 + 23) / 24 = 2.
                        AddPageNumber(rect, choreo.Name, (scenes.Count + 2 * positionsOnPage - 1) / (2 * positionsOnPage), currentPage, colorScheme, gfxSmall);
                        AddLicense(rect, colorScheme, gfxSmall, licenseText);

                        // draw dancer caption page
                        rectText = new XRect(10, 15, captionRectsHeight, captionRectsHeight);
                        // rectText starts as a square icon slot as tall as the caption. The band
                        // behind it is filled from y 13 and is 2 points taller than the caption.
                        gfxSmall.DrawRectangle(new XSolidBrush(colorScheme.ColorPositionsBoxHeaderBackground),
                            new XRect(0, 13, page.Width, captionRectsHeight + 2));

                        // dancer icon
                        if (!string.IsNullOrWhiteSpace(dancer.Icon))
                        {
                            // load icon for dancer
                            XImage image = XImage.FromStream(ResourceHelper.LoadStreamFromResource(dancer.Icon));
                            // The icon is scaled to fit the square: height decides when the slot
                            // is relatively wider than the image, otherwise width. A 40 × 20 image
                            // in a 20 × 20 slot gives factor 20 / 40 = 0.5, so it is drawn 20 × 10
                            // and centred 5 points down.
                            double factor = rectText.Width / rectText.Height > image.PointWidth / image.PointHeight
                                ? rectText.Height / image.PointHeight : rectText.Width / image.PointWidth;
                            // The text label then moves right to x = 30 + caption height, starting
                            // at y 18 and 3 points shorter. Its bottom stays at 15 + caption
                            // height as without an icon, so the rows of slots start at the same
                            // height either way.
                            gfxSmall.DrawImage(image, rectText.X + (rectText.Width - image.PointWidth * factor) / 2, rectText.Y + (rectText.Height - image.PointHeight * factor) / 2, image.PointWidth * factor, image.PointHeight * factor);

                            // change layout for text label
                            rectText = new XRect(30 + captionRectsHeight,
                                18, page.Width - captionRectsHeight - 20, captionRectsHeight - 3);
                        }

                        // dancer name
                        gfxSmall.DrawString((string.IsNullOrWhiteSpace(dancer.Shortcut) ? string.Empty : dancer.Shortcut
                            + "  -  ") + dancer.Name, fontDancer, new XSolidBrush(colorScheme.ColorPositionsBoxHeaderText),
                            rectText, XStringFormats.TopLeft);

                        // create new
                        rectScene = new XRect(10, 18 + captionRectsHeight, 2 * captionRectsHeight, 2 * captionRectsHeight);
                    }
                    else if (currentScene == 0)
                    {
                        // First scene of the right column: the slot moves to 10 points past the
                        // page middle, and the right half below the caption is painted white
                        // before that column fills.
                        rectScene.X = page.Width / 2 + 10;

                        // clear the right half of the page below the caption
                        gfxSmall.DrawRectangle(new XSolidBrush(XColor.FromKnownColor(XKnownColor.White)),
                            new XRect(page.Width / 2, rectText.Bottom + 15, page.Width, page.Height - rectText.Bottom - 25));
                    }
                    // Each slot is a square twice the caption height, stacked with 5-point gaps.
                    // With a 20-point caption, row 3 starts at rectText.Bottom + 15 + 15 + 120.
                    rectScene.Y = rectText.Bottom + 15 + currentScene * 5 + currentScene * 2 * captionRectsHeight;

                    // print floor matrix
                    DrawFloor(pdfOptions, gfxSmall, rectScene, choreo.Floor, scene, scenes, choreo.Roles, iconicMode: true, focusedDancer: dancer);

                    // print single steps only for this dancer
                    string headerText = string.Format("[{0}]", index + 1);
                    // The scene number counts from 1 within the printed list, while the scene
                    // header counter of the other layouts counts within the full choreography.
                    XSize headerTextSize = gfxSmall.MeasureString(headerText, fontDancer);
                    XRect rectHeaderText = new XRect(rectScene.Right + 3, rectScene.Top + 3,
                        (double)page.Width / 2 - rectScene.Width - 15, headerTextSize.Height);
                    gfxSmall.DrawString(headerText, fontDancer, new XSolidBrush(colorScheme.ColorFloorFrame),
                        rectHeaderText, new XStringFormat() { Alignment = XStringAlignment.Near, LineAlignment = XLineAlignment.Center });

                    // The name follows the number with a 3-point gap. If the name does not fit,
                    // its font shrinks by slot width / name width, as in the scene header.
                    rectHeaderText = new XRect(rectHeaderText.X + headerTextSize.Width + 3, rectHeaderText.Y,
                        rectHeaderText.Width - headerTextSize.Width - 15, rectHeaderText.Height);
                    XSize nameSize = gfxSmall.MeasureString(scene.Name, fontDancer);
                    XFont smallFontRegular = new XFont(fontDancer.FontFamily.Name,
                        nameSize.Width <= rectHeaderText.Width ? fontDancer.Size : fontDancer.Size * rectHeaderText.Width / nameSize.Width, fontDancer.Style, fontDancer.PdfOptions);

                    gfxSmall.DrawString(scene.Name, smallFontRegular, new XSolidBrush(colorScheme.ColorFloorFrame),
                        rectHeaderText, new XStringFormat() { Alignment = XStringAlignment.Near, LineAlignment = XLineAlignment.Center });

                    // print single steps
                    if ((pdfOptions.ShowPositionBox != PdfOptions.ShowPositionBoxes.None) &&
                        (dancer.Role.ZIndex == 1 && pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Gentleman ||
                         dancer.Role.ZIndex == 0 && pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Lady ||
                         pdfOptions.ShowPositionBox == PdfOptions.ShowPositionBoxes.Both))
                    {
                        // The coordinate line appears one caption height below the name only when
                        // the position box option covers this dancer's role: ZIndex 1 with
                        // Gentleman, ZIndex 0 with Lady, or any role with Both.
                        rectHeaderText.Y += captionRectsHeight;
                        // First requires the dancer to have a position in this scene. Values are
                        // rounded to two decimals and formatted with the strings ToDescription
                        // returns for the horizontal and vertical format options. A scene without
                        // fixed positions gets the UndefinierteMarke resource appended.
                        var position = scene.Positions.Where(p => p.Dancer == dancer).First();
                        gfxSmall.DrawString(string.Format("{0} | {1}",
                            Math.Round(position.X, 2).ToString(pdfOptions.PositionFormatStringHorizontal.ToDescription()),
                            Math.Round(position.Y, 2).ToString(pdfOptions.PositionFormatStringVertical.ToDescription()) +
                            (scene.FixedPositions ? string.Empty : Resources.UndefinierteMarke)),
                            fontDancer, new XSolidBrush(colorScheme.ColorFloorFrame),
                            rectHeaderText, XStringFormats.TopLeft);
                    }
                }
            }
        }

        /// <summary>
        /// Add front page with choreo name, subtitle, creation date, description etc.
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="pdfOptions"></param>
        /// <param name="page"></param>
        /// <param name="choreo"></param>
        private static void AddFrontPage(XGraphics gfx, PdfOptions pdfOptions, PdfPage page, Choreography choreo)
        {
            // Stacks name, subtitle and the author, date, variation and description blocks down a
            // centred column, each placed a fixed gap below the previous bottom. For an empty
            // value both label and value are drawn as empty strings, but their space is still
            // taken, so later blocks keep fixed positions. The local options and bottomLineHeight
            // shadow the class fields of the same names.
            XPdfFontOptions options = new XPdfFontOptions(PdfFontEncoding.Unicode);
            XFont fontChoreoName = new XFont("Verdana", 24, XFontStyle.Bold, options);
            XFont fontSubtitle = new XFont("Verdana", 18, XFontStyle.Bold, options);
            XFont fontLabel = new XFont("Verdana", 14, XFontStyle.BoldItalic, options);
            XFont fontValue = new XFont("Verdana", 14, XFontStyle.Regular, options);
            XFont fontBottomStatusLine = new XFont("Verdana", 10, XFontStyle.Regular, options);
            XFont fontDescription = new XFont("Verdana", 12, XFontStyle.Regular, options);

            // constants for this page
            double topBorderHeight = 10;
            double bottomLineHeight = 15;
            double layoutMargin = (double)XUnit.FromCentimeter(1);
            double layoutWidth = (double)page.Width - 2 * layoutMargin;
            double contentY = topBorderHeight;
            double layoutHeight;
            XRect layout;

            // get color scheme
            PdfOptions.ColorScheme colorScheme = pdfOptions.SelectedColorScheme;

            // create colored bars
            PdfCreator.AddTopLine(new XRect(0, 0, page.Width, 10), colorScheme, gfx);

            // show choreo name
            layoutHeight = fontChoreoName.GetHeight();
            // The name starts 3 cm from the top of the page, independent of contentY.
            layout = new XRect(layoutMargin, XUnit.FromCentimeter(3), layoutWidth, layoutHeight);
            gfx.DrawString(choreo.Name, fontChoreoName, new XSolidBrush(colorScheme.ColorImageHeadline),
                layout, XStringFormats.Center);
            // contentY follows the bottom of each block, and every next block is placed a fixed
            // distance below it.
            contentY = layout.Bottom;

            // show subtitle
            layoutHeight = fontSubtitle.GetHeight();
            layout = new XRect(layoutMargin, contentY + XUnit.FromMillimeter(10), layoutWidth, layoutHeight);
            // A null subtitle is drawn as an empty string.
            gfx.DrawString(choreo.Subtitle ?? string.Empty, fontSubtitle, new XSolidBrush(colorScheme.ColorImageHeadline),
                layout, XStringFormats.Center);
            contentY = layout.Bottom;

            // show author label
            layoutHeight = fontLabel.GetHeight();
            // The author block sits 35 mm below the subtitle. Later label blocks use 20 mm, and
            // each value sits 3 mm below its label.
            layout = new XRect(layoutMargin, contentY + XUnit.FromMillimeter(35), layoutWidth, layoutHeight);
            gfx.DrawString(string.IsNullOrWhiteSpace(choreo.Author) ? string.Empty : Resources.Choreograf, fontLabel, new XSolidBrush(colorScheme.ColorImageHeadline),
                layout, XStringFormats.Center);
            contentY = layout.Bottom;

            // show author value
            layoutHeight = fontValue.GetHeight();
            layout = new XRect(layoutMargin, contentY + XUnit.FromMillimeter(3), layoutWidth, layoutHeight);
            gfx.DrawString(string.IsNullOrWhiteSpace(choreo.Author) ? string.Empty : choreo.Author, fontValue, new XSolidBrush(colorScheme.ColorImageHeadline),
                layout, XStringFormats.Center);
            contentY = layout.Bottom;

            // show creation date label
            layoutHeight = fontLabel.GetHeight();
            layout = new XRect(layoutMargin, contentY + XUnit.FromMillimeter(20), layoutWidth, layoutHeight);
            gfx.DrawString(string.IsNullOrWhiteSpace(choreo.Date) ? string.Empty : Resources.Erstellt, fontLabel, new XSolidBrush(colorScheme.ColorImageHeadline),
                layout, XStringFormats.Center);
            contentY = layout.Bottom;

            // show creation date value
            layoutHeight = fontValue.GetHeight();
            layout = new XRect(layoutMargin, contentY + XUnit.FromMillimeter(3), layoutWidth, layoutHeight);
            gfx.DrawString(string.IsNullOrWhiteSpace(choreo.Date) ? string.Empty : choreo.Date, fontValue, new XSolidBrush(colorScheme.ColorImageHeadline),
                layout, XStringFormats.Center);
            contentY = layout.Bottom;

            // show variation label
            layoutHeight = fontLabel.GetHeight();
            layout = new XRect(layoutMargin, contentY + XUnit.FromMillimeter(20), layoutWidth, layoutHeight);
            gfx.DrawString(string.IsNullOrWhiteSpace(choreo.Variation) ? string.Empty : Resources.VarianteDerChoreo, fontLabel, new XSolidBrush(colorScheme.ColorImageHeadline),
                layout, XStringFormats.Center);
            contentY = layout.Bottom;

            // show variation value
            layoutHeight = fontValue.GetHeight();
            layout = new XRect(layoutMargin, contentY + XUnit.FromMillimeter(3), layoutWidth, layoutHeight);
            gfx.DrawString(string.IsNullOrWhiteSpace(choreo.Variation) ? string.Empty : choreo.Variation, fontValue, new XSolidBrush(colorScheme.ColorImageHeadline),
                layout, XStringFormats.Center);
            contentY = layout.Bottom;

            // show description label
            layoutHeight = fontLabel.GetHeight();
            layout = new XRect(layoutMargin, contentY + XUnit.FromMillimeter(20), layoutWidth, layoutHeight);
            gfx.DrawString(string.IsNullOrWhiteSpace(choreo.Description) ? string.Empty : Resources.Beschreibung + ":", fontLabel, new XSolidBrush(colorScheme.ColorImageHeadline),
                layout, XStringFormats.Center);
            contentY = layout.Bottom;

            // show description value
            layoutHeight = (double)XUnit.FromMillimeter(50);
            // The description gets a fixed box 50 mm high. XTextFormatter wraps the text within
            // its width and accepts only XStringFormats.TopLeft, so the centring is set through
            // the formatter's Alignment property instead.
            layout = new XRect(layoutMargin, contentY + XUnit.FromMillimeter(3), layoutWidth, layoutHeight);
            if (!string.IsNullOrWhiteSpace(choreo.Description))
            {
                // use special text formatter to support multi-line text
                XTextFormatter tf = new XTextFormatter(gfx)
                {
                    Alignment = XParagraphAlignment.Center
                };
                tf.DrawString(choreo.Description, fontDescription, new XSolidBrush(colorScheme.ColorImageHeadline),
                    layout, XStringFormats.TopLeft);
            }

            // last save date at the bottom of the page
            layout = new XRect(0, page.Height - bottomLineHeight, page.Width, bottomLineHeight);
            AddBottomLine(layout, colorScheme, gfx);
            layout = new XRect(layoutMargin, page.Height - bottomLineHeight, layoutWidth, bottomLineHeight);
            // The last save date is formatted with the pattern dd.MM.yyyy and inserted into the
            // resource's format string.
            gfx.DrawString(string.Format(Resources.ChoreoZuletztGeändertAm0, choreo.LastSaveDate.ToString("dd.MM.yyyy")),
                fontBottomStatusLine, new XSolidBrush(colorScheme.ColorBottomlineLicenseText), layout, XStringFormats.Center);
        }

        /// <summary>
        /// Add dancers table on separate page with detailed informations for each role.
        /// </summary>
        /// <param name="pdfOptions"></param>
        /// <param name="page"></param>
        /// <param name="choreo"></param>
        private static void AddDancerTable(PdfOptions pdfOptions, PdfPage page, Choreography choreo)
        {
            // Draws a four-column table of all dancers (role, shortcut badge, icon, name), centred
            // horizontally and grouped by role with 1 cm between groups. Each column width comes
            // from the widest entry measured in that column.
            XGraphics gfx = XGraphics.FromPdfPage(page);
            XFont fontHeadline = new XFont("Verdana", 20, XFontStyle.Bold, options);
            XFont fontDancer = new XFont("Verdana", 14, XFontStyle.Regular, options);

            // constants for this page
            double topBorderHeight = 10;
            double bottomLineHeight = 15;
            double layoutMargin = (double)XUnit.FromCentimeter(1);
            double layoutWidth = (double)page.Width - 2 * layoutMargin;
            double contentY = topBorderHeight;
            XRect layout;

            // get color scheme
            PdfOptions.ColorScheme colorScheme = pdfOptions.SelectedColorScheme;

            // create colored bars
            PdfCreator.AddTopLine(new XRect(0, 0, page.Width, 10), colorScheme, gfx);

            // show headline
            layout = new XRect(layoutMargin, contentY + XUnit.FromCentimeter(2), layoutWidth, fontHeadline.GetHeight());
            gfx.DrawString(Resources.TänzerinnenUndTänzer, fontHeadline, new XSolidBrush(colorScheme.ColorImageHeadline),
                layout, XStringFormats.Center);
            contentY = layout.Bottom;

            // table to show role text, shortcut in a colored shape, icon and then name
            double tableCellborder = 10;
            double tableCellPadding = 5;
            // Row height is one text line plus 5 points of padding above and below.
            // tableCellborder is the horizontal padding added on both sides of each measured
            // column width.
            double heightRow = fontDancer.GetHeight() + 2 * tableCellPadding;

            // minimum width for role
            double widthRole = choreo.Dancers.Select(d => gfx.MeasureString(d.Role.Name, fontDancer).Width).Max() + 2 * tableCellborder;

            // minimum width for shortcut
            double widthShortcut = choreo.Dancers.Select(d => gfx.MeasureString(d.Shortcut, fontDancer).Width)
                .Max() + 2 * tableCellborder;

            // minimum width for icon
            double widthIcon = choreo.Dancers.Select(d =>
            {
                if (string.IsNullOrWhiteSpace(d.Icon))
                {
                    return 0;
                }
                XImage icon = XImage.FromStream(ResourceHelper.LoadStreamFromResource(d.Icon));
                // Icons are scaled to the row height with their aspect ratio kept: a 64 × 32 image
                // in a 30-point row needs 60 points. Dancers without an icon count as 0.
                return icon.PointWidth * heightRow / icon.PointHeight;
            }).Max() + 2 * tableCellborder;
            double widthDancer = choreo.Dancers.Select(d => gfx.MeasureString(d.Name, fontDancer).Width).Max() + 2 * tableCellborder;

            // calculate small and large table columns equal to fill the whole page
            double widthSmallColumn = ((double)page.Width - widthRole - widthShortcut - widthIcon - widthDancer) / 2;
            double layoutColX = widthSmallColumn;

            // add empty space to top
            contentY += XUnit.FromCentimeter(1);

            // print all dancers as a table
            Role lastRole = null;
            // LINQ OrderBy is a stable sort and each call re-sorts the whole sequence, so the last
            // key wins. Rows are grouped by role ZIndex, then ordered by role name descending,
            // then by shortcut, then by name.
            foreach (Dancer dancer in choreo.Dancers.OrderBy(d => d.Name).OrderBy(d => d.Shortcut).OrderByDescending(d => d.Role.Name).OrderBy(d => d.Role.ZIndex))
            {
                // space between two roles
                if (dancer.Role != lastRole)
                {
                    // Every role change adds 1 cm, the first row included, since lastRole starts
                    // as null. Roles are compared by reference.
                    contentY += XUnit.FromCentimeter(1);
                    lastRole = dancer.Role;
                }

                // role
                layout = new XRect(layoutColX, contentY + XUnit.FromMillimeter(2), widthRole, heightRow);
                XRect layoutCell = new XRect() { X = layout.X + tableCellborder, Y = layout.Y + tableCellPadding, Width = layout.Width - 2 * tableCellborder, Height = layout.Height - 2 * tableCellPadding };
                gfx.DrawString(dancer.Role.Name, fontDancer, new XSolidBrush(colorScheme.ColorImageHeadline),
                    layoutCell, XStringFormats.Center);
                layoutColX = layout.Right;

                // shortcut with role color as background and inner color as text color
                bool isLady = dancer.Role.ZIndex == choreo.Roles.OrderBy(r => r.ZIndex).FirstOrDefault().ZIndex;
                XColor? color = isLady ? colorScheme.ColorDancerLadyBackground : (XColor?)colorScheme.ColorDancerGentlemanBackground;
                XColor colorBackground = color ?? ToXColor(dancer.GetPaintColor());
                // Alpha is 1 − DancerTransparency on PDFsharp's 0 to 1 scale, so a transparency of
                // 0.25 gives 0.75.
                colorBackground.A = (1 - (double)pdfOptions.DancerTransparency);
                color = isLady ? colorScheme.ColorDancerLadyText : (XColor?)colorScheme.ColorDancerGentlemanText;
                XColor colorText = color ?? ToXColor(Contrast.GetContrastColor(dancer.GetPaintColor()));
                colorText.A = (1 - (double)pdfOptions.DancerTransparency);

                layout = new XRect(layoutColX, contentY + XUnit.FromMillimeter(2), widthShortcut, heightRow);
                layoutCell = new XRect() { X = layout.X + tableCellborder, Y = layout.Y + tableCellPadding, Width = layout.Width - 2 * tableCellborder, Height = layout.Height - 2 * tableCellPadding };
                // The badge is a square with a side of the smaller cell side minus 2, centred in
                // the cell, so the shortcut sits on a circle or square instead of a stretched
                // shape.
                XRect rectWithAspectRatio = new XRect()
                {
                    Width = (layout.Width < layout.Height ? layout.Width : layout.Height) - 2,
                    Height = (layout.Width < layout.Height ? layout.Width : layout.Height) - 2
                };
                rectWithAspectRatio.X = layout.X + (layout.Width - rectWithAspectRatio.Width) / 2;
                rectWithAspectRatio.Y = layout.Y + (layout.Height - rectWithAspectRatio.Height) / 2;
                // A background whose squared difference from white is below 90 gets a 1-point
                // black outline, so a near-white badge stays visible on the white page.
                XPen penHighlightDancerColor = Contrast.GetDifferenceSquared(System.Windows.Media.Colors.White, colorBackground.ToWpfColor()) < 90 ?
                    new XPen(XColors.Black, 1) : null;

                // The dancer set as highlightDancer gets a square badge and every other dancer a
                // circle. gfx.DrawRectangle and gfx.DrawEllipse are bound as method groups with
                // the same signature.
                Action<XPen, XBrush, XRect> drawCellShape = pdfOptions.highlightDancer == dancer
                    ? (Action<XPen, XBrush, XRect>)gfx.DrawRectangle
                    : gfx.DrawEllipse;

                color = isLady ? colorScheme.ColorDancerLadyBorder : (XColor?)colorScheme.ColorDancerGentlemanBorder;
                // An outline is drawn when the scheme has a border colour for the role or when the
                // background is near white. The black near-white pen takes precedence over the
                // border colour.
                if (color != null || penHighlightDancerColor != null)
                {
                    drawCellShape(penHighlightDancerColor ?? new XPen(isLady ? colorScheme.ColorDancerLadyBorder.Value : colorScheme.ColorDancerGentlemanBorder.Value, 1), new XSolidBrush(colorBackground), rectWithAspectRatio);
                }
                else
                {
                    drawCellShape(null, new XSolidBrush(colorBackground), rectWithAspectRatio);
                }

                drawCellShape(null, new XSolidBrush(colorBackground), rectWithAspectRatio);
                gfx.DrawString(dancer.Shortcut, fontDancer, new XSolidBrush(colorText),
                    layoutCell, XStringFormats.Center);
                layoutColX = layout.Right;

                // icon of dancer
                layout = new XRect(layoutColX, contentY + XUnit.FromMillimeter(2), widthIcon, heightRow);
                if (!string.IsNullOrWhiteSpace(dancer.Icon))
                {
                    XImage image = XImage.FromStream(ResourceHelper.LoadStreamFromResource(dancer.Icon));
                    // Same fit as in the cheat-sheet caption: height decides when the cell is
                    // relatively wider than the image, and the image is centred in the cell.
                    double factor = layout.Width / layout.Height > image.PointWidth / image.PointHeight
                        ? layout.Height / image.PointHeight : layout.Width / image.PointWidth;
                    gfx.DrawImage(image, layout.X + (layout.Width - image.PointWidth * factor) / 2,
                        layout.Y + (layout.Height - image.PointHeight * factor) / 2,
                        image.PointWidth * factor,
                        image.PointHeight * factor);
                }
                layoutColX = layout.Right;

                // name
                layout = new XRect(layoutColX, contentY + XUnit.FromMillimeter(2), widthDancer, heightRow);
                layoutCell = new XRect() { X = layout.X + tableCellborder, Y = layout.Y + tableCellPadding, Width = layout.Width - 2 * tableCellborder, Height = layout.Height - 2 * tableCellPadding };
                gfx.DrawString(dancer.Name, fontDancer, new XSolidBrush(colorScheme.ColorImageHeadline),
                    layoutCell, XStringFormats.Center);
                layoutColX = layout.Right;

                // new row
                layoutColX = widthSmallColumn;
                // The next row starts at the bottom of this row's cells, which sit 2 mm below
                // contentY, so rows are heightRow + 2 mm apart.
                contentY = layout.Bottom;
            }

            // footer
            layout = new XRect(0, page.Height - bottomLineHeight, page.Width, bottomLineHeight);
            layout = new XRect(0, page.Height - bottomLineHeight, page.Width, bottomLineHeight);
            // This page only gets the bottom strip, with neither page number nor license.
            AddBottomLine(layout, colorScheme, gfx);
        }
        #endregion


        #region elements creation
        /// <param name="gfx"></param>
        /// <param name="rect"></param>
        /// <param name="colorScheme"></param>
        private static void AddTopLine(XRect rect, PdfOptions.ColorScheme colorScheme, XGraphics gfx)
        {
            // top line
            gfx.DrawRectangle(new XSolidBrush(colorScheme.ColorToplineCreditsBackground), rect);
            // Fills the strip with the credits background and centres a 6-point credits resource
            // text in it. Every page of every layout starts with this call.
            XFont fontSmall = new XFont("Verdana", 6, XFontStyle.Regular);
            gfx.DrawString(Resources.ErstelltMitChoreoMasterAltaNixUGHaftungsbeschränktInternetChoreoMasterDe, fontSmall, new XSolidBrush(colorScheme.ColorToplineCreditsText), rect, XStringFormats.Center);
        }

        /// <param name="gfx"></param>
        /// <param name="rect"></param>
        /// <param name="colorScheme"></param>
        private static void AddBottomLine(XRect rect, PdfOptions.ColorScheme colorScheme, XGraphics gfx)
        {
            // Only fills the strip; the callers draw page number and license on top of it.
            gfx.DrawRectangle(new XSolidBrush(colorScheme.ColorBottomlineBackground), rect);
        }

        /// <param name="rectLayout"></param>
        /// <param name="colorScheme"></param>
        /// <param name="gfx"></param>
        /// <param name="licenseText"></param>
        private static void AddLicense(XRect rectLayout, PdfOptions.ColorScheme colorScheme,
            XGraphics gfx, string licenseText)
        {
            // license text
            gfx.DrawString(licenseText, new XFont("Verdana", 8, XFontStyle.Regular),
                new XSolidBrush(colorScheme.ColorBottomlineLicenseText), rectLayout, new XStringFormat()
                {
                    Alignment = XStringAlignment.Far,
                    LineAlignment = XLineAlignment.Center
                });
        }

        /// <param name="rectLayout"></param>
        /// <param name="pageNumberTotal"></param>
        /// <param name="pageNumberCurrent"></param>
        /// <param name="strChoreoName"></param>
        /// <param name="colorScheme"></param>
        /// <param name="gfx"></param>
        private static void AddPageNumber(XRect rectLayout, string strChoreoName, int pageNumberTotal,
            int pageNumberCurrent, PdfOptions.ColorScheme colorScheme, XGraphics gfx)
        {
            // The Seite012 resource is the format string: argument 0 is the current page, 1 the
            // total, and 2 the choreography name wrapped as "   (name)", or empty for a blank
            // name.
            gfx.DrawString(string.Format(Resources.Seite012, pageNumberCurrent, pageNumberTotal, string.IsNullOrWhiteSpace(strChoreoName) ? string.Empty : string.Format("   ({0})", strChoreoName)), new XFont("Verdana", 8, XFontStyle.Regular),
                    new XSolidBrush(colorScheme.ColorPageNumberText), rectLayout, new XStringFormat()
                    {
                        Alignment = XStringAlignment.Near,
                        LineAlignment = XLineAlignment.Center
                    });
        }

        /// <param name="gfx"></param>
        /// <param name="rectLayout"></param>
        /// <param name="textHeader"></param>
        /// <param name="textContent"></param>
        /// <param name="colorScheme"></param>
        /// <param name="isSmallLayout"></param>
        private static void AddTextBox(XGraphics gfx, XRect rectLayout, string textHeader, string textContent, PdfOptions.ColorScheme colorScheme, bool isSmallLayout)
        {
            // get height of header
            double headerHeight = (isSmallLayout ? fontBoldSmall : fontBold).GetHeight() + (isSmallLayout ? 3 : 5);

            // draw backgrounds
            XRect tmpRect = new XRect(rectLayout.X, rectLayout.Y, rectLayout.Width, headerHeight);
            // Draws a header bar one bold line high plus 5 points (3 in the small layout), then
            // fills the rest of the rectangle with the content background and wraps the text into
            // it.
            gfx.DrawRectangle(new XSolidBrush(colorScheme.ColorTextBoxHeaderBackground), tmpRect);
            // The header text is indented 5 points, and its width shrinks by the same amount so
            // the text keeps the box's right edge.
            tmpRect.X += 5;
            tmpRect.Width -= 5;
            gfx.DrawString(textHeader, isSmallLayout ? fontBoldSmall : fontBold,
                new XSolidBrush(colorScheme.ColorTextBoxHeaderText), tmpRect, new XStringFormat()
                {
                    Alignment = XStringAlignment.Near,
                    LineAlignment = XLineAlignment.Center
                });

            XRect contentRect = new XRect(rectLayout.X, rectLayout.Y + headerHeight, rectLayout.Width, rectLayout.Height - headerHeight);
            gfx.DrawRectangle(new XSolidBrush(colorScheme.ColorTextBoxContentBackground), contentRect);

            // inner padding
            contentRect.X += 5;
            // Inner padding of 5 points at left and top. Width and height shrink by only 5 each,
            // so the text area reaches the right and bottom edges of the box.
            contentRect.Y += 5;
            contentRect.Width -= 5;
            contentRect.Height -= 5;

            // box with text
            XTextFormatter tf = new XTextFormatter(gfx);
            // XTextFormatter wraps the lines within the rectangle's width and only accepts the
            // TopLeft format.
            tf.DrawString(textContent, isSmallLayout ? fontRegularSmall : fontRegular, new XSolidBrush(colorScheme.ColorTextBoxContentText),
                contentRect, XStringFormats.TopLeft);
        }

        /// <param name="gfx"></param>
        /// <param name="rectLayout"></param>
        /// <param name="textHeader"></param>
        /// <param name="isGentleman"></param>
        /// <param name="positions"></param>
        /// <param name="pdfOptions"></param>
        private static void AddPositionsBox(XGraphics gfx, XRect rectLayout, string textHeader, bool isGentleman, IList<Position> positions, PdfOptions pdfOptions)
        {
            // Draws a header with the role name and one row per position, dividing the content
            // height evenly. Rows take the dancer's paint colour only when the scheme allows
            // colouring and the option for this box's role is on; in that case the plain content
            // background is skipped.
            PdfOptions.ColorScheme colorScheme = pdfOptions.SelectedColorScheme;
            bool isColorizeAllowed = colorScheme.IsPositionColorizeAllowed
                && ((isGentleman && pdfOptions.PositionColorizeGentleman) || (!isGentleman && pdfOptions.PositionColorizeLady));
            double headerHeight = fontBold.GetHeight() + 5;

            // draw backgrounds
            XRect tmpRect = new XRect(rectLayout.X, rectLayout.Y, rectLayout.Width, headerHeight);
            gfx.DrawRectangle(new XSolidBrush(colorScheme.ColorPositionsBoxHeaderBackground), tmpRect);
            gfx.DrawString(textHeader, fontBold,
                           new XSolidBrush(colorScheme.ColorPositionsBoxHeaderText), tmpRect, XStringFormats.Center);

            XRect contentRect = new XRect(rectLayout.X, rectLayout.Y + headerHeight,
                rectLayout.Width, rectLayout.Height - headerHeight);
            if (!isColorizeAllowed)
            {
                gfx.DrawRectangle(new XSolidBrush(colorScheme.ColorPositionsBoxContentBackground), contentRect);
            }

            // print all details for each position
            int positionLines = positions.Count;
            // With a 215-point box and a 20-point header, 195 points remain, so four positions get
            // 48.75 points each. With no positions the loop does not run, and only the header and
            // background appear.
            double positionLineHeight = contentRect.Height / positionLines;
            for (int i = 0; i < positions.Count; i++)
            {
                // Each row reads "shortcut: x | y". The shortcut is left-padded to two characters,
                // and the coordinates are rounded to two decimals before the configured formats
                // apply, so shortcut "A" at (1.234, −2) starts with " A:" and shows 1.23 and −2.
                string text = string.Format("{0}: {1} | {2}",
                                            positions[i].Dancer.Shortcut.PadLeft(2),
                                            Math.Round(positions[i].X, 2).ToString(pdfOptions.PositionFormatStringHorizontal.ToDescription()),
                                            Math.Round(positions[i].Y, 2).ToString(pdfOptions.PositionFormatStringVertical.ToDescription()));
                XRect positionRect = new XRect(contentRect.Left, contentRect.Top + (i * positionLineHeight), contentRect.Width, positionLineHeight);

                // Uncoloured rows use a transparent fill, so the background drawn above shows
                // through.
                gfx.DrawRectangle(isColorizeAllowed ? new XSolidBrush(ToXColor(positions[i].Dancer.GetPaintColor())) : XBrushes.Transparent,
                                  positionRect);
                gfx.DrawString(text, fontMonospace,
                               isColorizeAllowed ? new XSolidBrush(ToXColor(Contrast.GetContrastColor(positions[i].Dancer.GetPaintColor()))) : new XSolidBrush(colorScheme.ColorPositionsBoxContentText),
                              positionRect, XStringFormats.Center);
            }
        }

        /// <param name="gfx"></param>
        /// <param name="rectLayout"></param>
        /// <param name="gentlemen"></param>
        /// <param name="ladies"></param>
        /// <param name="pdfOptions"></param>
        private static void AddSpecialPositionsBox(XGraphics gfx, XRect rectLayout, IList<Position> gentlemen, IList<Position> ladies, PdfOptions pdfOptions)
        {
            // Draws the gentlemen and ladies of one scene as a single centred list with no header
            // or background. Line i pairs the i-th entry of each list in the order the caller
            // gives.
            var colorScheme = pdfOptions.SelectedColorScheme;

            // print all details for each position
            // position for every pair inline
            // One line per pair; the longer list sets the count, and a side without a dancer
            // stays empty.
            int lineCount = Math.Max(gentlemen.Count, ladies.Count);
            // Lines split the rectangle's height evenly: 6 lines in a 278-point box get about 46.3
            // points each.
            double positionLineHeight = rectLayout.Height / lineCount;
            // Zip pairs gentlemen and ladies by index. Only if both lists are equally long and
            // every pair shares a position is the compact form used, with the coordinates shown
            // once between the two shortcuts.
            bool positionEquals = gentlemen.Count == ladies.Count && gentlemen.Zip(ladies, (g, l) => new { g, l }).All(p => p.g.EqualPosition(p.l));
            for (int i = 0; i < lineCount; i++)
            {
                // The compact form prints the shared coordinates once, taken from the gentleman,
                // between both shortcuts, as " A  x | y   B". Otherwise each side reads
                // "shortcut:x|y", and a missing partner leaves its side empty: 3 gentlemen and 2
                // ladies give 3 lines, the last with only the gentleman's text.
                string text = positionEquals
                    ? string.Format("{0}  {1} | {2}  {3}",
                    gentlemen[i].Dancer.Shortcut.PadLeft(2),
                    Math.Round(gentlemen[i].X, 2).ToString(pdfOptions.PositionFormatStringHorizontal.ToDescription()), Math.Round(gentlemen[i].Y, 2).ToString(pdfOptions.PositionFormatStringVertical.ToDescription()),
                    ladies[i].Dancer.Shortcut.PadLeft(2))
                    : string.Format("{0}  {1}", GetSpecialPositionText(gentlemen, i, pdfOptions), GetSpecialPositionText(ladies, i, pdfOptions));
                XRect rect = new XRect(rectLayout.Left, rectLayout.Top + (i * positionLineHeight), rectLayout.Width, positionLineHeight);
                gfx.DrawString(text, fontMonospace,
                               new XSolidBrush(colorScheme.ColorPositionsBoxContentText), rect, XStringFormats.Center);
            }
        }

        /// <summary>
        /// "shortcut:x|y" for the position at index i, or an empty string when the list is shorter.
        /// </summary>
        private static string GetSpecialPositionText(IList<Position> positions, int i, PdfOptions pdfOptions)
        {
            return i < positions.Count
                ? string.Format("{0}:{1}|{2}",
                    positions[i].Dancer.Shortcut.PadLeft(2),
                    Math.Round(positions[i].X, 2).ToString(pdfOptions.PositionFormatStringHorizontal.ToDescription()), Math.Round(positions[i].Y, 2).ToString(pdfOptions.PositionFormatStringVertical.ToDescription()))
                : string.Empty;
        }

        /// <summary>
        /// Draw the floor as rectangle with dashed borders and cross.
        /// </summary>
        /// <param name="pdfOptions"></param>
        /// <param name="gfx"></param>
        /// <param name="layoutRect"></param>
        /// <param name="floor"></param>
        /// <param name="currentScene"></param>
        /// <param name="allScenes"></param>
        /// <param name="roles"></param>
        /// <param name="showOrientation"></param>
        /// <param name="iconicMode"></param>
        /// <param name="focusedDancer"></param>
        /// <param name="showOrientationAsBoldLine"></param>
        private static void DrawFloor(PdfOptions pdfOptions, XGraphics gfx, XRect layoutRect, Floor floor, Scene currentScene, IList<Scene> allScenes, IEnumerable<Role> roles,
            bool showOrientation = true, bool iconicMode = false, Dancer focusedDancer = null, bool showOrientationAsBoldLine = false)
        {
            // Scales the floor grid into layoutRect with its aspect ratio kept and the floor
            // centred. It then draws background, grid, centre cross and frame, then the dancers of
            // currentScene role by role, and finally the orientation hint. Dancer coordinates are
            // floor units measured from the centre and multiplied by factorPositionToLayout, and
            // each dancer fills one unit square.
            PdfOptions.ColorScheme colorScheme = pdfOptions.SelectedColorScheme;

            // scenes for showLineFromLast and showLineToNext
            int idx = allScenes.IndexOf(currentScene);
            // The neighbour scenes come from allScenes, the list being printed, so movement lines
            // connect consecutive printed scenes. The first printed scene has no previous scene
            // and the last has no next one.
            Scene lastScene = idx > 0 ? allScenes[idx - 1] : null;
            Scene nextScene = idx < allScenes.Count - 1 ? allScenes[idx + 1] : null;

            // use pdf options and additional options for drawing
            focusedDancer = focusedDancer ?? pdfOptions.highlightDancer;
            // Iconic mode always marks the orientation with a bold edge line instead of text.
            // focusedDancer falls back to the dancer highlighted in the options.
            showOrientationAsBoldLine |= iconicMode;

            // font height
            double orientationHeight = (showOrientation && !showOrientationAsBoldLine) ? PdfCreator.fontRegular.GetHeight() + 3 : 0;

            // matrix dimensions
            double ratioLayout = layoutRect.Width / (layoutRect.Height - 2 * orientationHeight);
            // When text labels are shown, one line plus 3 points is reserved above and below the
            // floor, and the aspect comparison uses only the remaining height.
            double ratioFloor = (double)floor.Width / (double)floor.Height;
            double factorPositionToLayout = 1;
            double layoutX = 0; double layoutY = orientationHeight;
            // If the area is relatively wider than the floor, height decides the scale and the
            // floor is centred horizontally; otherwise width decides and it is centred vertically.
            // For a 300 × 500 area with 16-point labels and a 10 × 8 floor, 300 / 468 ≈ 0.64 <
            // 1.25, so the factor is 300 / 10 = 30 and layoutY = 16 + (500 − 240) / 2 = 146.
            if (ratioLayout >= ratioFloor)
            {
                factorPositionToLayout = (layoutRect.Height - 2 * orientationHeight) / floor.Height;
                layoutX = (layoutRect.Width - floor.Width * factorPositionToLayout) / 2;
            }
            else
            {
                factorPositionToLayout = layoutRect.Width / floor.Width;
                layoutY += (layoutRect.Height - floor.Height * factorPositionToLayout) / 2;
            }

            // calculate center of cross and rectangle
            // (position 0/0 are in the middle, start must move to centerXY)
            double centerLayoutX = layoutRect.Left + (pdfOptions.FrontBottom ? floor.SizeRight : floor.SizeLeft)
                * factorPositionToLayout + layoutX;
            // The centre cross lies SizeLeft units from the left edge and SizeFront units from the
            // top. With FrontBottom the floor is turned by 180°, so SizeRight and SizeBack are
            // used and dancer coordinates are negated.
            double centerLayoutY = layoutRect.Top + (pdfOptions.FrontBottom ? floor.SizeBack : floor.SizeFront)
                * factorPositionToLayout + layoutY;

            // rectangle dimensions
            XRect layoutFloorRect = new XRect(layoutRect.Left + layoutX, layoutRect.Top + layoutY,
                floor.Width * factorPositionToLayout, floor.Height * factorPositionToLayout);

            // pens
            XPen penFloorFrame = new XPen(iconicMode ? XColors.Gray : colorScheme.ColorFloorFrame,
                2d * factorPositionToLayout / 35);
            XPen penFloorCross = new XPen(colorScheme.ColorFloorCross,
                2d * factorPositionToLayout / 35);
            XPen penFloorDashedLine = new XPen(colorScheme.ColorFloorCross,
                1 * factorPositionToLayout / 35) { DashStyle = XDashStyle.Dot };
            XPen penFloorInnerBorders = new XPen(colorScheme.ColorFloorInnerLines,
                1 * factorPositionToLayout / 35);

            // draw the floor rectangle and cross
            if (!iconicMode)
            {
                gfx.DrawRectangle(new XSolidBrush(colorScheme.ColorFloorBackground), layoutFloorRect);
                if (pdfOptions.FloorGrid)
                {
                    // One grid line per whole unit inside the floor: a floor 8 units high gets 7
                    // horizontal lines, and a floor 10 units wide gets 9 vertical ones.
                    for (int x = 1; x < floor.Height; x++)
                    {
                        gfx.DrawLine(penFloorInnerBorders, layoutFloorRect.X, layoutFloorRect.Y + x * factorPositionToLayout, layoutFloorRect.X + layoutFloorRect.Width, layoutFloorRect.Y + x * factorPositionToLayout);
                    }

                    for (int y = 1; y < floor.Width; y++)
                    {
                        gfx.DrawLine(penFloorInnerBorders, layoutFloorRect.X + y * factorPositionToLayout, layoutFloorRect.Y, layoutFloorRect.X + y * factorPositionToLayout, layoutFloorRect.Y + layoutFloorRect.Height);
                    }
                }
            }

            if (iconicMode)
            {
                // Iconic floors draw the cross and dotted lines in grey. Their frame pen is
                // already grey, and background and grid were skipped above.
                penFloorDashedLine.Color = penFloorCross.Color = XColor.FromKnownColor(XKnownColor.Gray);
            }

            // SmallCrossDotted adds dotted full-length lines through the centre. BigCross draws
            // the cross from edge to edge; any other option draws a small cross reaching 0.3 units
            // to each side of the centre.
            if (pdfOptions.centerOption == PdfOptions.CenterOption.SmallCrossDotted)
            {
                gfx.DrawLine(penFloorDashedLine, layoutFloorRect.X,
                    layoutFloorRect.Y + (pdfOptions.FrontBottom ? floor.SizeBack : floor.SizeFront) * factorPositionToLayout,
                    layoutFloorRect.X + layoutFloorRect.Width,
                    layoutFloorRect.Y + (pdfOptions.FrontBottom ? floor.SizeBack : floor.SizeFront) * factorPositionToLayout);
            }
            gfx.DrawLine(penFloorCross, layoutFloorRect.X + (pdfOptions.FrontBottom ? floor.SizeRight : floor.SizeLeft) * factorPositionToLayout,
                pdfOptions.centerOption == PdfOptions.CenterOption.BigCross ? layoutFloorRect.Y : centerLayoutY - 0.3 * factorPositionToLayout,
                layoutFloorRect.X + (pdfOptions.FrontBottom ? floor.SizeRight : floor.SizeLeft) * factorPositionToLayout,
                pdfOptions.centerOption == PdfOptions.CenterOption.BigCross ? layoutFloorRect.Y + layoutFloorRect.Height : centerLayoutY + 0.3 * factorPositionToLayout);
            gfx.DrawLine(penFloorCross,
                pdfOptions.centerOption == PdfOptions.CenterOption.BigCross ? layoutFloorRect.X : centerLayoutX - 0.3 * factorPositionToLayout,
                layoutFloorRect.Y + (pdfOptions.FrontBottom ? floor.SizeBack : floor.SizeFront) * factorPositionToLayout,
                pdfOptions.centerOption == PdfOptions.CenterOption.BigCross ? layoutFloorRect.X + layoutFloorRect.Width : centerLayoutX + 0.3 * factorPositionToLayout,
                layoutFloorRect.Y + (pdfOptions.FrontBottom ? floor.SizeBack : floor.SizeFront) * factorPositionToLayout);
            if (pdfOptions.centerOption == PdfOptions.CenterOption.SmallCrossDotted)
            {
                gfx.DrawLine(penFloorDashedLine,
                    layoutFloorRect.X + (pdfOptions.FrontBottom ? floor.SizeRight : floor.SizeLeft) * factorPositionToLayout,
                    layoutFloorRect.Y,
                    layoutFloorRect.X + (pdfOptions.FrontBottom ? floor.SizeRight : floor.SizeLeft) * factorPositionToLayout,
                    layoutFloorRect.Y + layoutFloorRect.Height);
            }

            // The frame is drawn after the cross, so it lies on top of the cross ends.
            gfx.DrawRectangle(penFloorFrame, layoutFloorRect);

            // show message for undefinied positions
            if (!iconicMode && !currentScene.FixedPositions)
            {
                // warning at the top and at the bottom of the floor
                XFont fontFloor = new XFont("Verdana", 10, XFontStyle.Bold, options);
                // A scene without fixed positions gets this red warning at 70 % opacity along the
                // top and bottom edges of the floor. Iconic floors skip it.
                string msg = "Undefinierte Marken!";
                XSize textSize = gfx.MeasureString(msg, fontFloor);

                XColor color = XColors.Red;
                color.A = 0.7;
                // The font size makes the text span the floor width: a text 120 points wide at 10
                // pt on a 300-point floor gives floor(10 × 300 / 120) = 25 pt.
                double fontSizeWarning = Math.Floor(10d * layoutFloorRect.Width / textSize.Width);
                fontFloor = new XFont("Verdana", fontSizeWarning, XFontStyle.Bold, options);
                double lineHeight = fontFloor.GetHeight() + 3;
                gfx.DrawString(msg, fontFloor, new XSolidBrush(color),
                    new XRect(
                        layoutFloorRect.X,
                        layoutFloorRect.Y,
                        layoutFloorRect.Width,
                        lineHeight), XStringFormats.BottomLeft);
                gfx.DrawString(msg, fontFloor, new XSolidBrush(color),
                    new XRect(
                        layoutFloorRect.X,
                        layoutFloorRect.Y + layoutFloorRect.Height - lineHeight,
                        layoutFloorRect.Width,
                        lineHeight), XStringFormats.BottomLeft);
            }

            // draw positions for current scene
            double fontSizeBorderNumber = Math.Floor(13 * factorPositionToLayout / 40);
            // Border numbers are floor(13 × factor / 40) points: 9 pt at 30 points per unit, and 0
            // below about 3.08 points per unit, which suppresses them. The lists are seeded with
            // the floor edges and then collect every X and Y already labelled, so each value is
            // printed once per floor and never at the edges.
            List<double> alreadyPrintedBorderNumbersX = new List<double> { floor.SizeLeft * -1, floor.SizeRight };
            List<double> alreadyPrintedBorderNumbersY = new List<double> { floor.SizeBack * -1, floor.SizeFront };

            // A dancer's rectangle is one unit square centred on its position. Y is subtracted
            // because page Y grows downward while floor Y grows toward the top. With factor 30, a
            // dancer at (2, 1) gets x = centreX + 60 − 15 and y = centreY − 30 − 15, 30 × 30
            // points.
            Func<Position, XRect> calculateDancerRect = (Position position) =>
            {
                return new XRect(centerLayoutX + (pdfOptions.FrontBottom ? -1 : 1) * position.X * factorPositionToLayout - factorPositionToLayout / 2,
                    centerLayoutY - (pdfOptions.FrontBottom ? -1 : 1) * position.Y * factorPositionToLayout - factorPositionToLayout / 2,
                    factorPositionToLayout, factorPositionToLayout);
            };

            // Roles are drawn in ascending ZIndex order, so dancers of a higher ZIndex are painted
            // over lower ones. idxName 0, the lowest, selects the lady colours in DrawFloorDancer.
            for (int idxName = 0; idxName < roles.Count(); idxName++)
            {
                if (iconicMode && focusedDancer != null)
                {
                    // An iconic floor with a focused dancer shows only dancers whose role name
                    // matches the focused dancer's; the focused dancer itself is drawn
                    // highlighted.
                    foreach (Position position in currentScene.Positions.Where(p => p.Dancer.Role.Name == focusedDancer.Role.Name))
                    {
                        XRect dancerRect = calculateDancerRect(position);
                        DrawFloorDancerBorderNumber(pdfOptions, gfx, layoutFloorRect, fontSizeBorderNumber, alreadyPrintedBorderNumbersX, alreadyPrintedBorderNumbersY, position, dancerRect);
                        DrawFloorDancer(pdfOptions, gfx, dancerRect, lastScene, nextScene, iconicMode, colorScheme, factorPositionToLayout, centerLayoutX, centerLayoutY, idxName, position, focusedDancer == position.Dancer);
                    }
                }
                else
                {
                    // Each pass keeps the positions whose role name equals that of the idxName-th
                    // role ordered by ZIndex.
                    foreach (Position position in currentScene.Positions.Where(p => p.Dancer.Role.Name == roles.OrderBy(r => r.ZIndex).ToList()[idxName].Name))
                    {
                        XRect dancerRect = calculateDancerRect(position);
                        DrawFloorDancerBorderNumber(pdfOptions, gfx, layoutFloorRect, fontSizeBorderNumber, alreadyPrintedBorderNumbersX, alreadyPrintedBorderNumbersY, position, dancerRect);
                        DrawFloorDancer(pdfOptions, gfx, dancerRect, lastScene, nextScene, iconicMode, colorScheme, factorPositionToLayout, centerLayoutX, centerLayoutY, idxName, position, focusedDancer == position.Dancer);
                    }
                }

            }

            // print orientation as small text
            if (showOrientation)
            {
                // The text labels name the top and bottom edges, and FrontBottom swaps the two
                // labels.
                if (!showOrientationAsBoldLine)
                {
                    // always print in portrait mode
                    gfx.DrawString(pdfOptions.FrontBottom ? Resources.Hinten : Resources.Vorne,
                        fontRegular, new XSolidBrush(colorScheme.ColorFloorOrientation),
                        new XRect(layoutRect.Left, layoutRect.Top, layoutRect.Width, orientationHeight),
                        XStringFormats.TopCenter);
                    gfx.DrawString(pdfOptions.FrontBottom ? Resources.Vorne : Resources.Hinten,
                        fontRegular, new XSolidBrush(colorScheme.ColorFloorOrientation),
                        new XRect(layoutRect.Left, layoutRect.Bottom - orientationHeight, layoutRect.Width, orientationHeight),
                        XStringFormats.BottomCenter);
                }
                else
                {
                    // The bold line marks the bottom edge with FrontBottom and the top edge
                    // otherwise, the edge the text mode labels with Resources.Vorne. It is 10
                    // points wide at 35 points per unit.
                    XPen orientationPen = new XPen(colorScheme.ColorFloorFrame,
                        10 * factorPositionToLayout / 35);
                    if (pdfOptions.FrontBottom)
                    {
                        gfx.DrawLine(orientationPen, layoutFloorRect.Left, layoutFloorRect.Bottom,
                            layoutFloorRect.Right, layoutFloorRect.Bottom);
                    }
                    else
                    {
                        gfx.DrawLine(orientationPen, layoutFloorRect.Left, layoutFloorRect.Top,
                            layoutFloorRect.Right, layoutFloorRect.Top);
                    }
                }
            }
        }

        /// <param name="pdfOptions"></param>
        /// <param name="gfx"></param>
        /// <param name="rectFloor"></param>
        /// <param name="fontSizeBorderNumber"></param>
        /// <param name="alreadyPrintedBorderNumbersX"></param>
        /// <param name="alreadyPrintedBorderNumbersY"></param>
        /// <param name="position"></param>
        /// <param name="dancerRect"></param>
        private static void DrawFloorDancerBorderNumber(PdfOptions pdfOptions,
            XGraphics gfx,
            XRect rectFloor,
            double fontSizeBorderNumber,
            List<double> alreadyPrintedBorderNumbersX,
            List<double> alreadyPrintedBorderNumbersY,
            Position position,
            XRect dancerRect)
        {
            // When PositionsAtSide is set, labels the floor edges with the dancer's coordinates:
            // |X| at top and bottom of its column, |Y| at left and right of its row, with up to
            // two decimals. Zero values and values already listed are skipped, and each printed
            // value is added to its list. The lists hold signed values, so −2 and 2 are both
            // labelled, each reading 2.
            if (!pdfOptions.PositionsAtSide)
            {
                return;
            }

            if (fontSizeBorderNumber > 0)
            {
                if (position.X != 0 && !alreadyPrintedBorderNumbersX.Contains(position.X))
                {
                    gfx.DrawString(string.Format("{0:0.##}", Math.Abs(position.X)),
                        new XFont("Verdana", fontSizeBorderNumber, XFontStyle.Regular),
                        new XSolidBrush(XColors.Black),
                        new XRect(dancerRect.X, rectFloor.Top,
                        dancerRect.Width, dancerRect.Height),
                        XStringFormats.TopCenter);
                    gfx.DrawString(string.Format("{0:0.##}", Math.Abs(position.X)),
                        new XFont("Verdana", fontSizeBorderNumber, XFontStyle.Regular),
                        new XSolidBrush(XColors.Black),
                        new XRect(dancerRect.X, rectFloor.Bottom - dancerRect.Height,
                        dancerRect.Width, dancerRect.Height),
                        XStringFormats.BottomCenter);
                    alreadyPrintedBorderNumbersX.Add(position.X);
                }
                if (position.Y != 0 && !alreadyPrintedBorderNumbersY.Contains(position.Y))
                {
                    gfx.DrawString(string.Format("{0:0.##}", Math.Abs(position.Y)),
                        new XFont("Verdana", fontSizeBorderNumber, XFontStyle.Regular), new XSolidBrush(XColors.Black),
                        new XRect(rectFloor.Left + 2, dancerRect.Y,
                        dancerRect.Width, dancerRect.Height),
                        XStringFormats.CenterLeft);
                    gfx.DrawString(string.Format("{0:0.##}", Math.Abs(position.Y)),
                        new XFont("Verdana", fontSizeBorderNumber, XFontStyle.Regular), new XSolidBrush(XColors.Black),
                        new XRect(rectFloor.Right - dancerRect.Width - 2, dancerRect.Y,
                        dancerRect.Width, dancerRect.Height),
                        XStringFormats.CenterRight);
                    alreadyPrintedBorderNumbersY.Add(position.Y);
                }
            }
        }

        /// <param name="pdfOptions"></param>
        /// <param name="gfx"></param>
        /// <param name="dancerRect"></param>
        /// <param name="lastScene"></param>
        /// <param name="nextScene"></param>
        /// <param name="iconicMode"></param>
        /// <param name="colorScheme"></param>
        /// <param name="factorPositionToLayout"></param>
        /// <param name="centerLayoutX"></param>
        /// <param name="centerLayoutY"></param>
        /// <param name="idxName"></param>
        /// <param name="position"></param>
        /// <param name="highlightDancer"></param>
        private static void DrawFloorDancer(PdfOptions pdfOptions, XGraphics gfx, XRect dancerRect, Scene lastScene, Scene nextScene,
          bool iconicMode, PdfOptions.ColorScheme colorScheme, double factorPositionToLayout, double centerLayoutX, double centerLayoutY, int idxName, Position position, bool highlightDancer)
        {
            // get colors
            XColor colorDancer = highlightDancer ? colorScheme.ColorFloorFrame : XColor.FromKnownColor(XKnownColor.Black);
            // Draws one dancer: optional lines to its positions in the previous and next scene,
            // then its shape, and outside iconic mode an orientation wedge plus its icon or
            // shortcut. Colours come from the scheme's lady colours for idxName 0 and gentleman
            // colours otherwise, falling back to the dancer's paint colour, with alpha 1 −
            // DancerTransparency. In iconic mode dancers are black, or in the frame colour when
            // highlighted.
            if (!iconicMode)
            {
                XColor? color = idxName == 0 ? colorScheme.ColorDancerLadyBackground : (XColor?)colorScheme.ColorDancerGentlemanBackground;
                colorDancer = color ?? ToXColor(position.Dancer.GetPaintColor());
                colorDancer.A = 1 - (double)pdfOptions.DancerTransparency;
            }

            // print line from last position
            if (pdfOptions.showLineFromLast && lastScene != null)
            {
                // The line runs between the centres of the unit squares with the same mirroring as
                // the dancer rectangle. First requires the dancer to appear in the neighbouring
                // scene. Both lines are drawn before the shape, so the dancer covers their ends.
                Position last = lastScene.Positions.First(p => p.Dancer == position.Dancer);
                gfx.DrawLine(new XPen(colorScheme.ColorLineFromLast, 2d) { LineCap = XLineCap.Round },
                    new XPoint(centerLayoutX + (pdfOptions.FrontBottom ? -1 : 1) * position.X * factorPositionToLayout,
                        centerLayoutY - (pdfOptions.FrontBottom ? -1 : 1) * position.Y * factorPositionToLayout),
                    new XPoint(centerLayoutX + (pdfOptions.FrontBottom ? -1 : 1) * last.X * factorPositionToLayout,
                        centerLayoutY - (pdfOptions.FrontBottom ? -1 : 1) * last.Y * factorPositionToLayout));
            }

            // print line to next position
            if (pdfOptions.showLineToNext && nextScene != null)
            {
                Position next = nextScene.Positions.First(p => p.Dancer == position.Dancer);
                gfx.DrawLine(new XPen(colorScheme.ColorLineToNext, 2d) { LineCap = XLineCap.Round },
                    new XPoint(centerLayoutX + (pdfOptions.FrontBottom ? -1 : 1) * position.X * factorPositionToLayout,
                        centerLayoutY - (pdfOptions.FrontBottom ? -1 : 1) * position.Y * factorPositionToLayout),
                    new XPoint(centerLayoutX + (pdfOptions.FrontBottom ? -1 : 1) * next.X * factorPositionToLayout,
                        centerLayoutY - (pdfOptions.FrontBottom ? -1 : 1) * next.Y * factorPositionToLayout));
            }

            // draw ellipse with border, rectangle (highlight) or ellipse (normal dancer)
            XColor? borderColor = idxName == 0 ? colorScheme.ColorDancerLadyBorder : (XColor?)colorScheme.ColorDancerGentlemanBorder;
            // With a scheme border colour and outside iconic mode the dancer is a bordered circle;
            // otherwise a highlighted dancer is a filled square and any other a filled circle. A
            // highlighted dancer in normal mode with a border colour is still drawn as a circle.
            if (!iconicMode && borderColor != null)
            {
                gfx.DrawEllipse(new XPen(borderColor.Value, 1),
                    new XSolidBrush(colorDancer), dancerRect);
            }
            else if (highlightDancer)
            {
                gfx.DrawRectangle(new XSolidBrush(colorDancer), dancerRect);
            }
            else
            {
                gfx.DrawEllipse(new XSolidBrush(colorDancer), dancerRect);
            }

            // print inside dancer
            if (!iconicMode)
            {
                // orientation of Dancer
                XColor? color = idxName == 0 ? colorScheme.ColorDancerLadyText : (XColor?)colorScheme.ColorDancerGentlemanText;
                XColor colorDancerText = color ?? ToXColor(Contrast.GetContrastColor(position.Dancer.GetPaintColor()));
                colorDancerText.A = 1 - (double)pdfOptions.DancerTransparency;
                if (position.O != null)
                {
                    // get colors
                    color = idxName == 0 ? colorScheme.ColorDancerLadyOrientation : (XColor?)colorScheme.ColorDancerGentlemanOrientation;
                    // Without a scheme colour, the wedge takes the complement of the dancer
                    // colour. Its alpha is three quarters of the dancer's: 0.75 × 0.8 = 0.6 at a
                    // transparency of 0.2.
                    XColor colorDancerOrientation = color ?? ToXColor(colorDancer.ToWpfColor().GetComplementary(false, true));
                    // The wedge is 50° wide and centred on O − 90°, so O = 0 spans −115° to −65°.
                    // FrontBottom subtracts another 180° to match the turned floor. C#'s % keeps
                    // the sign of its left operand, so start angles can be negative.
                    colorDancerOrientation.A = (1 - (double)pdfOptions.DancerTransparency) * 0.75;

                    // draw pie segment
                    gfx.DrawPie(new XSolidBrush(colorDancerOrientation), dancerRect,
                        (position.O.Value - 90 - 25 - (pdfOptions.FrontBottom ? 180 : 0)) % 360, 50);
                }

                // show icon or caption
                if (!string.IsNullOrWhiteSpace(position.Dancer.Icon))
                {
                    // icon on dancer
                    XRect dancerRectInner = new XRect()
                    {
                        X = dancerRect.X + dancerRect.Width * 0.34 / 2,
                        Y = dancerRect.Y + dancerRect.Height * 0.34 / 2,
                        Width = dancerRect.Width * 0.66,
                        Height = dancerRect.Height * 0.66
                    };
                    // The icon fills the middle 66 % of the dancer square, inset 17 % on each
                    // side, and is scaled to fit with its aspect ratio kept.
                    XImage image = XImage.FromStream(ResourceHelper.LoadStreamFromResource(position.Dancer.Icon));
                    double factor = dancerRectInner.Width / dancerRectInner.Height > image.PointWidth / image.PointHeight
                        ? dancerRectInner.Height / image.PointHeight : dancerRectInner.Width / image.PointWidth;

                    gfx.DrawImage(image, dancerRectInner.X + (dancerRectInner.Width - image.PointWidth * factor) / 2,
                        dancerRectInner.Y + (dancerRectInner.Height - image.PointHeight * factor) / 2,
                        image.PointWidth * factor,
                        image.PointHeight * factor);
                }
                else
                {
                    // shortcut on dancer
                    double textSize = Math.Floor(13 * factorPositionToLayout / 35);
                    // The shortcut size is floor(13 × factor / 35): 11 pt at 30 points per unit.
                    // Below about 2.7 points per unit it rounds to 0 and the shortcut is left out.
                    if (textSize > 0)
                    {
                        gfx.DrawString(position.Dancer.Shortcut, new XFont("Verdana", textSize, XFontStyle.Regular), new XSolidBrush(colorDancerText),
                            dancerRect, XStringFormats.Center);
                    }
                }
            }
        }
        #endregion


        #region helper
        /// <summary>
        /// Returns the scene's positions in the order chosen by PositionsOrder; a value without a
        /// branch keeps the scene's stored order. Except for the nearest-neighbour walk, which
        /// computes its order right away, the sorts are deferred and run when the caller enumerates
        /// the result.
        /// </summary>
        private static IEnumerable<Position> GetOrderedPositionList(PdfOptions pdfOptions, Scene scene)
        {
            IEnumerable<Position> positions = scene.Positions;
            if (pdfOptions.PositionsOrder == PdfOptions.PositionOrders.Alphabetic)
            {
                positions = scene.Positions.OrderBy(p => p.Dancer.Shortcut);
            }
            else if (pdfOptions.PositionsOrder == PdfOptions.PositionOrders.AlphabeticReverse)
            {
                positions = scene.Positions.OrderByDescending(p => p.Dancer.Shortcut);
            }
            else if (pdfOptions.PositionsOrder == PdfOptions.PositionOrders.LeftToRight)
            {
                // LeftToRight sorts by X with ties by Y. The other axis orders follow the same
                // pattern with their own primary key and direction.
                positions = scene.Positions.OrderBy(p => p.X).ThenBy(p => p.Y);
            }
            else if (pdfOptions.PositionsOrder == PdfOptions.PositionOrders.RightToLeft)
            {
                positions = scene.Positions.OrderByDescending(p => p.X).ThenBy(p => p.Y);
            }
            else if (pdfOptions.PositionsOrder == PdfOptions.PositionOrders.TopToBottom)
            {
                positions = scene.Positions.OrderBy(p => p.Y).ThenBy(p => p.X);
            }
            else if (pdfOptions.PositionsOrder == PdfOptions.PositionOrders.BottomToTop)
            {
                positions = scene.Positions.OrderByDescending(p => p.Y).ThenBy(p => p.X);
            }
            else if (pdfOptions.PositionsOrder == PdfOptions.PositionOrders.FrontToNearest)
            {
                // Greedy nearest-neighbour walk. points is a lazy projection whose wrappers are
                // recreated on each enumeration, so elements are identified by their Position
                // reference p.p and never by the anonymous wrapper.
                var points = scene.Positions.Select(p => new
                {
                    p,
                    point = new Point(p.X, p.Y)
                });

                // start with the most front left position
                var first = points.Where(p => p.p.Y.DoubleEquals(scene.Positions.Max(q => q.Y)))
                    .MinBy(p => p.p.X).First();
                // The walk starts at the position with the largest Y, taking the leftmost among
                // ties. That start is then dropped from the candidates by reference.
                var remainingPoints = points.Where(p => p.p != first.p);
                var result = first.ElementToList();
                // Each round picks the remaining position closest to any position already chosen.
                // Ties go to the smallest average squared distance to all chosen positions, then
                // the largest Y, then the smallest X. For (0,2), (1,2), (0,0), the walk starts at
                // (0,2), takes (1,2) at squared distance 1, then (0,0).
                while (remainingPoints.Any())
                {
                    // distances of every remaining point to all points already in the result
                    var nearest = remainingPoints.Select(p => new
                    {
                        p,
                        dists = result.Select(r => (r.point - p.point).LengthSquared)
                    }).Select(d => new
                    {
                        d.p,
                        d.dists,
                        minDist = d.dists.Min()
                    });
                    double minDist = nearest.Min(d => d.minDist);
                    var candidates = nearest.Where(d => d.minDist.DoubleEquals(minDist)).Select(d => new
                    {
                        d,
                        avg = d.dists.Average()
                    });
                    double minAvg = candidates.Min(c => c.avg);
                    candidates = candidates.Where(c => c.avg.DoubleEquals(minAvg));
                    double maxY = candidates.Max(c => c.d.p.p.Y);
                    candidates = candidates.Where(c => c.d.p.p.Y.DoubleEquals(maxY));
                    var next = candidates.MinBy(c => c.d.p.p.X).First();
                    result.Add(next.d.p);
                    // next is declared inside the loop body, so each added Where filter captures
                    // its own value. The chain of filters grows by one per round until no position
                    // remains.
                    remainingPoints = remainingPoints.Where(p => p.p != next.d.p.p);
                }
                positions = result.Select(r => r.p);
            }
            else if (pdfOptions.PositionsOrder == PdfOptions.PositionOrders.FromImageMid)
            {
                // FromImageMid sorts by squared distance from the centroid of all positions,
                // nearest first, with ties broken by larger Y and then smaller X. For (0,0),
                // (2,0), (1,3) the centroid is (1,1): the first two lie at distance 2 and are
                // ordered by X, and (1,3) at 4 comes last.
                Point mid = new Point(scene.Positions.Average(p => p.X), scene.Positions.Average(p => p.Y));
                positions = scene.Positions.OrderBy(p => ((new Point(p.X, p.Y) - mid)).LengthSquared).ThenByDescending(p => p.Y).ThenBy(p => p.X);
            }
            else if (pdfOptions.PositionsOrder == PdfOptions.PositionOrders.ToImageMid)
            {
                // ToImageMid uses the same centroid and tie rules but puts the farthest positions
                // first.
                Point mid = new Point(scene.Positions.Average(p => p.X), scene.Positions.Average(p => p.Y));
                positions = scene.Positions.OrderByDescending(p => ((new Point(p.X, p.Y) - mid)).LengthSquared).ThenByDescending(p => p.Y).ThenBy(p => p.X);
            }

            return positions;
        }
        #endregion
    }
}
