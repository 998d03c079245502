/*
 * Carries a mouse interaction on an identified object: the object ID, the button and the kind of
 * mouse event, each of which remains settable after construction.
 */
using System;

namespace RaltaLia.Windows.GuiComponents
{
  public class LVInteractionEventArgs : EventArgs
  {
    protected String mObjectId;
    protected MouseButton mButton;
    protected MouseEvent mEvent;

    public LVInteractionEventArgs(String id, MouseButton button, MouseEvent buttonevent)
    {
      this.mObjectId = id;
      this.mButton = button;
      this.mEvent = buttonevent;
    }

    #region Properties
    public String ID
    {
      set { this.mObjectId = value; }
      get { return this.mObjectId; }
    }

    public MouseButton Button
    {
      set { this.mButton = value; }
      get { return this.mButton; }
    }

    public MouseEvent Event
    {
      set { this.mEvent = value; }
      get { return this.mEvent; }
    }
    #endregion
  }
}
