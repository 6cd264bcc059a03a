/*
 * Option-page control contract; ChangeProperty's signature matches EventHandler, so it can
 * subscribe to events directly.
 */
using System;

namespace SFCEditor.Settings
{
  public interface IOptionsPageControl
  {
    event EventHandler ItemChanged;
    void SetText();
    void ApplySettings();
    void SaveSettings();
    void ChangeProperty(object sender, EventArgs e);
  }
}
