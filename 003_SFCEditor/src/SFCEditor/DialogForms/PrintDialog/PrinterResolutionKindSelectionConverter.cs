using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing.Printing;

namespace SFCEditor.DialogForms.PrintDialog
{
	/// <summary>
	/// Represents the PrinterResolution converter.
	/// </summary>
	public class PrinterResolutionKindSelectionConverter : StringConverter
	{
		#region Constructors and Destructor

		/// <summary>
		/// Instantiates a new instance of the PrinterResolutionKindSelectionConverter converter class.
		/// </summary>
		public PrinterResolutionKindSelectionConverter()
		{
		}

		#endregion

		#region Private Methods, Properties, Indexers and Operators

		/// <summary>
		/// Gets a value whether the type is stand alone.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>A value whether the type is stand alone.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Enables the drop-down list in the property grid.
			return true;
		}

		/// <summary>
		/// Exclusive, so only listed resolutions can be chosen and typed text is rejected.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Gets the standard value collection.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>The standard value collection.</returns>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Helper collection.
			Collection<PrinterResolutionKind> paperSources = new Collection<PrinterResolutionKind>();

			// Get the print settings.
			PrintSettings printSettings = context.Instance as PrintSettings;
			// Without a PrintSettings instance the list is returned empty.
			if (printSettings != null)
			{
				foreach (PrinterResolution printerResolution in printSettings.PrinterSettings.PrinterResolutions)
				{
					// Every custom resolution reports the same Custom kind, so such entries are
					// skipped; other kinds are added as reported, without removing repeats.
					if (printerResolution.Kind != PrinterResolutionKind.Custom)
					{
						paperSources.Add(printerResolution.Kind);
					}
				}
			}

			// Return the standard values.
			return new StandardValuesCollection(paperSources);
		}

		#endregion
	}
}
