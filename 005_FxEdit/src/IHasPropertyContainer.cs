/*
 * Exposes the PropertyContainer that a pad shows in the property pad.
 */
namespace FxEdit
{
    public interface IHasPropertyContainer
    {
        PropertyContainer PropertyContainer
        {
            get;
        }
    }
}
