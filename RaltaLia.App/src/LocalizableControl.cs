namespace RaltaLia.App
{
#region using

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using System.Resources;
    using System.Globalization;

#endregion

    /// <summary>
    /// This user control reapplies per-culture resources for every class in its hierarchy when the
    /// UI language changes.
    /// </summary>
    public class LocalizableControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public LocalizableControl()
        {
            // Make sure the InitializeComponent methode is implemented!!
            this.InitializeComponent();

            // Localizes the design
            this.Translate();
        }

        /// <summary>
        /// Method that localizes the design based on the current culture.
        /// </summary>
        public virtual void Translate()
        {
            // Get the current culture.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;

            // Create a new list of instance types.
            List<Type> types = new List<Type>();

            // Get the instance type of the current instance.
            Type type = this.GetType();

            // Add all types from the current type until 
            // it come across the base UserControl type.
            while (type != typeof(System.Windows.Forms.UserControl))
            {
                // Inserting at the front puts base classes first. A subclass's resources are
                // therefore applied after LocalizableControl's and override them. The loop ends
                // only because the type derives from UserControl.
                types.Insert(0, type);
                type = type.BaseType;
            }

            // Iterate through the types list reversmely.
            for (int i = 0; i < types.Count; i++)
            {
                // Create a resource manager for the specific type.
                ComponentResourceManager res = new ComponentResourceManager(types[i]);

                // Check the resource set of a given culture.
                // GetResourceSet method will return a non-null
                // for if a resource for the language exists.
                if (res.GetResourceSet(culture, true, false) != null
                    || (!culture.IsNeutralCulture && res.GetResourceSet(culture.Parent, true, false) != null))
                {
                    // Changes the language recursively
                    this.ChangeLanguage(this, res, culture);

                    // Apply the resource to the current resource
                    res.ApplyResources(this, "$this", culture);
                }
            }
        }

        /// <summary>
        /// A nested LocalizableControl translates itself with its own types. Combo boxes are not
        /// descended into. Every child is then also given this type's resources under its own Name.
        /// </summary>
        private void ChangeLanguage(System.Windows.Forms.Control control, ComponentResourceManager res, CultureInfo culture)
        {
            // Iterate through the child controls.
            foreach (System.Windows.Forms.Control child in control.Controls)
            {
                // If the child control is a localizable control...
                if (child is LocalizableControl)
                {
                    // ...we ask it to translate itself
                    ((LocalizableControl)child).Translate();
                }
                else if (child is ComboBox)
                {
                    // Combo boxes are handed to EnumItem instead of being walked into.
                    EnumItem.NotifyTranslation((ComboBox)child);
                }
                else
                {
                    this.ChangeLanguage(child, res, culture);
                }

                // Applies the culture info on the child control
                res.ApplyResources(child, child.Name, culture);
            }

            // Check if current control is a ToolStrip
            if (typeof(ToolStrip).GetType().IsAssignableFrom(control.GetType())
                || control is ToolStrip)
            {
                foreach (ToolStripItem item in ((ToolStrip)control).Items)
                {
                    if (typeof(ToolStripDropDownItem).GetType().IsAssignableFrom(item.GetType())
                        || item is ToolStripDropDownItem)
                    {
                        this.ChangeItemsLanguage((ToolStripDropDownItem)item, res, culture);
                    }
                    res.ApplyResources(item, item.Name, culture);
                }
            }
        }

        /// <summary>
        /// Sub-items are translated before their parent item. Only entries that are
        /// ToolStripDropDownItems are descended into.
        /// </summary>
        private void ChangeItemsLanguage(ToolStripDropDownItem item, ComponentResourceManager res, CultureInfo culture)
        {
            for (int index = 0; index < item.DropDownItems.Count; index++)
            {
                ToolStripItem subItem = item.DropDownItems[index];

                if (!(subItem is ToolStripSeparator))
                {
                    if (subItem is ToolStripDropDownItem)
                    {
                        this.ChangeItemsLanguage((ToolStripDropDownItem)subItem, res, culture);
                    }
                    res.ApplyResources(subItem, subItem.Name, culture);
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RaltaLia.App.LocalizableControl));
            this.SuspendLayout();
            // 
            // LocalizableControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LocalizableControl";
            this.ResumeLayout(false);
        }
    }
}
