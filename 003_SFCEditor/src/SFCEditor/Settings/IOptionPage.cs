using System.Windows.Forms;

namespace SFCEditor.Settings
{
  /// <summary>
  /// The ControlPage interface provides an interface for controls that
  /// are being placed on option pages to interact with the Page object.
  /// </summary>
  public interface IOptionPage
  {
    /// <summary>
    /// Gets the control associated with the page.
    /// </summary>
    Control Control { get; }

    /// <summary>
    /// Gets or sets the RootPage associated with the of the option page tree. 
    /// This is the first page that is an ancestor of the current page and that
    /// isn't itself a child of another page.
    /// </summary>
    IOptionPage RootPage { get; set; }

    /// <summary>
    /// Gets the page associated with the control.
    /// </summary>
    IOptionPage Page { get; }

    /// <summary>
    /// Gets the image that corresponds with this page.
    /// </summary>
    System.Drawing.Image Image { get; }

    /// <summary>
    /// Gets a value indicating if the page is the currently selected page.
    /// </summary>
    bool IsSelected { get; }

    /// <summary>
    /// Gets or sets the TreeNode associated with the current page.
    /// </summary>
    TreeNode TreeNode { get; set; }

    /// <summary>
    /// Gets a value indicating if the options pages been machined with the origin setting
    /// </summary>
    bool IsChange { get; }

    /// <summary>
    /// Gets the caption of the page.
    /// </summary>
    string Caption { get; }

  }
}
