/*
 * Four members; CONNECT is 0, so an unset value reads as CONNECT.
 */
namespace SFCEditor.Enumerators
{
    public enum VertexType
    {
        CONNECT,
        DISCONNECT,
        NORMAL,
        JOIN
    }
}
