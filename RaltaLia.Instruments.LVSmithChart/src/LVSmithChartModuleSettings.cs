/*
 * Declares the settings block for the Smith chart module: nine float settings, each tied to a
 * Setting member and built in the constructor with a default, a second number, two key strings,
 * the SmithChart category, and type and range validators. Callers read a setting through the enum
 * indexer, which passes the integer enum value to the base class indexer.
 */
namespace RaltaLia.Instruments.LVSmithChart
{
    public class LVSmithChartModuleSettings : LVCommonSettings
    {
        public enum Setting
        {
            Conductance,
            Susceptance,
            ReflectionCoeffMag,
            ReflectionCoefAngle,
            TransmissionCoeff,
            Resistance,
            Reactance,
            SWR,
            DB
        }

        /// <summary>
        /// Casts the enum to int, so DB reaches base[8]; adding or reordering Setting members
        /// shifts these indexes.
        /// </summary>
        public LVSetting this[Setting s] => base[(int) s];

        public LVSmithChartModuleSettings()
            : base()
        {
            // Entries are added out of enum order, and each second argument equals a Setting
            // position, here 0 for Conductance.
            mSettings.Add(new LVSetting(2f, 0, "LKEY_201", "LKEY_209", "", typeof(float), new LVSettingCategory[1] { new LVSettingCategory("SmithChart") }, null, new IValidater[2] { new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 1E+10f) }));
            // The defaults fit one point: 6.0206 is 20·log10(2), the SWR default of 2 in decibels.
            mSettings.Add(new LVSetting(6.0206f, 8, "LKEY_208", "LKEY_212", "", typeof(float), new LVSettingCategory[1] { new LVSettingCategory("SmithChart") }, null, new IValidater[2] { new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 1000f) }));
            mSettings.Add(new LVSetting(0f, 6, "LKEY_206", "LKEY_211", "", typeof(float), new LVSettingCategory[1] { new LVSettingCategory("SmithChart") }, null, new IValidater[2] { new LVTypeValidater(typeof(float)), new LVDomainValidater(-1E+10f, 1E+10f) }));
            // 0.33 is about the reflection magnitude for SWR 2, since (1+0.33)/(1-0.33) ≈ 1.99.
            mSettings.Add(new LVSetting(0.33f, 2, "LKEY_203", "LKEY_210", "", typeof(float), new LVSettingCategory[1] { new LVSettingCategory("SmithChart") }, null, new IValidater[2] { new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 1f) }));
            mSettings.Add(new LVSetting(180f, 3, "LKEY_229", "LKEY_210", "", typeof(float), new LVSettingCategory[1] { new LVSettingCategory("SmithChart") }, null, new IValidater[2] { new LVTypeValidater(typeof(float)), new LVDomainValidater(-180f, 180f) }));
            mSettings.Add(new LVSetting(0f, 1, "LKEY_202", "LKEY_209", "", typeof(float), new LVSettingCategory[1] { new LVSettingCategory("SmithChart") }, null, new IValidater[2] { new LVTypeValidater(typeof(float)), new LVDomainValidater(-1E+10f, 1E+10f) }));
            mSettings.Add(new LVSetting(2f, 7, "LKEY_207", "LKEY_212", "", typeof(float), new LVSettingCategory[1] { new LVSettingCategory("SmithChart") }, null, new IValidater[2] { new LVTypeValidater(typeof(float)), new LVDomainValidater(1f, 1E+10f) }));
            // 1.33 is 1 plus the 0.33 magnitude default, inside the allowed range of 1 to 2.
            mSettings.Add(new LVSetting(1.33f, 4, "LKEY_204", "LKEY_210", "", typeof(float), new LVSettingCategory[1] { new LVSettingCategory("SmithChart") }, null, new IValidater[2] { new LVTypeValidater(typeof(float)), new LVDomainValidater(1f, 2f) }));
            mSettings.Add(new LVSetting(0.5f, 5, "LKEY_205", "LKEY_211", "", typeof(float), new LVSettingCategory[1] { new LVSettingCategory("SmithChart") }, null, new IValidater[2] { new LVTypeValidater(typeof(float)), new LVDomainValidater(0f, 1E+10f) }));
        }
    }
}
