using System;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Main menu of a module form. It reports the clicks, pop-ups and owner drawing of its items
	/// (such as the logo item at the right end of the bar) as events that carry the item's Id
	/// from IdProvider.
	/// </summary>
	public class LVModuleMenu : MainMenu
	{
		#region Fields
		private LVIdPropertyProvider mIdProvider;
		private EventHandler mItemClick;
		private EventHandler mItemDraw;
		private EventHandler mItemMesure;
		private EventHandler mItemPopup;
		#endregion

		public LVModuleMenu()
		{
		}

		public LVIdPropertyProvider IdProvider
		{
			get { return mIdProvider; }
			set { mIdProvider = value; }
		}

		#region Events
		// Subscribing hooks the items present at that time, so a form that subscribes once its
		// menu is built needs no call to EnableItemEvents.

		/// <summary>
		/// An item was clicked; the argument is an LVModuleMenuEventArgs.
		/// </summary>
		public event EventHandler ItemClick
		{
			add { mItemClick += value; EnableItemEvents(); }
			remove { mItemClick -= value; }
		}

		/// <summary>
		/// An owner-drawn item is to be drawn; the argument is an LVModuleMenuDrawEventArgs.
		/// </summary>
		public event EventHandler ItemDraw
		{
			add { mItemDraw += value; EnableItemEvents(); }
			remove { mItemDraw -= value; }
		}

		/// <summary>
		/// An owner-drawn item is measured; the argument is an LVModuleMenuEventArgs.
		/// </summary>
		public event EventHandler ItemMesure
		{
			add { mItemMesure += value; EnableItemEvents(); }
			remove { mItemMesure -= value; }
		}

		/// <summary>
		/// A sub-menu opens; the argument is an LVModuleMenuEventArgs.
		/// </summary>
		public event EventHandler ItemPopup
		{
			add { mItemPopup += value; EnableItemEvents(); }
			remove { mItemPopup -= value; }
		}
		#endregion

		/// <summary>
		/// Hooks every item of the menu, sub-menus included. Items are hooked once, however often
		/// this is called.
		/// </summary>
		public void EnableItemEvents()
		{
			EnableItemEvents(MenuItems);
		}

		private void EnableItemEvents(Menu.MenuItemCollection paramItems)
		{
			foreach (MenuItem aItem in paramItems)
			{
				aItem.Click -= new EventHandler(OnItemClick);
				aItem.Click += new EventHandler(OnItemClick);
				aItem.Popup -= new EventHandler(OnItemPopup);
				aItem.Popup += new EventHandler(OnItemPopup);
				aItem.DrawItem -= new DrawItemEventHandler(OnDrawItem);
				aItem.DrawItem += new DrawItemEventHandler(OnDrawItem);
				aItem.MeasureItem -= new MeasureItemEventHandler(OnMeasureItem);
				aItem.MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
				EnableItemEvents(aItem.MenuItems);
			}
		}

		private string GetId(object paramItem)
		{
			if (mIdProvider == null)
				return "";
			return mIdProvider.GetId((MenuItem)paramItem);
		}

		private void OnItemClick(object sender, EventArgs e)
		{
			if (mItemClick != null)
				mItemClick(this, new LVModuleMenuEventArgs(GetId(sender)));
		}

		private void OnItemPopup(object sender, EventArgs e)
		{
			if (mItemPopup != null)
				mItemPopup(this, new LVModuleMenuEventArgs(GetId(sender)));
		}

		private void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			if (mItemDraw != null)
				mItemDraw(this, new LVModuleMenuDrawEventArgs(GetId(sender), e.Graphics, e.Bounds));
		}

		private void OnMeasureItem(object sender, MeasureItemEventArgs e)
		{
			// An owner-drawn item of the bar is as high as the bar; its drawing may go beyond its
			// width up to the right edge of the form.
			e.ItemHeight = SystemInformation.MenuHeight;
			e.ItemWidth = SystemInformation.MenuHeight;
			if (mItemMesure != null)
				mItemMesure(this, new LVModuleMenuEventArgs(GetId(sender)));
		}
	}
}
