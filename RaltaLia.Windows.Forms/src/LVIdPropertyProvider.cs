using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Extender provider that gives each menu item an Id, e.g. "File.Close". LVModuleMenu reports
	/// the Id of the item that was clicked or drawn.
	/// </summary>
	[ProvideProperty("Id", typeof(MenuItem))]
	public class LVIdPropertyProvider : Component, IExtenderProvider
	{
		private Hashtable mIds = new Hashtable();

		public LVIdPropertyProvider()
		{
		}

		public LVIdPropertyProvider(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		public bool CanExtend(object extendee)
		{
			return extendee is MenuItem;
		}

		/// <summary>
		/// Id of the item; "" when none was set.
		/// </summary>
		[DefaultValue("")]
		public string GetId(MenuItem paramItem)
		{
			string aId = (string)mIds[paramItem];
			return aId == null ? "" : aId;
		}

		public void SetId(MenuItem paramItem, string paramId)
		{
			mIds[paramItem] = paramId;
		}
	}
}
