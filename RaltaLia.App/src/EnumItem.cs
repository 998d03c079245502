namespace RaltaLia.App
{
    using System;
    using System.Resources;
    using System.Windows.Forms;

    /// <summary>
    /// Combo box item for an enum value. Its text is looked up as "EnumType.Value" in a resource
    /// table in the current UI culture, the value's name when there is none.
    /// </summary>
    public class EnumItem
    {
        private Enum value;
        private ResourceManager resMgr;

        public EnumItem(Enum value, ResourceManager resMgr)
        {
            this.value = value;
            this.resMgr = resMgr;
        }

        public Enum Value
        {
            get { return this.value; }
        }

        public override string ToString()
        {
            string text = this.resMgr == null ? null : this.resMgr.GetString(this.value.GetType().Name + "." + this.value.ToString());
            return text ?? this.value.ToString();
        }

        /// <summary>
        /// Puts every EnumItem of the combo back in place so it is drawn in the new language.
        /// Other items are left as they are.
        /// </summary>
        public static void NotifyTranslation(ComboBox comboBox)
        {
            for (int index = 0; index < comboBox.Items.Count; index++)
            {
                if (comboBox.Items[index] is EnumItem)
                {
                    comboBox.Items[index] = comboBox.Items[index];
                }
            }
        }
    }
}
