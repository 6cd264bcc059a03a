/*
 * Enumerations of the states and kinds used by the editor's shapes; in the pin code, ShapeType
 * tags the shape, PinType picks the owner's list a pin belongs to, and PinBorders chooses how the
 * pin is drawn.
 */
namespace SFC.Enumerators
{
    public enum Active
    {
        ITEM,
        PATH,
        PIN,
        SIZEPIN,
        SELECTION,
        NONE
    }
    public enum ItemStatus
    {
        MOVE,
        CLICK,
        SIZING,
        NONE
    }
    public enum ItemSizeable
    {
        NONE,
        VERTICAL,
        HORIZONTAL,
        BOTH
    }
    public enum ShapeType
    {
        ITEM,
        PATH,
        PIN
    }
    public enum ShapeBorders
    {
        NONE,
        HOVER,
        CLICK,
        DRAG
    }
    public enum ItemType
    {
        DIVERGENCE_SIMPLE, 
        KONVERGENCE_SIMPLE,
        DIVERGENCE_DIFFICULT,
        KONVERGENCE_DIFFICULT,
        JUMP_TO,
        JUMP_FROM,
        START,
        TRANSITION,
        STEP,
        LABEL,
        VERTEX
    }
    public enum PathStatus
    {
        CONNECT,
        DISCONNECT,
        CONNECTING
    }
    /// <summary>
    /// A new Pin starts as DISCONNECT, and each change of this status makes the pin repaint its
    /// area.
    /// </summary>
    public enum PinStatus
    {
        NONE,
        CONNECT,
        DISCONNECT
    }
    /// <summary>
    /// INPUT pins live in the owner's Inputs list and OUTPUT pins in Outputs; a pin cannot move
    /// onto a spot already held by a pin of the same type.
    /// </summary>
    public enum PinType
    {
        INPUT,
        OUTPUT
    }
    /// <summary>
    /// When the pin is not hovered, DISCONNECT draws a V in the owner's pen and DISCONNECT_MOVE
    /// draws it in red; CONNECT fills a black triangle only for input pins, and CONNECT_MOVE fills
    /// a red one.
    /// </summary>
    public enum PinBorders
    {
        DISCONNECT,
        CONNECT,
        CONNECT_MOVE,
        DISCONNECT_MOVE
    }

    public enum MessageType
    {
        ERROR,
        WARNING,
        SUCCEED
    }

    public enum VertexType
    {
        DRAG,
        SHOW,
        HIDE,
        CONNECT
    }

    public enum TargetDevice
    {
        ATMT,
        FULL
    }
}
