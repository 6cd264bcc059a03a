/*
 * Tab control over the U, V and Y grids. While a grid has lockEditMode set, it forces the
 * selection back to that grid's tab, so the user cannot leave an invalid or unfinished edit.
 */
using System;
using System.Windows.Forms;

namespace FuzzyGen
{
	internal class MyTabControl:TabControl
	{
		#region Variables
		MyDataGridView dgU,dgV,dgY;
		#endregion
		#region Constructors
		public MyTabControl()
		{
		}
		public MyTabControl(ref MyDataGridView dgU,ref MyDataGridView dgV,ref MyDataGridView dgY)
		{
			this.dgU=dgU;
			this.dgV=dgV;
			this.dgY=dgY;
		}
		#endregion
		#region EventHandlers
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// If several grids are locked, the last assignment wins, so Y's tab takes precedence.
			if(dgU.lockEditMode||dgV.lockEditMode||dgY.lockEditMode)
			{
				if(dgU.lockEditMode)
					SelectedIndex=0;
				if(dgV.lockEditMode)
					SelectedIndex=1;
				if(dgY.lockEditMode)
					SelectedIndex=2;
			}
			else
				base.OnSelectedIndexChanged (e);
		}
		#endregion
	}
}
