/*
 * Declares an internal mode enum and a delegate whose handlers receive PaintEventArgs.
 */
using System;
using System.Windows.Forms;

namespace RaltaLia.Windows.GuiComponents
{
    internal enum FunctionnalyMode { Single, Multi, MoreThan6, MoreThan9, MoreThan12 };
    internal delegate void Painter(PaintEventArgs e);
}
