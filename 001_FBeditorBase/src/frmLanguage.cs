/*
 * Lists the languages from LanguageService as icon items so the user can pick one; OK finds the
 * language whose name matches the selected item, sets ResourceService.Language to its code and
 * hides the form, while Storno disposes it.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.Core;
using FBeditor.Base.Gui;

namespace FBeditor.Base
{
	public partial class frmLanguage : Form
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="frmLanguage"/> class.
		/// </summary>
        public frmLanguage()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			lstvLng.LargeImageList = LanguageService.LanguageImageList;
			lstvLng.Sorting = SortOrder.Ascending;
			// With one-click activation a single click raises ItemActivate, which shows the prompt
			// label.
			lstvLng.Activation = ItemActivation.OneClick;
					
			lstvLng.Anchor = AnchorStyles.Top | 
 				AnchorStyles.Left | AnchorStyles.Right;

			foreach (Language l in LanguageService.Languages) {
				// Item text is the language name and subitem 1 is its code, the layout
				// SelectedCulture reads.
				lstvLng.Items.Add(new ListViewItem(new string[] {l.Name, l.Code}, l.ImageIndex));
			}
			
			lblLng.Text = ResourceService.GetString("Global.ActualLng") + " " + ResourceService.Language;
			lblHelp.Text = ResourceService.GetString("LngForm.Help");
		}

        void frmLanguage_Paint(object sender, PaintEventArgs e)
        {
            this.BackColor = Workbench.Instance.BackgroundPanelColor;
        }

		void btnStorno_Click(object sender, EventArgs e)
		{
			// Disposing rather than hiding means the form cannot be shown again.
			Dispose();
		}
		
		void btnOK_Click(object sender, EventArgs e)
		{
			foreach (Language l in LanguageService.Languages) {
				// If nothing is selected or no name matches, the language stays unchanged.
				if (lstvLng.SelectedItems.Count > 0 && l.Name == lstvLng.SelectedItems[0].Text) {
					ResourceService.Language = l.Code;
					break;
				}
			}
			Hide();
		}
		
		private string SelectedCulture {
			get {
				if (lstvLng.SelectedItems.Count > 0 ) {
					return lstvLng.SelectedItems[0].SubItems[1].Text;
				}
				return null;
			}
		}
		
		private string SelectedCountry {
			get {
				if (lstvLng.SelectedItems.Count > 0 ) {
					return lstvLng.SelectedItems[0].Text;
				}
				return null;
			}
		}
		
		void lstvLng_ItemActivate(object sender, EventArgs e)
		{
			lblChoose.Visible = true;
			lblChoose.Text = ResourceService.GetString("LngForm.SetLng") + " " +  this.SelectedCountry;
		}
	}
}
