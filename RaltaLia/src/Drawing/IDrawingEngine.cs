namespace RaltaLia.Drawing
{
	/// <summary>
	/// Marks a panel that paints LVGraphicLayer objects (LV2DDisplayPanelBase). Nothing is called
	/// through the interface itself.
	/// </summary>
	public interface IDrawingEngine
	{
	}
}
