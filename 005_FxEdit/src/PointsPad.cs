/*
 * Shows the current data object's point list in an editable grid inside a pad and keeps grid and
 * data in step in both directions. The grid is bound through a BindingSource to the Cusps list of
 * FxData.Instance.DataPoints. The data's add, edit and delete events rebind the grid, and cell
 * edits go back through EditCusp once the grid has finished editing. Selection flows both ways
 * through one handler, where _isInside and temporary unsubscribing stop each side from echoing the
 * other. A settings object holds the decimal-place count, stores it as a property and restyles the
 * grid.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using FBeditor.Base.Gui;
using ICSharpCode.Core;

namespace FxEdit
{
    public class PointsPad : AbstractPadContent, IHasPropertyContainer
    {
        /// <summary>
        /// Holds the most recently constructed pad; PointsPadSettings.DecimalPlaces restyles the
        /// grid through it.
        /// </summary>
        private static PointsPad _instance;
        public static PointsPad Instance
        {
            get { return _instance; }
        }

        PointsPadSettings _padSettings = new PointsPadSettings();
        private PropertyContainer propertyContainer = new PropertyContainer();
        private Panel _panel;
        private BindingSource _bSource;
        private DataGridView _dgw;
        private Icon _icon;
        /// <summary>
        /// _deletedInGrid marks a delete started from the grid, so the following delete event does not
        /// rebind it; _isInside blocks selection feedback loops between grid and data.
        /// </summary>
        private bool _deletedInGrid = false, _isInside = false;

        /// <summary>
        /// The order of steps matters here: the first FxData_NewInstance call runs while _dgw is
        /// still null, so it only subscribes to data events, and the grid is bound afterwards by
        /// the explicit MakeBindings call.
        /// </summary>
        public PointsPad(string name)
        {
            _instance = this;
            this.Name = name;
            FBeditor.Base.Gui.Workbench.Instance.ActiveContentChanged += new EventHandler(ActiveContentChanged);
            FxData.NewInstance += new EventHandler(FxData_NewInstance);
            FxData_NewInstance(this, EventArgs.Empty);

            _icon = ResourceService.GetIcon("Icons_32x32_Graph");

            _panel = new Panel();
            _panel.BackColor = Workbench.Instance.BackgroundPanelColor;

            _dgw = new DataGridView();
            MakeBindings();
            _dgw.Dock = DockStyle.Fill;
            _dgw.RowTemplate.Height = 22;
            // Under Mono the grid's new-row placeholder turns every point added from the chart into
            // an extra NaN point (CurrencyManager.AddNew), so points are added from the chart only.
            _dgw.AllowUserToAddRows = false;
            _dgw.RowHeadersWidth = 10;
            _dgw.AutoGenerateColumns = true;
            _dgw.MultiSelect = true;
            _dgw.BackgroundColor = Color.White;
            _dgw.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _dgw.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            _dgw.Resize += new EventHandler(_dgw_Resize);
            _dgw.CellValueChanged += new DataGridViewCellEventHandler(_dgw_CellValueChanged);
            _dgw.CellValidating += new DataGridViewCellValidatingEventHandler(_dgw_CellValidating);
            _dgw.RowsRemoved += new DataGridViewRowsRemovedEventHandler(_dgw_RowsRemoved);
            _dgw.SelectionChanged += new EventHandler(_dgw_SelectionChanged);

            _panel.Controls.Add(_dgw);

            // This must follow the grid's creation, because SetStyleCell changes _dgw's own
            // default style; without a stored value, 4 decimal places are used.
            SetStyleCell(PropertyService.Get<int>("FxEdit.PointsPad.DecimalPlace", 4));

            // A language change reuses the active-content handler, so the settings object is
            // assigned to the property container again.
            ResourceService.LanguageChanged += new EventHandler(ActiveContentChanged);
            PropertyPad.PropertyValueChanged += new PropertyValueChangedEventHandler(PropertyPad_PropertyValueChanged);
        }

        /// <summary>
        /// Creates a new BindingSource on each call, so rebinding after a new data object replaces
        /// the old source rather than reusing it.
        /// </summary>
        public new void MakeBindings()
        {
            _bSource = new BindingSource();
            _bSource.DataMember = "Cusps";
            _bSource.DataSource = FxData.Instance.DataPoints;
            _bSource.AllowNew = true;
            _dgw.DataSource = _bSource;
        }

        /// <summary>
        /// Acts only while this pad's container is the active one, and only when DecimalPlaces
        /// really changed; the settings setter then stores the value and restyles the grid.
        /// </summary>
        private void PropertyPad_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (e.ChangedItem == null || e.OldValue == null)
                return;

            if (!propertyContainer.IsActivePropertyContainer)
                return;

            if (e.ChangedItem.GridItemType == GridItemType.Property && e.ChangedItem.PropertyDescriptor.Name == "DecimalPlaces"
                 && !e.OldValue.Equals(e.ChangedItem.Value))
            {
                this._padSettings.DecimalPlaces = (int)e.ChangedItem.Value;
            }
        }

        private void ActiveContentChanged(object sender, EventArgs e)
        {
            if (Workbench.Instance.ActiveContent == this)
                propertyContainer.SelectedObject = _padSettings;
        }
        /// <summary>
        /// Serves two sources: the grid's SelectionChanged, where the sender is the DataGridView,
        /// and the data's SelectCuspEvent, where it is not. _isInside is cleared at the end in both
        /// cases.
        /// </summary>
        private void _dgw_SelectionChanged(object sender, EventArgs e)
        {
            if (sender is DataGridView && !_isInside)
            {
                // Detached while SelectCuspsByIndex runs, so the selection event raised by the
                // data does not come back into this handler.
                FxData.Instance.DataPoints.SelectCuspEvent -= new EventHandler(_dgw_SelectionChanged);
                _isInside = true;
                // Row indexes match positions in the bound Cusps list, which SelectCuspsByIndex
                // receives.
                int[] indexes = new int[_dgw.SelectedRows.Count];
                for (int i = 0; i < indexes.Length; i++)
                {
                    indexes[i] = _dgw.SelectedRows[i].Index;
                }
                FxData.Instance.DataPoints.SelectCuspsByIndex(indexes);
                FxData.Instance.DataPoints.SelectCuspEvent += new EventHandler(_dgw_SelectionChanged);
            }
            else if (!_isInside)
            {
                _isInside = true;
                SelectByData();
            }
            _isInside = false;
        }

        /// <summary>
        /// Detaches the grid's selection handler while it clears and sets rows, so these changes
        /// are not sent back to the data.
        /// </summary>
        private void SelectByData()
        {
            _dgw.SelectionChanged -= new EventHandler(_dgw_SelectionChanged);
            foreach (DataGridViewRow item in _dgw.SelectedRows)
            {
                item.Selected = false;
            }
            if (FxData.Instance.DataPoints.SelectedCusps.Count > 0)
            {
                for (int si = 0; si < FxData.Instance.DataPoints.SelectedCusps.Count; si++)
                {
                    // Each selected cusp selects only the first row whose X and Y are exactly
                    // equal, so a duplicated point marks one row.
                    foreach (DataGridViewRow item in _dgw.Rows)
                    {
                        // The casts unbox the cell values as double, and rows with empty cells are
                        // skipped.
                        if (item.Cells["X"].Value != null && (double)(item.Cells["X"].Value) == FxData.Instance.DataPoints.SelectedCusps[si].X
                            && item.Cells["Y"].Value != null && (double)(item.Cells["Y"].Value) == FxData.Instance.DataPoints.SelectedCusps[si].Y)
                        {
                            item.Selected = true;
                            break;
                        }
                    }
                }
            }
            _dgw.SelectionChanged += new EventHandler(_dgw_SelectionChanged);
        }
        /// <summary>
        /// Raises the data's delete event so that other listeners refresh; DeletePoints sees the
        /// flag and skips rebinding rows the grid has already removed.
        /// </summary>
        private void _dgw_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            _deletedInGrid = true;
            FxData.Instance.DataPoints.DeleteCuspEventMethod();
        }

        private void _dgw_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Leaves without applying anything if any cell in the current row formats as NaN.
            if (_dgw.CurrentRow != null)
            {
                foreach (DataGridViewCell item in _dgw.CurrentRow.Cells)
                {
                    if (System.Double.IsNaN(Convert.ToDouble(item.FormattedValue.ToString())))
                    {
                        return;
                    }
                }

                // Applied once the grid has ended the edit: a rebinding while Mono's grid commits it
                // commits it again, into whatever row then stands there, without end.
                int row = e.RowIndex;
                // Row index and values are captured now, so the queued EditCusp uses them even if
                // the current row changes before it runs; cells 0 and 1 are taken as X and Y.
                double x = (double)_dgw.CurrentRow.Cells[0].Value, y = (double)_dgw.CurrentRow.Cells[1].Value;
                _dgw.BeginInvoke((MethodInvoker)delegate { FxData.Instance.DataPoints.EditCusp(row, x, y); });
            }
        }

        private void _dgw_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // A NaN is refused before the grid writes it into the point.
            double value;
            // Text that does not parse is not cancelled here and is left to the grid's own
            // conversion.
            e.Cancel = double.TryParse(Convert.ToString(e.FormattedValue), out value) && double.IsNaN(value);
        }

        private void _dgw_Resize(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn item in _dgw.Columns)
            {
                // Each column gets half the grid width minus 0.6 of the row-header width; for
                // example, a grid 300 wide with headers 10 wide gives 150 - 6 = 144.
                item.Width = (int)(0.5 * _dgw.Width - 0.6 * _dgw.RowHeadersWidth);
            }
        }
        private void FxData_NewInstance(object sender, EventArgs e)
        {
            // Subscribes to each new data object; handlers on an earlier object are not removed.
            // A closed pad stays subscribed to NewInstance and must not take the new data's events.
            if (_dgw != null && _dgw.IsDisposed)
                return;
            FxData.Instance.DataPoints.AddCuspEvent += new EventHandler(AddPoint);
            FxData.Instance.DataPoints.EditCuspEvent += new EventHandler(EditPoint);
            FxData.Instance.DataPoints.DeleteCuspEvent += new EventHandler(DeletePoints);
            FxData.Instance.DataPoints.SelectCuspEvent += new EventHandler(_dgw_SelectionChanged);
            // Rebinds only on later calls, once the constructor has created both the grid and the
            // source, so the grid moves to the new data object.
            if (_dgw != null && _bSource != null)
            {
                MakeBindings();
            }
        }
        private void SetStyleCell(int decPlaces)
        {
            // The grid's own default style is changed, so it keeps its font (Mono does not fill in
            // a missing one). Grid shows numbers with the chosen count of decimal places, for
            // example N4.
            DataGridViewCellStyle style = _dgw.DefaultCellStyle;
            style.Format = "N" + decPlaces;
            style.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Skipped while a selection sync is in progress; ResetBindings(false) rereads list values
        /// without rebuilding columns.
        /// </summary>
        private void AddPoint(object sender, EventArgs e)
        {
            if (!_isInside)
            {
                _bSource.ResetBindings(false);
            }
        }

        private void EditPoint(object sender, EventArgs e)
        {
            if (_isInside)
                return;
            // Kept detached during the rebinding so that selection changes it causes do not reach
            // the data; SelectByData reattaches the handler once.
            _dgw.SelectionChanged -= new EventHandler(_dgw_SelectionChanged);
            _bSource.ResetBindings(false);
            SelectByData();
        }

        /// <summary>
        /// A delete made from the data side rebinds and repaints the grid. A delete started in the
        /// grid only clears the flag, because its rows are already gone.
        /// </summary>
        private void DeletePoints(object sender, EventArgs e)
        {
            if (!_deletedInGrid)
            {
                _bSource.ResetBindings(false);
                _dgw.Invalidate();
                return;
            }
            _deletedInGrid = false;

        }

        public PropertyContainer PropertyContainer
        {
            get { return propertyContainer; }
        }

        public override Control Control
        {
            get { return _panel; }
        }
        /// <summary>
        /// Always read from resources; the setter ignores its value.
        /// </summary>
        public override string Title
        {
            get { return ResourceService.GetString("FxEdit.PointsPad.Title"); }
            set { }
        }
        public override Icon Icon
        {
            get { return _icon; }
        }
        public PointsPad.PointsPadSettings Settings
        {
            get { return _padSettings; }
        }

        public class PointsPadSettings : GlobalizedObject
        {
            int _decimalPalce;

            [GlobalizedCategory("FxEdit.DecimalPlaces.Category")]
            [GlobalizedProperty("FxEdit.DecimalPlaces", Description = "FxEdit.DecimalPlaces.Description")]
            public int DecimalPlaces
            {
                get
                {
                    return _decimalPalce;
                }
                // Stores the value under the same key the constructor reads, and restyles the grid
                // of the pad held in PointsPad.Instance.
                set
                {
                    _decimalPalce = value;
                    PropertyService.Set("FxEdit.PointsPad.DecimalPlace", value);
                    PointsPad.Instance.SetStyleCell(value);
                }
            }
            /// <summary>
            /// Reads the stored value, defaulting to 4, and sets the field directly, so building
            /// the object does not restyle any grid.
            /// </summary>
            public PointsPadSettings()
            {
                _decimalPalce = PropertyService.Get<int>("FxEdit.PointsPad.DecimalPlace", 4);
            }

        }
    }
}
