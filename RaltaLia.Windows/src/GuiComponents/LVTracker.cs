/*
 * Defines enums naming mouse buttons and mouse event kinds, with Right and MouseDown as zero.
 */
namespace RaltaLia.Windows.GuiComponents
{
    public enum MouseButton { Right, Left, Middle };
    public enum MouseEvent { MouseDown, MouseUp, DoubleClick };
}
