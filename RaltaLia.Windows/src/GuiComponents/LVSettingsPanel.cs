/*
 * Provides a dockable panel that hosts a PropertyGrid showing a PropertyBag. The bag comes from
 * the overridable InitializePropertyGrid; the base version returns null, so the grid is empty
 * unless a subclass supplies one. Subclasses fill bags with ActivateSection, which adds each
 * setting's PropertySpec and wires the bag's value requests to an LVCommonSettings object. Other
 * helpers flip the ReadOnly or Browsable attribute of a spec chosen by name and category, and
 * expand or select a top-level category. Mouse-wheel turns over a selected editable property are
 * passed to its converter when that converter implements IPropertyEventReceiver.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using RaltaLia.Localization;
using RaltaLia.AcqInterfaces;
using RaltaLia.Windows.Forms;
using System.Resources;

using WeifenLuo.WinFormsUI.Docking;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// This class represents the panel for all modules
	/// </summary>
	public class LVSettingsPanel : DockContent
	{
		// Instance
		protected System.Windows.Forms.PropertyGrid propertyGrid;
		private System.ComponentModel.IContainer components;


		#region Constructors
		
		public
			LVSettingsPanel() :
			base()
		{
			// Runs before InitializeComponent, so an override of InitializePropertyGrid must not
			// touch propertyGrid, which is still null at this point.
			PropertyBag bag = InitializePropertyGrid();

			InitializeComponent();

			// The wheel handler is attached to both the panel and the grid, so it runs whichever
			// of them receives the wheel event.
			this.MouseWheel += new MouseEventHandler(LVSettingsPanel_MouseWheel);

			propertyGrid.SelectedObject = bag;
			propertyGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
			propertyGrid.MouseWheel += new MouseEventHandler(LVSettingsPanel_MouseWheel);
		}
		#endregion

		#region Methods

		public void RefreshGrid()
		{
			LVThreadSafe.Refresh(propertyGrid);
		}

		public void SetSettingReadOnly(bool readOnly, string name,
			string category)
		{
			if(propertyGrid != null)
			{
				// A null SelectedObject casts to a null bag, which the next check handles; a
				// selected object that is not a PropertyBag throws InvalidCastException.
				PropertyBag bag = (PropertyBag)propertyGrid.SelectedObject;
				if(propertyGrid.SelectedObject != null)
				{
					for(int i = 0; i < bag.Properties.Count; i++)
					{
                        if (bag.Properties[i].Name == name && bag.Properties[i].Category == category)
                        {
                            if (readOnly)
                            {
                                // The whole Attributes array is replaced, so an earlier Browsable
                                // setting on the same spec is dropped; every spec matching both
                                // name and category is changed, not just the first.
                                bag.Properties[i].Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
                            }
                            else
                            {
                                bag.Properties[i].Attributes = new Attribute[] { ReadOnlyAttribute.No };
                            }
                        }
					}
				}
			}
		}

        public void SetSettingVisible(bool visible, string name, string category)
		{
			if(propertyGrid != null)
			{
				PropertyBag bag = (PropertyBag)propertyGrid.SelectedObject;
				if(propertyGrid.SelectedObject != null)
				{
					for(int i = 0; i < bag.Properties.Count; i++)
					{
                        if (bag.Properties[i].Name == name && bag.Properties[i].Category == category)
                        {
                            if (visible)
                            {
                                // This replaces the whole array too, so any ReadOnly attribute set
                                // earlier is lost.
                                bag.Properties[i].Attributes =
                                    new Attribute[] { BrowsableAttribute.Yes };
                            }
                            else
                            {
                                bag.Properties[i].Attributes =
                                    new Attribute[] { BrowsableAttribute.No };
                            }
                        }
					}
				}
			}
		}

		/// <summary>
		/// Works on the bag passed in rather than the grid's own object, but still does nothing
		/// while the grid has no selected object.
		/// </summary>
		public void SetSettingReadOnly(bool readOnly, string name,
			string category, PropertyBag bag)
		{
			if(propertyGrid != null && propertyGrid.SelectedObject != null)
			{
				for(int i = 0; i < bag.Properties.Count; i++)
				{
					if(bag.Properties[i].Name == name && bag.Properties[i].Category == category)
					{
						if (readOnly)
                        {
                            bag.Properties[i].Attributes =
                                new Attribute[] { ReadOnlyAttribute.Yes };
                        }
                        else
                        {
                            bag.Properties[i].Attributes =
                                new Attribute[] { ReadOnlyAttribute.No };
                        }
					}
				}
			}
		}

		public void SetSettingVisible(bool visible, string name,
			string category, PropertyBag bag)
		{
			if(propertyGrid != null && propertyGrid.SelectedObject != null)
			{
				for(int i = 0; i < bag.Properties.Count; i++)
				{
					if(bag.Properties[i].Name == name && bag.Properties[i].Category == category)
					{
						if(visible)
						{
							bag.Properties[i].Attributes = new Attribute[]
								{
									BrowsableAttribute.Yes
								};
						}
						else
						{
							bag.Properties[i].Attributes = new Attribute[]
								{
									BrowsableAttribute.No
								};
						}
					}
				}
			}
		}

		/// <summary>
		/// Has an effect only in categorized sort modes. It climbs from the selected item to the
		/// root and expands or collapses the first top-level item whose label equals category. If
		/// nothing is selected, the null access is caught and the call does nothing.
		/// </summary>
		public void ExpandCategory(string category, bool expand)
		{
			GridItem item = propertyGrid.SelectedGridItem;

			if(propertyGrid != null && propertyGrid.SelectedObject != null)
			{
				if((propertyGrid.PropertySort ==
					PropertySort.Categorized) ||
					(propertyGrid.PropertySort ==
					PropertySort.CategorizedAlphabetical))
                {
                    try
                    {
                        GridItem topItem = (item.Parent == null) ? item : item.Parent;
                        while (topItem.Parent != null)
                        {
                            topItem = topItem.Parent;
                        }

                        foreach (GridItem gItem in topItem.GridItems)
                        {
                            if (gItem.Label == category)
                            {
                                gItem.Expanded = expand;
                                break;
                            }
                        }
                    }
                    catch { }
				}
			}
		}

		/// <summary>
		/// Like ExpandCategory, but it works in any sort mode and moves the grid selection to the
		/// matching top-level category item.
		/// </summary>
		public virtual void SelectCategory(string category)
		{
			GridItem item = propertyGrid.SelectedGridItem;

			if(propertyGrid != null && propertyGrid.SelectedObject != null)
			{
                try
                {
                    GridItem topItem = (item.Parent != null) ? item.Parent : item;
                    while (topItem.Parent != null)
                    {
                        topItem = topItem.Parent;
                    }

                    foreach (GridItem gItem in topItem.GridItems)
                    {
                        if (gItem.Label == category)
                        {
                            propertyGrid.SelectedGridItem = gItem;
                            break;
                        }
                    }
                }
                catch { }
			}
		}

		#endregion

		/// <summary>
		/// Binds the bag's GetValue and SetValue events to the settings object, then adds the
		/// PropertySpec of each setting in the category.
		/// </summary>
		protected void ActivateSection(LVCommonSettings settings,
			PropertyBag bag, LVSettingCategory category)
		{
			int i = 0;
			LVSetting[] settingOject = settings[category];
			bag.GetValue += new PropertySpecEventHandler(settings.GetValue);
			bag.SetValue += new PropertySpecEventHandler(settings.SetValue);
			for(int j = 0; j < settingOject.Length; j++)
			{
				// When creating a PropertyBag add a space to repeated key names
				
				while(!IsSpecNameUnique(bag, settingOject[j].Name) && i < 20)
				{
					settingOject[j].NameAdd += " ";
					i++;
				}
				bag.Properties.Add(settingOject[j].PropertySpec);
			}
		}

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Linear scan with exact, case-sensitive name comparison; the category is not considered.
        /// </summary>
        protected bool IsSpecNameUnique(PropertyBag bag, string name)
		{
			for(int i = 0; i < bag.Properties.Count; i++)
			{
				if(bag.Properties[i].Name == name)
				{
					return false;
				}
			}
			return true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			// Dispose the derived form
			base.Dispose(disposing);
		}

		/// <summary>
		/// The base version returns null, which leaves the grid with no selected object, so every
		/// helper above returns without acting.
		/// </summary>
		protected virtual PropertyBag InitializePropertyGrid()
		{
			return (null);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.lvLanguagePropertyProvider1 = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.CommandsVisibleIfAvailable = true;
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.LargeButtons = false;
            this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyGrid.Location = new System.Drawing.Point(0, 3);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(200, 194);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.Text = "PropertyGrid";
            this.propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.lvLanguagePropertyProvider1.SetTranslationID(this.propertyGrid, "LKEY_67");
            // 
            // LVSettingsPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(200, 200);
            this.Controls.Add(this.propertyGrid);
            this.DockPadding.Bottom = 3;
            this.DockPadding.Top = 3;
            this.HideOnClose = true;
            this.Name = "LVRtsDprModuleSettingsPanel";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
            this.Text = "Properties";
            this.lvLanguagePropertyProvider1.SetTranslationID(this, "LKEY_68");
            this.ResumeLayout(false);

		}
		#endregion Designer generated code

		#region OnTranslateCode

		/// <summary>
		/// Signature for methods that handle the OnTranslateChanged event
		/// </summary>
		private delegate void OnTranslateDelegate(object sender, EventArgs e);
		#endregion OnTranslateCode

        private RaltaLia.Windows.Forms.LVLanguagePropertyProvider lvLanguagePropertyProvider1;

        /// <summary>
        /// Acts only when the selected property's converter implements IPropertyEventReceiver and a
        /// bag spec with the same category and name exists.
        /// </summary>
        protected virtual void LVSettingsPanel_MouseWheel(object sender, MouseEventArgs e)
		{
			int clicked = 0;
			int mouseX = 0;
			int mouseY = 0;
			bool ctrlDown = false;
			if(!this.IsDisposed && propertyGrid.SelectedGridItem != null && propertyGrid.SelectedGridItem.PropertyDescriptor != null &&
				(propertyGrid.SelectedGridItem.PropertyDescriptor.Converter is IPropertyEventReceiver))
			{
				// One wheel notch is 120, so a Delta of -240 gives -2 clicks; the cast truncates,
				// so a Delta of 60 gives 0.
				clicked = (int)((float)e.Delta/(float)120);
				mouseX = e.X;
				mouseY = e.Y;
				PropertyBag bag = (PropertyBag)propertyGrid.SelectedObject;
				for(int itor = 0; itor < bag.Properties.Count; itor++)
				{
					if(propertyGrid.SelectedGridItem.PropertyDescriptor.Category == bag.Properties[itor].Category &&
						propertyGrid.SelectedGridItem.PropertyDescriptor.Name == bag.Properties[itor].Name)
					{
						// A read-only match still ends the search through the break, but it gets
						// no wheel call.
						if(propertyGrid.SelectedGridItem.PropertyDescriptor.IsReadOnly == false)
						{
							// True only when Control is the sole modifier; Ctrl+Shift gives false.
							ctrlDown = (Control.ModifierKeys == Keys.Control);
							((IPropertyEventReceiver)propertyGrid.SelectedGridItem.PropertyDescriptor.Converter).MouseWheel(clicked, mouseX, mouseY, propertyGrid.SelectedGridItem.PropertyDescriptor, bag.Properties[itor], ctrlDown);
						}
						break;
					}
				}
			}
		}
	}
}
