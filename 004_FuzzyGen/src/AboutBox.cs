/*
 * Builds a small fixed dialog in code that reads the executing assembly's product and description
 * attributes and its version, and shows them in a label above an OK button. A missing product
 * falls back to the name FuzzyGen and a missing description to an empty line; the same product
 * name titles the window.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FuzzyGen
{
    /// <summary>
    /// Help > About: product name, version and description of the assembly.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            AssemblyProductAttribute product = (AssemblyProductAttribute)System.Attribute.GetCustomAttribute(asm, typeof(AssemblyProductAttribute));
            AssemblyDescriptionAttribute description = (AssemblyDescriptionAttribute)System.Attribute.GetCustomAttribute(asm, typeof(AssemblyDescriptionAttribute));

            Label text = new Label();
            text.Name = "text";
            text.SetBounds(12, 12, 276, 60);
            text.Text = (product != null ? product.Product : "FuzzyGen") + "\n"
                + "Version " + asm.GetName().Version + "\n"
                + (description != null ? description.Description : "");

            Button ok = new Button();
            ok.Name = "ok";
            ok.Text = "OK";
            // With the form shown through ShowDialog, the OK result closes it, and AcceptButton
            // lets Enter do the same.
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(213, 80, 75, 23);

            Controls.Add(text);
            Controls.Add(ok);
            AcceptButton = ok;
            ClientSize = new Size(300, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "AboutBox";
            Text = "About " + (product != null ? product.Product : "FuzzyGen");
        }
    }
}
