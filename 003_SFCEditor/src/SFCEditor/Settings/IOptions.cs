using System.Collections.Generic;

namespace SFCEditor.Settings
{
  /// <summary>
  /// The IOptions provides an interface to access advanced verison of
  /// the OptionPageContainer in order to alter the visiable properties
  /// of the control.
  /// </summary>
  public interface IOptions
  {
    /// <summary>
    /// Gets the collection of ControlPages associated with this container.
    /// </summary>
    List<IOptionPage> Pages { get; }
  }
}
