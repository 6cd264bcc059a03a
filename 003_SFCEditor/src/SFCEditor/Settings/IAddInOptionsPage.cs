/*
 * Contract with one method, ShowOptions, which returns a bool result to the caller.
 */
namespace SFCEditor.Settings
{
    public interface IAddInOptionsPage
    {
        bool ShowOptions();
    }
}
