/*
 * Collects the printer and page choices for printing a chart and keeps them in step. The
 * PrinterSettings and PageSettings objects are not XML-serialised, so the printer, paper, source,
 * resolution and orientation are saved as plain values. These are written back through setters
 * that update those objects. Margins are kept apart and copied into the page each time
 * PageSettings is read. The remaining properties are plain values, shown with their categories and
 * descriptions in a property grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml.Serialization;

namespace SFCEditor.DialogForms.PrintDialog
{
    /// <summary>
    /// How a chart is printed: the printer and page (shown in the print dialog's property grid),
    /// the margins, scaling and centring, the legend and the date in the footer.
    /// </summary>
    [Serializable]
    public class PrintSettings
    {
        private PrinterSettings printerSettings = new PrinterSettings();
        private PageSettings pageSettings;
        /// <summary>
        /// Half an inch on each side by default.
        /// </summary>
        private Margins margins = new Margins(50, 50, 50, 50);

        /// <summary>Set once the shapes have been scaled to fit the page.</summary>
        [XmlIgnore]
        public bool _fit;

        /// <summary>
        /// The page starts from a fresh PrinterSettings, that is, the system default printer.
        /// </summary>
        public PrintSettings()
        {
            pageSettings = new PageSettings(printerSettings);
            HeaderText = string.Empty;
            ScaleFactor = 1;
            DateFont = new Font("Arial", 8);
            DateColor = Color.Black;
        }

        /// <summary>
        /// Hidden from the grid and from XML; the printer is saved through SelectedPrinter instead.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public PrinterSettings PrinterSettings
        {
            get { return printerSettings; }
            set { printerSettings = value; }
        }

        /// <summary>The page, with these settings' margins.</summary>
        [XmlIgnore, Browsable(false)]
        public PageSettings PageSettings
        {
            get
            {
                // Margins set through the Margins property reach the page only here, so callers
                // must read PageSettings after changing them.
                pageSettings.Margins = margins;
                return pageSettings;
            }
            set { pageSettings = value; }
        }

        [Category("Page"), Description("Page margins in hundredths of an inch.")]
        [TypeConverter(typeof(MarginsConverter))]
        public Margins Margins
        {
            get { return margins; }
            set { margins = value; }
        }

        [Category("Printer"), Description("The printer.")]
        [TypeConverter(typeof(PrinterSelectionConverter))]
        public string SelectedPrinter
        {
            get { return printerSettings.PrinterName; }
            set
            {
                printerSettings.PrinterName = value;
                // Re-links the page to the updated printer settings.
                pageSettings.PrinterSettings = printerSettings;
            }
        }

        /// <summary>The system's default printer; empty when there is no printer.</summary>
        [XmlIgnore, Browsable(false)]
        public string DefaultPrinter
        {
            get
            {
                // A new PrinterSettings refers to the system default printer. IsValid is false
                // when that printer cannot be used, for example when none is installed.
                PrinterSettings ps = new PrinterSettings();
                return ps.IsValid ? ps.PrinterName : string.Empty;
            }
        }

        [Category("Page"), Description("Paper size.")]
        [TypeConverter(typeof(PaperKindSelectionConverter))]
        public PaperKind PaperKind
        {
            get { return pageSettings.PaperSize.Kind; }
            set
            {
                // Looks the kind up in the current printer's list, so SelectedPrinter should be
                // set first. With no match the paper is left unchanged; with several matches the
                // last one wins.
                foreach (PaperSize size in printerSettings.PaperSizes)
                    if (size.Kind == value)
                        pageSettings.PaperSize = size;
            }
        }

        [Category("Printer"), Description("Paper source.")]
        [TypeConverter(typeof(PaperSourceKindSelectionConverter))]
        public PaperSourceKind PaperSource
        {
            get { return pageSettings.PaperSource.Kind; }
            set
            {
                // Same lookup as PaperKind, over the printer's paper sources.
                foreach (PaperSource source in printerSettings.PaperSources)
                    if (source.Kind == value)
                        pageSettings.PaperSource = source;
            }
        }

        [Category("Printer"), Description("Print resolution.")]
        [TypeConverter(typeof(PrinterResolutionKindSelectionConverter))]
        public PrinterResolutionKind Resolution
        {
            get { return pageSettings.PrinterResolution.Kind; }
            set
            {
                // Same lookup again, over the printer's resolutions; a kind the printer lacks is
                // ignored.
                foreach (PrinterResolution resolution in printerSettings.PrinterResolutions)
                    if (resolution.Kind == value)
                        pageSettings.PrinterResolution = resolution;
            }
        }

        [Category("Printer"), Description("Printing on both sides of the paper.")]
        [TypeConverter(typeof(DuplexKindSelectionConverter))]
        public string Duplex
        {
            get { return printerSettings.Duplex.ToString(); }
            // Enum.Parse throws for a name that is not a Duplex member.
            set { printerSettings.Duplex = (Duplex)Enum.Parse(typeof(Duplex), value); }
        }

        [Category("Page"), Description("Page orientation.")]
        public PageOrientation Orientation
        {
            get { return pageSettings.Landscape ? PageOrientation.LANDSCAPE : PageOrientation.PORTRAIT; }
            // Any value other than LANDSCAPE gives portrait.
            set { pageSettings.Landscape = value == PageOrientation.LANDSCAPE; }
        }

        [Category("Chart"), Description("Scales the chart to fit one page.")]
        public bool StretchToFit { get; set; }

        [Category("Chart"), Description("Adds a page listing the items with a name or a description.")]
        public bool PrintLegend { get; set; }

        [Category("Page"), Description("Places the origin of the page at its margins.")]
        public bool OriginAtMargins { get; set; }

        [Category("Chart"), Description("Centres the chart horizontally on the page.")]
        public bool HorizontalCenter { get; set; }

        [Category("Chart"), Description("Centres the chart vertically on the page.")]
        public bool VerticalCenter { get; set; }

        [Category("Chart"), Description("Overlap of neighbouring pages.")]
        public int OverlapArea { get; set; }

        /// <summary>
        /// Read-only in the grid only; code can still set it.
        /// </summary>
        [Category("Chart"), Description("Scale of the printed chart."), ReadOnly(true)]
        public float ScaleFactor { get; set; }

        [Category("Chart"), Description("Title of the print job."), DefaultValue("")]
        public string HeaderText { get; set; }

        /// <summary>
        /// Page counts are neither saved nor editable in the grid.
        /// </summary>
        [XmlIgnore, Category("Pages"), ReadOnly(true)]
        public int TotalPages { get; set; }

        [XmlIgnore, Category("Pages"), ReadOnly(true)]
        public int CurrentPage { get; set; }

        /// <summary>
        /// Fonts and colours are not XML-serialised, so after loading they keep the constructor's
        /// Arial 8 and black.
        /// </summary>
        [XmlIgnore, Category("Footer"), Description("Font of the date and the page number.")]
        public Font DateFont { get; set; }

        [XmlIgnore, Category("Footer"), Description("Colour of the date and the page number.")]
        public Color DateColor { get; set; }

        public string FormatDateTime(DateTime dateTime)
        {
            // The g format is the current culture's short date followed by the short time.
            return dateTime.ToString("g");
        }
    }
}
