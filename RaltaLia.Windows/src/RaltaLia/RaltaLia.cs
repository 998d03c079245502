/*
 * Declares two public delegate types for callbacks used elsewhere in RaltaLia.
 */
using System;
using System.Windows.Forms;
using Alletec.SysInfo;
using RaltaLia.Util;
using System.ComponentModel;

namespace RaltaLia {
    /// <summary>
    /// Takes an array of types, a known instrument name and a channel URI.
    /// </summary>
    public delegate void RemoteInstrumentObjectGrabber(Type[] types, string knownInstrumentName, string channelUri);
    /// <summary>
    /// Takes an app name and whether to show it.
    /// </summary>
    public delegate void UpdateSettingPanelVisibilityThreadSafe(string app, bool show);
    // ModuleConnectionMode is in 021 (RaltaLia): LVModule.ModuleInfo uses it.
}
