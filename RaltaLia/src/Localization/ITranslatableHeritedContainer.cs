using System.Resources;

namespace RaltaLia.Localization
{
	/// <summary>
	/// A control that also gives the table of the class it derives from; that table fills in the
	/// texts its own table leaves empty.
	/// </summary>
	public interface ITranslatableHeritedContainer
	{
		/// <summary>
		/// Returns the Strings table of the base class's assembly.
		/// </summary>
		ResourceManager GetHeritedRessMgr();
	}
}
