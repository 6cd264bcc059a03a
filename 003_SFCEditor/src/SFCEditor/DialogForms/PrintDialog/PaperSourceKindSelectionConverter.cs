using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Drawing.Printing;

namespace SFCEditor.DialogForms.PrintDialog
{
	/// <summary>
	/// Represents the PaperSource converter.
	/// </summary>
	public class PaperSourceKindSelectionConverter : StringConverter
	{
		#region Constructors and Destructor

		/// <summary>
		/// Instantiates a new instance of the PaperSourceKindSelectionConverter converter class.
		/// </summary>
		public PaperSourceKindSelectionConverter()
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
			return true;
		}

		/// <summary>
		/// Exclusive, so the grid offers only the listed trays and rejects typed text.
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
			Collection<PaperSourceKind> paperSources = new Collection<PaperSourceKind>();

			// Get the print settings.
			PrintSettings printSettings = context.Instance as PrintSettings;
			// When the edited object is not a PrintSettings, the list stays empty rather than
			// failing.
			if (printSettings != null)
			{
				foreach (PaperSource paperSource in printSettings.PrinterSettings.PaperSources)
				{
					// Custom sources all share one Kind, so listing them by kind could not tell
					// them apart; they are left out.
					if (paperSource.Kind != PaperSourceKind.Custom)
					{
						paperSources.Add(paperSource.Kind);
					}
				}
			}

			// Return the standard values.
			return new StandardValuesCollection(paperSources);
		}

		#endregion
	}
}
