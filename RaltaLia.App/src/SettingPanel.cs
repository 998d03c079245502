namespace RaltaLia.App
{
    /// <summary>
    /// A panel of settings shown in the main window. AppForm translates the panels in its
    /// settingPanels list each time it translates itself.
    /// </summary>
    public class SettingPanel : LocalizableControl
    {
    }
}
