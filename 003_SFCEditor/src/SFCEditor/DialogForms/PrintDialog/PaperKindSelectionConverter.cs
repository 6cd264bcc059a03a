/*
 * Gives a property grid a fixed drop-down of paper kinds that the edited object's printer reports.
 * If the object being edited is no PrintSettings, the list is empty. The items are PaperKind
 * values, not strings, even though the class derives from StringConverter.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Printing;

namespace SFCEditor.DialogForms.PrintDialog
{
    /// <summary>
    /// Class for courtesy size of paper selecting combobox
    /// </summary>
    public class PaperKindSelectionConverter : StringConverter
    {
        public PaperKindSelectionConverter() : base() { }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive means the user cannot enter a paper kind that is not in the list.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            Collection<PaperKind> paperKinds = new Collection<PaperKind>();
            PrintSettings ps = context.Instance as PrintSettings;
            if (ps != null)
            {
                foreach (PaperSize paperSize in ps.PrinterSettings.PaperSizes)
                {
                    // Custom sizes have no named kind of their own, so they are left out of the
                    // list.
                    if (paperSize.Kind != PaperKind.Custom)
                    {
                        paperKinds.Add(paperSize.Kind);
                    }
                }
            }
            return new StandardValuesCollection(paperKinds);

        }

    }
}
