using System;
using System.Windows.Forms;
using Alletec.SysInfo;
using RaltaLia.Util;
using System.ComponentModel;

namespace RaltaLia {
    /// <summary>
    /// Callers pass candidate types, a known instrument name and a channel address.
    /// </summary>
    public delegate void RemoteInstrumentObjectGrabber(Type[] types, string knownInstrumentName, string channelUri);
    public delegate void UpdateSettingPanelVisibilityThreadSafe(string app, bool show);
    public enum ModuleConnectionMode
    {
        /// <summary>
        /// Description holds a lookup key rather than display text, so the visible label comes from
        /// wherever that key is resolved.
        /// </summary>
        [Description("LKEY_9")]
        StandAlone = 0x00,
        [Description("LKEY_10")]
        Connect = 0x01,
    }
}
