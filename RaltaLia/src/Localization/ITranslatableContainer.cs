using System.Resources;

namespace RaltaLia.Localization
{
	/// <summary>
	/// A control (usually a form) that gives the translation table of the controls it holds.
	/// </summary>
	public interface ITranslatableContainer
	{
		/// <summary>
		/// Returns the Strings table the contained controls take their texts from.
		/// </summary>
		ResourceManager GetRessMgr();
	}
}
