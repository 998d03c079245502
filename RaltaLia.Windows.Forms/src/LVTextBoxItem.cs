/*
 * Wraps a WinForms TextBox as an LVStaticItem, exposing its alignment, read-only flag and border
 * style as pass-through properties. Text changes in the inner box are re-raised as this item's own
 * TextChanged event. The form passed to the constructor is kept in mParentForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
    public class LVTextBoxItem : LVStaticItem
    {
        public LVTextBoxItem(Form paramParentForm)
        {
            this.mControl = new TextBox();
            // GraphicsUnit.World makes the size 11 world units rather than points.
            Font f = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.World);
            this.mControl.Font = f;
            this.mControl.Text = "";
            this.mControl.BackColor = Color.White;
            this.mControl.Enabled = true;
            ((System.Windows.Forms.TextBox)this.mControl).TextChanged += new System.EventHandler(LVTextBoxItem_TextChanged);
            ((System.Windows.Forms.TextBox)this.mControl).BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            ((System.Windows.Forms.TextBox)this.mControl).AutoSize = false;
            this.mParentForm = paramParentForm;
        }

        public LVTextBoxItem()
        {
        }

        public event System.EventHandler TextChanged;

        /// <summary>
        /// Each accessor casts mControl to TextBox, so these properties rely on mControl holding a
        /// TextBox.
        /// </summary>
        public System.Windows.Forms.HorizontalAlignment TextAlign
        {
            get { return ((TextBox)this.mControl).TextAlign; }
            set { ((TextBox)this.mControl).TextAlign = value; }
        }

        public bool ReadOnly
        {
            get { return ((TextBox)this.mControl).ReadOnly; }
            set { ((TextBox)this.mControl).ReadOnly = value; }
        }
        public System.Windows.Forms.BorderStyle BorderStyle
        {
            get { return ((TextBox)this.mControl).BorderStyle; }
            set { ((TextBox)this.mControl).BorderStyle = value; }
        }

        /// <summary>
        /// Forwards the inner TextBox's event with this item as sender, so handlers see the wrapper
        /// rather than the TextBox; nothing is raised when no handler is attached.
        /// </summary>
        protected void LVTextBoxItem_TextChanged(System.Object sender, System.EventArgs e)
        {
            if (this.TextChanged != null)
            {
                TextChanged(this, e);
            }
        }
    }
}
