using System.ComponentModel;

namespace RaltaLia
{
	/// <summary>
	/// A TypeConverter that steps its property's value with the mouse wheel of the settings panel.
	/// </summary>
	public interface IPropertyEventReceiver
	{
		/// <summary>
		/// paramClicks wheel notches (negative downwards) over the property described by
		/// paramDescriptor; paramCtrlDown when only Ctrl is held.
		/// </summary>
		void MouseWheel(int paramClicks, int paramX, int paramY, PropertyDescriptor paramDescriptor, PropertySpec paramSpec, bool paramCtrlDown);
	}
}
