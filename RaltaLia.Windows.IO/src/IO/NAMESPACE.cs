/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace RaltaLia.Windows.IO
{
	using System.Windows.Forms;
	using RaltaLia.Windows;	
	using RaltaLia.Localization;
	using RaltaLia.Windows.Forms;

	public class NAMESPACE
	{
		public NAMESPACE()
		{
		}
	}
}
