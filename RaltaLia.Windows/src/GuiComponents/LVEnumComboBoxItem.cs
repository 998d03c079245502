/*
 * Wraps an LVEnumComboBoxes control as a static item. The main constructor builds it with a single
 * drop-down-list combo box, a white background and a Tahoma font, and relays changes of that first
 * combo box as this item's SelectedIndexChanged event. Selection reads and writes go through combo
 * box 0 and do nothing, or return null, when it is absent.
 */
using System;
using SWF = System.Windows.Forms;
using System.Drawing;
using RaltaLia.Windows.Forms;
using System.Xml.Xsl;

namespace RaltaLia.Windows.GuiComponents
{
	public class LVEnumComboBoxItem : LVStaticItem
	{
		public LVEnumComboBoxItem(System.Windows.Forms.Form paramParentForm)
		{
			this.mControl = new LVEnumComboBoxes();
			Font fDefault = new Font("Tahoma", 11F, FontStyle.Regular, GraphicsUnit.World);
			this.mControl.Font = fDefault;
			this.mControl.Text = "";
            this.mControl.BackColor = System.Drawing.Color.White;
			
			((LVEnumComboBoxes)mControl).ComboBoxNumber = 1;
			LVComboBox	cb = ((LVEnumComboBoxes)mControl).GetComboBox(0);
			if (cb != null)
				cb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mControl.Enabled = true;
			((LVEnumComboBoxes)mControl).ComboBoxChanged += new System.EventHandler(this.ComboBoxChanged) ; 

			mParentForm = paramParentForm;
		}

		/// <summary>
		/// This constructor assigns neither the control nor the parent form.
		/// </summary>
		public LVEnumComboBoxItem()
		{
		}

		public Type  EnumType
		{
			get{return (((LVEnumComboBoxes)mControl).EnumType);}
			set{((LVEnumComboBoxes)mControl).EnumType=value;}
		}

		public event System.EventHandler SelectedIndexChanged;

		public object GetSelectedObject()
		{
			if (((LVEnumComboBoxes)mControl).GetComboBox(0) != null)
				return (((LVEnumComboBoxes)mControl).GetSelectedObject(0));

			return null;
		}

		public void SetSelectedObject(object aValue)
		{
			if (((LVEnumComboBoxes)mControl).GetComboBox(0) != null)
				((LVEnumComboBoxes)mControl).SetSelectedObject(0, aValue);
		}

		private void ComboBoxChanged(Object sender, System.EventArgs e)
		{
			// The cast expects the control to raise LVEnumCBChangedEventArgs; changes reported for
			// any index other than 0 are ignored.
			if (((LVEnumCBChangedEventArgs)e).ComboBoxIndex == 0)
			{
				if (SelectedIndexChanged != null)
					SelectedIndexChanged(this, new System.EventArgs());
			}
		}

	}
}
