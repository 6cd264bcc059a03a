/*
 * Acts as a drop-down property editor for a Text shape and hosts the TextBox formatting panel.
 * EditValue loads the shape's label, alignment, colours and font into the panel, shows it and
 * waits until it closes. If the panel closed through OK, GetDataObjectSelected writes the
 * formatting back onto the shape and the edited text becomes the new value. Otherwise the original
 * value is returned and the shape is left untouched. The cancel flag is set by the panel's
 * DialogClosing event with a non-zero code or by an Escape key press.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SFCEditor.UIEditor
{
    public class UIRichTextBox : UITypeEditor
    {
        private bool _escKeyPressed;
        private IWindowsFormsEditorService _editorService = null;

        private readonly TextBox _textBox;

        public UIRichTextBox()
        {
            _textBox = new TextBox();
            _textBox.DialogClosing += _textBox_DialogClosing;
            _textBox.BorderStyle = BorderStyle.None;
            _textBox.PreviewKeyDown += myListBox_PreviewKeyDown;
        }

        /// <summary>
        /// A code of 0 means OK and only closes the drop-down; any other code marks the edit
        /// cancelled before closing, so EditValue returns the old value.
        /// </summary>
        void _textBox_DialogClosing(int msg)
        {
            if (msg == 0)
            {
                _editorService.CloseDropDown();
            }
            else
            {
                _escKeyPressed = true;
                _editorService.CloseDropDown();
            }
        }
        protected TextBox TextBox
        {
            get { return _textBox; }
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
            _textBox.Clear();
            // context.Instance must be a Text, or the cast throws.
            Text stateObject = (Text)context.Instance;
            // When LabelText is null the text stays cleared; the formatting is always this
            // instance's own, so none is left over from the previous edit.
            if (stateObject.LabelText != null)
                _textBox.Text = stateObject.LabelText;
            // Font is set last; its setter reapplies the font to the text already loaded.
            _textBox.Alignment = stateObject.Alignment;
            _textBox.Backcolor = stateObject.BackColor;
            _textBox.Textcolor = stateObject.ForeColor;
            _textBox.Font = stateObject.TextFont;

            // Restores the panel's size before each showing.
            _textBox.Size = new System.Drawing.Size(457, 276);
        }

        /// <summary>
        /// Writes the panel's colours, alignment and font directly onto the Text instance, and
        /// returns only the text as the edited property's value.
        /// </summary>
        protected object GetDataObjectSelected(ITypeDescriptorContext context)
        {
            (context.Instance as Text).BackColor = this.TextBox.Backcolor;
            (context.Instance as Text).Alignment = this.TextBox.Alignment;
            (context.Instance as Text).ForeColor = this.TextBox.Textcolor;
            (context.Instance as Text).TextFont = this.TextBox.Font;
            return this.TextBox.Text;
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

                    // Cleared after loading and before DropDownControl, which returns once the
                    // panel closes the drop-down.
                    _escKeyPressed = false;

                    _editorService.DropDownControl(_textBox);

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
