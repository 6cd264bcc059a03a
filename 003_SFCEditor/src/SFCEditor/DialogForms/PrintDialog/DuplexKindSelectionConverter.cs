/*
 * Gives a property grid a fixed drop-down of duplex mode names for the PrintSettings object being
 * edited. Because the values are exclusive, the user can only pick from this list. The list
 * depends on whether the selected printer can print on both sides.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Printing;

namespace SFCEditor.DialogForms.PrintDialog
{
    /// <summary>
    /// Class for courtesy duplex selecting combobox
    /// </summary>
    public class DuplexKindSelectionConverter : StringConverter
    {
        public DuplexKindSelectionConverter() : base() { }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive means the user cannot type a value that is not in the list.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            Collection<String> duplexKinds = new Collection<String>();
            PrintSettings ps = context.Instance as PrintSettings;
            // When the edited object is no PrintSettings, or its printer cannot duplex, the only
            // choice is "Simplex". Otherwise the list has every Duplex name: Default, Simplex,
            // Horizontal and Vertical.
            if ((ps != null) && (ps.PrinterSettings.CanDuplex))
            {
                foreach (Duplex duplex in Enum.GetValues(typeof(Duplex)))
                {
                    duplexKinds.Add(duplex.ToString());
                }
            }
            else
            {
                duplexKinds.Add("Simplex");
            }
            return new StandardValuesCollection(duplexKinds);

        }
    }
}
