/*
 * Acts as a drop-down property editor for a Goto's destination, offering the Step shapes in its
 * DestinationShape list plus a "<None>" entry that yields null. EditValue fills the list, shows it
 * through the editor service and waits until the drop-down closes. A click closes the list and the
 * selection becomes the new value. Escape sets a flag, so the old value is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace SFCEditor.UIEditor
{
    public class UIListBoxItem : UITypeEditor
    {
        /// <summary>
        /// Placeholder shown first in the list; choosing it returns null.
        /// </summary>
        private const string StrNone = @"<None>";
        private List<Shape> _dataList;
        private bool _escKeyPressed;
        private IWindowsFormsEditorService _editorService = null;

        private readonly ListBox _listBox;

        public UIListBoxItem()
        {
            _listBox = new ListBox();
            _listBox.BorderStyle = BorderStyle.None;
            _listBox.Click += myListBox_Click;
            _listBox.PreviewKeyDown += myListBox_PreviewKeyDown;
        }
        protected ListBox ListBox
        {
            get { return _listBox; }
        }
        protected List<Shape> DataList
        {
            get
            {
                return _dataList;
            }

            set
            {
                _dataList = value;
            }
        }

        public void CloseDropDownWindow()
        {
            if (_editorService != null)
            {
                _editorService.CloseDropDown();
            }
        }

        private void PopulateListBox(ITypeDescriptorContext context, Object currentValue)
        {
            _listBox.Items.Clear();
            // context.Instance must be a Goto, or the cast throws.
            Goto stateObject = (Goto)context.Instance;

            _dataList = stateObject.DestinationShape;

            // When the list is null the box stays empty, without even the placeholder.
            if (_dataList != null)
            {
                _listBox.Items.Add(StrNone);
                foreach (Shape param in _dataList)
                {
                    // Only Step shapes are listed; other shapes are skipped.
                    if (param is Step)
                    {
                        _listBox.Items.Add(param);
                    }
                }
                if (currentValue != null)
                {
                    // Preselects the current value when it is among the listed items.
                    _listBox.SelectedItem = currentValue;
                }
            }

            // Sizes the drop-down to fit its items.
            _listBox.Height = _listBox.PreferredHeight;
        }

        protected object GetDataObjectSelected(ITypeDescriptorContext context)
        {
            object selected = ListBox.SelectedItem;
            if (selected is string && selected.Equals(StrNone))
            {
                return null;
            }
            return selected;
        }

        private void myListBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                _escKeyPressed = true;
            }
        }
        private void myListBox_Click(object sender, EventArgs e)
        {
            CloseDropDownWindow();
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null &&
                provider != null)
            {
                _editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

                if (_editorService != null)
                {
                    PopulateListBox(context, value);

                    // Reset before each showing because the editor instance and its flag are
                    // reused across edits; DropDownControl returns only after the drop-down
                    // closes.
                    _escKeyPressed = false;

                    _editorService.DropDownControl(_listBox);

                    if (!_escKeyPressed)
                    {
                        return GetDataObjectSelected(context);
                    }
                }
            }
            return value;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
