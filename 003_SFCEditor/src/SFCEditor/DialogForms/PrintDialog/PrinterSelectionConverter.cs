/*
 * Gives a property grid a fixed drop-down of the printer names installed on the machine. Unlike
 * the paper and duplex converters, it does not look at the edited object, so the list is the same
 * for any instance.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Printing;

namespace SFCEditor.DialogForms.PrintDialog
{
    /// <summary>
    /// Class for courtesy printer name selecting combobox
    /// </summary>
    public class PrinterSelectionConverter : StringConverter
    {
        public PrinterSelectionConverter() : base() { }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive means only names that are in the list can be chosen.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            Collection<String> printerNames = new Collection<String>();
            PrinterSettings.StringCollection names = PrinterSettings.InstalledPrinters;
            // If InstalledPrinters returns null, the drop-down is empty.
            if (names != null)
            {
                foreach (string s in names)
                {
                    printerNames.Add(s);
                }
            }
            return new StandardValuesCollection(printerNames);
        }
    }
}
