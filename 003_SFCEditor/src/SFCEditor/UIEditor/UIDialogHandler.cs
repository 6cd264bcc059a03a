/*
 * Delegate type taking one int and returning nothing; any matching method fits.
 */
namespace SFCEditor.UIEditor
{
    public delegate void UIDialogHandler(int msg);
}
