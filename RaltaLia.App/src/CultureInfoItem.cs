/*
 * Wraps a CultureInfo so it can be listed in a combo box. ToString shows the culture's native name
 * with only its first letter upper-cased.
 */
namespace RaltaLia.App
{
#region using

    using System;
    using System.Globalization;

#endregion

    public class CultureInfoItem
    {
        protected CultureInfo mCultureInfo;

        public CultureInfoItem(CultureInfo aCultureInfo)
        {
            this.mCultureInfo = aCultureInfo;
        }

        public CultureInfo CultureInfo
        {
            get { return this.mCultureInfo; }
            set { this.mCultureInfo = value; }
        }

        public override string ToString()
        {
            string nativeName = this.mCultureInfo.NativeName;
            string firstChar = nativeName.Substring(0, 1).ToUpper();
            // Example: a native name "français" becomes "Français", and "ENGLISH" becomes
            // "English".
            string restOfName = nativeName.Substring(1, nativeName.Length-1).ToLower();
            return firstChar+restOfName;
        }
    }
}
