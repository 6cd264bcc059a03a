using System;
using System.Drawing;
using System.Drawing.Printing;

namespace SFCEditor.DialogForms.PrintDialog
{
    [Serializable]
    public class PrintSettings
    {
        public bool _fit;
        public PrinterSettings PrinterSettings = new PrinterSettings();
        public PageSettings PageSettings = new PageSettings();
        public Margins Margins = new Margins();
        public float ScaleFactor = 1;
        public bool StretchToFit, PrintLegend, OriginAtMargins, HorizontalCenter, VerticalCenter;
        public int OverlapArea, TotalPages, CurrentPage;
        public Font DateFont = SystemFonts.DefaultFont;
        public Color DateColor;
        public string HeaderText, SelectedPrinter, DefaultPrinter;
        public string FormatDateTime(DateTime d) { return d.ToString(); }
    }
}
