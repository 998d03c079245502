/*
 * Declares an empty public class with only a parameterless constructor.
 */
namespace RaltaLia.Windows.GuiComponents
{
	public class NAMESPACE
	{
		public NAMESPACE()
		{
		}
	}
}
