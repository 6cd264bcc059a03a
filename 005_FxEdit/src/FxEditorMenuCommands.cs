using ICSharpCode.Core;
using FBeditor.Base.Gui;

namespace FxEdit
{	
	/// <summary>
	/// Will show the PadViewContent, creates it if necessary
	/// </summary>
	public class ViewPointsPadMenuCommand : AbstractMenuCommand
	{
		public override void Run()
		{
			// This activates the shared PointsPad singleton, so repeated runs reuse the same pad.
			Workbench.Instance.WorkbenchLayout.ActivatePad(PointsPad.Instance);
		}
	}
	
	/// <summary>
    /// Will show the PadViewContent, creates it if necessary
    /// </summary>
	public class ViewPropertyPadMenuCommand : AbstractMenuCommand
	{
		public override void Run()
		{
			// This activates the shared PropertyPad singleton, so repeated runs reuse the same
			// pad.
			Workbench.Instance.WorkbenchLayout.ActivatePad(PropertyPad.Instance);
		}
	}
	
}
