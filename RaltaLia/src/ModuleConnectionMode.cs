/*
 * Declares the two connection modes of a module, each with a description key.
 */
using System.ComponentModel;

namespace RaltaLia
{
    public enum ModuleConnectionMode
    {
        [Description("LKEY_9")]
        StandAlone = 0x00,
        [Description("LKEY_10")]
        Connect = 0x01,
    }
}
