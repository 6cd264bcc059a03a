/*
 * Extends the grid control to edit fuzzy-set rows in grids named dataGrid_U, dataGrid_V and
 * dataGrid_Y. The grid's Name decides which validation rules apply. Each finished edit is checked.
 * A failing cell is painted red, editing is locked to it and the DXView is hidden. A passing cell
 * is restyled, the lock is released and the view is cleared. setData must run first so that bounds
 * matches the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace FuzzyGen
{
	public class MyDataGridView : DataGridView
	{
		#region Variables
		private DXView dxView;
		/// <summary>
		/// selectCell, OnCellBeginEdit and OnCellEndEdit compare a cell's Style to these instances
		/// by reference. Being the same object as styleError is what marks a cell as in error.
		/// </summary>
		private DataGridViewCellStyle styleSelected =new DataGridViewCellStyle();
		private DataGridViewCellStyle styleError =new DataGridViewCellStyle();
		private DataGridViewCellStyle styleDefault =new DataGridViewCellStyle();
		private string decimalCharacter=System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		private FLCUData data;
		/// <summary>
		/// Range of the current grid, picked by setData. The first and last points of U/V rows and
		/// Y column 1 are checked against it.
		/// </summary>
		private Bounds bounds;
		/// <summary>
		/// Stays true while a cell is being edited or holds an invalid value. While it is true,
		/// mouse-down is ignored and other clicks are restricted. MyTabControl also reads it to
		/// keep this grid's tab selected.
		/// </summary>
		public bool lockEditMode=false;
		/// <summary>
		/// Id text captured when an edit starts, unless the Id cell is already in error.
		/// </summary>
		public string historyId;
		#endregion
		#region Constructor
		public MyDataGridView(DXView dxView)
		{
			this.dxView=dxView;
			setCellStyles();
			this.DefaultCellStyle=styleDefault;
			
		}
		#endregion
		#region Methods
		/// <summary>
		/// Any other grid name leaves bounds unchanged.
		/// </summary>
		public void setData(FLCUData dt)
		{
			data=dt;
			if(this.Name=="dataGrid_U")
				bounds=data.Bounds_U;

			if(this.Name=="dataGrid_V")
				bounds=data.Bounds_V;

			if(this.Name=="dataGrid_Y")
				bounds=data.Bounds_Y;
		}
		private void setCellStyles()
		{
			#region DefaultCellStyle
			styleDefault.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			styleDefault.BackColor = SystemColors.ControlLightLight;
			styleDefault.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(238)));
			styleDefault.ForeColor = SystemColors.ControlText;
			styleDefault.NullValue = null;
			styleDefault.SelectionBackColor =  SystemColors.MenuHighlight;
			styleDefault.SelectionForeColor = SystemColors.HighlightText;
			styleDefault.WrapMode=System.Windows.Forms.DataGridViewTriState.False;
			#endregion
			#region SelectedCellStyle
			styleSelected.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			styleSelected.BackColor = Color.LightBlue;
			styleSelected.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(238)));
			styleSelected.ForeColor = SystemColors.ControlText;
			styleSelected.NullValue = null;
			styleSelected.SelectionBackColor = SystemColors.MenuHighlight;
			styleSelected.SelectionForeColor = SystemColors.HighlightText;
			styleSelected.WrapMode=System.Windows.Forms.DataGridViewTriState.False;
			#endregion
			#region ErrorCellStyle
			styleError.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			styleError.BackColor = Color.Red;
			styleError.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(238)));
			styleError.ForeColor = Color.Yellow;
			styleError.NullValue = null;
			styleError.SelectionBackColor = Color.Red;
			styleError.SelectionForeColor = SystemColors.HighlightText;
			styleError.WrapMode=System.Windows.Forms.DataGridViewTriState.False;
			#endregion

		}
		/// <summary>
		/// Restyles every cell. Error cells keep styleError, cells in the row of the first selected
		/// cell get styleSelected, and all others return to styleDefault.
		/// </summary>
		public void selectCell()
		{
			if(this.CurrentCell!=null)
				if(this.SelectedCells.Count>0)
				{
					int rSelected=this.SelectedCells[0].RowIndex;
					
					for(int r=0;r<this.RowCount;r++)
					{
						for(int c=0;c<this.ColumnCount;c++)
						{
							if(this[c,r].Style==styleError)
								this[c,r].Style.ApplyStyle(styleError);
							else
							{
								if(this[c,r].Style!=styleDefault)
									this[c,r].Style=styleDefault;
								if(r==rSelected)
									this[c,r].Style=styleSelected;
							}
						}
					}
				}
		}
		/// <summary>
		/// The id is the point's column. Column 1 must lie between bounds.Min and column 2. Columns
		/// 2 and 3 must lie between their neighbours. Column 4 must lie between column 3 and
		/// bounds.Max. So a valid row is non-decreasing within bounds. Example: in row 0, 0.5, 0.5,
		/// 1, setting column 2 to 0.7 fails because 0.7 &gt; 0.5. On failure the message shows the
		/// allowed range. Any other id returns false.
		/// </summary>
		private bool checkPoints(int id,int r,int c)
		{
			if(id==1)//trapizoidal
			{
				if(float.Parse(this[c,r].Value.ToString())<= float.Parse(this[c+1,r].Value.ToString()) && float.Parse(this[c,r].Value.ToString())>=bounds.Min)
					return true;
				else
				{
					MessageBox.Show(MainForm.GetLocalizedString("MDV.inside2")+bounds.Min+" "+float.Parse(this[c+1,r].Value.ToString())+MainForm.GetLocalizedString("MDV.inside3"), MainForm.GetLocalizedString("MDV.datvalerr"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			if(id==2 || id==3)//bell
			{
				if(float.Parse(this[c,r].Value.ToString())>=float.Parse(this[c-1,r].Value.ToString()) && float.Parse(this[c,r].Value.ToString())<=float.Parse(this[c+1,r].Value.ToString()))
					return true;
				else
				{
					MessageBox.Show(MainForm.GetLocalizedString("MDV.inside2")+float.Parse(this[c-1,r].Value.ToString())+" "+float.Parse(this[c+1,r].Value.ToString())+MainForm.GetLocalizedString("MDV.inside3"), MainForm.GetLocalizedString("MDV.datvalerr"),MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return false;
				}
			}
			if(id==4)//triangular
			{
				if(float.Parse(this[c,r].Value.ToString())>=float.Parse(this[c-1,r].Value.ToString()) && float.Parse(this[c,r].Value.ToString())<=bounds.Max)
					return true;
				else
				{
					MessageBox.Show(MainForm.GetLocalizedString("MDV.inside2")+float.Parse(this[c-1,r].Value.ToString())+" "+bounds.Max+MainForm.GetLocalizedString("MDV.inside3"), MainForm.GetLocalizedString("MDV.datvalerr"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}
			return false;
		}
		/// <summary>
		/// Fails on the first empty Id or on any Id repeated in a later row, comparing each pair
		/// once. Any exception, such as one from a null Id value, is shown and counted as a
		/// failure.
		/// </summary>
		private bool checkID()
		{
			try
			{
				for(int r=0;r<this.RowCount;r++)
				{
					if(this["Id",r].Value.ToString()=="")
					{
						MessageBox.Show(MainForm.GetLocalizedString("MDV.valid"), MainForm.GetLocalizedString("MDV.datvalerr"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
					for(int i=r+1;i<this.RowCount;i++)
					{
						if(this["Id",r].Value.ToString()==this["Id",i].Value.ToString())
						{
							MessageBox.Show(MainForm.GetLocalizedString("MDV.exist"), MainForm.GetLocalizedString("MDV.datvalerr"),MessageBoxButtons.OK, MessageBoxIcon.Warning);

							return false;
						}
					}
				}
				return true;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
				return false;
			}
		}
		#endregion
		#region EventHandlers
		/// <summary>
		/// Handles pressing of Return or Escape Keys
		/// </summary>
		/// <param name="keyData">Key data for the current event</param>
		/// <returns>True if handled, False otherwise</returns>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Modifier bits are masked off, so Shift+Return acts like Return.
			Keys key = keyData & Keys.KeyCode;

			// Return and Escape commit the current edit, and Space goes to the base with its
			// modifiers stripped. Every other dialog key is reported as unhandled.
			if (key == Keys.Return || key == Keys.Escape)
				return EndEdit();
			else if (key == Keys.Space)
				return base.ProcessDialogKey(key);

			return false;
		}
		/// <summary>
		/// Handles pressing of Return key
		/// </summary>
		/// <param name="e">Key data for the current event</param>
		/// <returns>True if handled, false otherwise</returns>
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				BeginEdit(true);
				return true;
			}
			if (e.KeyCode == Keys.Space)
				return base.ProcessDataGridViewKey(e);
			return true;
		}

		protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
		{
			// While locked, mouse-down is dropped, so a press cannot move the selection off the
			// cell being edited or in error.
			if (!lockEditMode)
			{
				base.OnCellMouseDown(e);
			}
		}
		protected override void OnCellClick(DataGridViewCellEventArgs e)
		{
			// While locked, a click that differs in both row and column only ends the edit. A
			// click sharing the current row or column goes to the base.
			if(!lockEditMode)
				base.OnCellClick (e);
			else
				if(e.ColumnIndex!=CurrentCell.ColumnIndex && e.RowIndex!=CurrentCell.RowIndex)
			   {
				EndEdit();
			   }
			    else
				base.OnCellClick (e);
		}
		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			// The lock is set before the base raises its event, so the lock already holds during
			// the edit.
			lockEditMode=true;		
			if(this.Name=="dataGrid_U"||this.Name=="dataGrid_V"||this.Name=="dataGrid_Y")
			{
				if(this["Id",e.RowIndex].Style!=styleError)
				historyId=this["Id",e.RowIndex].Value.ToString();
			}
			base.OnCellBeginEdit (e);
		}

		protected override void OnCurrentCellChanged(EventArgs e)
		{
			// Restyles the rows whenever the current cell moves.
			selectCell();
		}
		/// <summary>
		/// Column 0 is the Id in all three grids. U and V check point columns 1 to 4, and Y checks
		/// columns 1 to 3. The base event is raised only on the success branches.
		/// </summary>
		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			try
			{
				if(this.Name=="dataGrid_U"||this.Name=="dataGrid_V"||this.Name=="dataGrid_Y")
				{
					if(e.ColumnIndex==0)
					{	
						if(!checkID())
						{
							this[e.ColumnIndex,e.RowIndex].Style=styleError;
							// Moves the current cell back to the failing cell so the user stays on
							// it.
							this.CurrentCell=this[e.ColumnIndex,e.RowIndex];
							lockEditMode=true;
							dxView.Visible=false;
						}
						else
						{
							this[e.ColumnIndex,e.RowIndex].Style=styleDefault;
							this.CurrentCell=this[e.ColumnIndex,e.RowIndex];
							lockEditMode=false;
							dxView.ClearDevice();
							base.OnCellEndEdit (e);
						}

					}
				}
				if(this.Name=="dataGrid_U"||this.Name=="dataGrid_V")
				{
					if(e.ColumnIndex>=1 && e.ColumnIndex<=4)
					{
						try
						{
							// The value is parsed only as a test; a failure lands in the catch.
							float.Parse(this[e.ColumnIndex,e.RowIndex].Value.ToString());
						}
						catch
						{
							MessageBox.Show(MainForm.GetLocalizedString("MDV.notvalval"), MainForm.GetLocalizedString("MDV.datvalerr"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
							this[e.ColumnIndex,e.RowIndex].Style=styleError;
							this[e.ColumnIndex,e.RowIndex].Style.ApplyStyle(styleError);
							// A value that is no number is not checked against its neighbours.
							lockEditMode=true;
							dxView.Visible=false;
							return;
						}
						// The column index doubles as the checkPoints id, which is why the column
						// order X1 to X4 matters.
						if(checkPoints(e.ColumnIndex,e.RowIndex,e.ColumnIndex))
						{
							this[e.ColumnIndex,e.RowIndex].Style=styleDefault;
							this.CurrentCell=this[e.ColumnIndex,e.RowIndex];
							lockEditMode=false;
							dxView.ClearDevice();
							base.OnCellEndEdit (e);
						}
						else
						{
							this[e.ColumnIndex,e.RowIndex].Style=styleError;
							lockEditMode=true;
							dxView.Visible=false;
						}
					}
				}
				if(this.Name=="dataGrid_Y")
				{
					if(e.ColumnIndex==1)
					{
						// Output column 1 must be a number within the bounds, inclusive.
						float value;
						// Example: with bounds 0..10, 10 passes but 12 or text fails.
						if(float.TryParse(this[e.ColumnIndex,e.RowIndex].Value.ToString(), out value) && value>=bounds.Min && value<=bounds.Max)
						{
							this[e.ColumnIndex,e.RowIndex].Style=styleDefault;
							this.CurrentCell=this[e.ColumnIndex,e.RowIndex];
							lockEditMode=false;
							dxView.ClearDevice();
							base.OnCellEndEdit (e);
						}
						else
						{
							this[e.ColumnIndex,e.RowIndex].Style=styleError;
							this.CurrentCell=this[e.ColumnIndex,e.RowIndex];
							lockEditMode=true;
							dxView.Visible=false;
							MessageBox.Show(MainForm.GetLocalizedString("MDV.inside1"), MainForm.GetLocalizedString("MDV.datvalerr"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
					if(e.ColumnIndex>=2 && e.ColumnIndex<=3)
					{
						// Columns 2 and 3 must be numbers within 0..100, inclusive.
						float value;
						// Example: 100 passes, but 100.5 or -1 fails.
						if(float.TryParse(this[e.ColumnIndex,e.RowIndex].Value.ToString(), out value) && value>=0 && value<=100)
						{
							this[e.ColumnIndex,e.RowIndex].Style=styleDefault;
							this.CurrentCell=this[e.ColumnIndex,e.RowIndex];
							lockEditMode=false;
							dxView.ClearDevice();
							base.OnCellEndEdit (e);
						}
						else
						{
							this[e.ColumnIndex,e.RowIndex].Style=styleError;
							this.CurrentCell=this[e.ColumnIndex,e.RowIndex];
							lockEditMode=true;
							dxView.Visible=false;
							MessageBox.Show(MainForm.GetLocalizedString("MDV.inside1"), MainForm.GetLocalizedString("MDV.datvalerr"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
						}
					}
				}
			}
			catch(Exception ex)
			{
				// Any exception, for example from a null cell value, is shown as raw text; the
				// cell's style and lock state are left as they were.
				MessageBox.Show(ex.ToString());
			}
		}

		
		
        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
		{
			// Starts editing with the cell's text selected.
			BeginEdit(true);
		}

		/// <summary>
		/// Shows the localized message and discards the rejected editor value. Passing false stops
		/// the base from showing its own dialog.
		/// </summary>
		protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
		{
			MessageBox.Show(MainForm.GetLocalizedString("MDV.notvalval"), MainForm.GetLocalizedString("MDV.datvalerr"),MessageBoxButtons.OK, MessageBoxIcon.Warning);
			RefreshEdit();
			
			base.OnDataError (false, e);
		}
		#endregion

		#region WinFormsCode
		void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
							this.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
							this.ShowRowErrors = false;

			// 
			// MyDataGridView
			// 

			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
