namespace SFCEditor
{
    /// <summary>
    /// Represents the method that will handle an event that has <see cref="Shape"/> as sender parameter.
    /// </summary>
    public delegate void DeleteShapeHandler(Shape sender);
}
