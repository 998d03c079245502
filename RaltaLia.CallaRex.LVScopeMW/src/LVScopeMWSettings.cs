/*
 * Adapts the inherited scope settings list to the MW module and sends single setting changes to
 * its hardware controller. The constructor swaps several combo-box settings for MW-specific value
 * lists under the same setting Ids, and clears the categories of settings the module lacks.
 * ChangeScaleList rebuilds a channel's scale list when the gain of the input feeding it changes,
 * then asks the settings panel to refresh that channel. Write looks up the module's
 * IMWDaiController, picks the YT time base or the XY sampling period, and sends only the register
 * group touched by the changed setting.
 */
using System;
using System.ComponentModel;
using RaltaLia.Instruments.LVScope;
using RaltaLia.Acq;
using System.Diagnostics;

namespace RaltaLia.CallaRex.LVScopeMW
{
   /// <summary>
   /// This class removes out of the simulator settings the settings not supported
   /// by the parport scope module. There's also a few changes to the settings:
   /// 
   ///    - The input of both channels
   ///    - The scale list of both channels
   ///    - The time base list
   ///    - The XY sampling list
   ///    - The ground
   ///    
   /// The LVScopeMWSettings class is used only for the MW scope.
   /// </summary>
   internal class LVScopeMWSettings : LVScopeSettings
   {
      /// <summary>
      /// Values run from Off=0 to Input4=4. ChangeScaleList compares these raw ints with its port
      /// argument, and Write passes them as they are to SetScopeCh1Input and SetScopeCh2Input.
      /// </summary>
      public enum Input
      {
         [Description("LKEY_106")]    // "Off"
         Off,
         [Description("LKEY_102")]    // "Input 1"
         Input1,
         [Description("LKEY_103")]    // "Input 2"
         Input2,
         [Description("LKEY_104")]    // "Input 3"
         Input3,
         [Description("LKEY_105")]    // "Input 4"
         Input4
      }

      /// <summary>
      /// Each value is the labelled duration in nanoseconds (1 ms = 1,000,000). Write divides it by
      /// 1e9 to store Run_TimeBase in seconds.
      /// </summary>
      public enum TimeBaseMW
      {
         [Description("LKEY_125")]    // "10 us"
         _10_us = 10000,
         [Description("LKEY_126")]    // "20 us"
         _20_us = 20000,
         [Description("LKEY_127")]    // "50 us"
         _50_us = 50000,
         [Description("LKEY_128")]    // "100 us"
         _100_us = 100000,
         [Description("LKEY_129")]    // "200 us"
         _200_us = 200000,
         [Description("LKEY_130")]    // "500 us"
         _500_us = 500000,
         [Description("LKEY_131")]    // "1 ms"
         _1_ms = 1000000,
         [Description("LKEY_132")]    // "2 ms"
         _2_ms = 2000000,
         [Description("LKEY_133")]    // "5 ms"
         _5_ms = 5000000,
         [Description("LKEY_134")]    // "10 ms"
         _10_ms = 10000000,
         [Description("LKEY_135")]    // "20 ms"
         _20_ms = 20000000,
         [Description("LKEY_136")]    // "50 ms"
         _50_ms = 50000000,
         [Description("LKEY_137")]    // "100 ms"
         _100_ms = 100000000,
         [Description("LKEY_138")]    // "200 ms"
         _200_ms = 200000000
      }

      /// <summary>
      /// Each value is the labelled duration in nanoseconds divided by 20. For example, 20 ms gives
      /// 20,000,000 / 20 = 1,000,000, and 10 us gives 10,000 / 20 = 500. This list goes up to 2 s,
      /// beyond TimeBaseMW's 200 ms.
      /// </summary>
      public enum XYSamplingMW
      {
         [Description("LKEY_125")]    // "10 us"
         _10_us = 500,
         [Description("LKEY_126")]    // "20 us"
         _20_us = 1000,
         [Description("LKEY_127")]    // "50 us"
         _50_us = 2500,
         [Description("LKEY_128")]    // "100 us"
         _100_us = 5000,
         [Description("LKEY_129")]    // "200 us"
         _200_us = 10000,
         [Description("LKEY_130")]    // "500 us"
         _500_us = 25000,
         [Description("LKEY_131")]    // "1 ms"
         _1_ms = 50000,
         [Description("LKEY_132")]    // "2 ms"
         _2_ms = 100000,
         [Description("LKEY_133")]    // "5 ms"
         _5_ms = 250000,
         [Description("LKEY_134")]    // "10 ms"
         _10_ms = 500000,
         [Description("LKEY_135")]    // "20 ms"
         _20_ms = 1000000,
         [Description("LKEY_136")]    // "50 ms"
         _50_ms = 2500000,
         [Description("LKEY_137")]    // "100 ms"
         _100_ms = 5000000,
         [Description("LKEY_138")]    // "200 ms"
         _200_ms = 10000000,
         [Description("LKEY_139")]    // "500 ms"
         _500_mS = 25000000,
         [Description("LKEY_140")]    // "1 s"
         _1_s = 50000000,
         [Description("LKEY_141")]    // "2 s"
         _2_s = 100000000
      }

      /// <summary>
      /// Scale values are in millivolts. The three scale enums differ by factors of ten (top
      /// entries 1000, 100 and 10), and ChangeScaleList picks one of them by gain code 1, 2 or 4.
      /// </summary>
      public enum Scale0dB
      {
         [Description("LKEY_120")]    // "200 mV"
         _200_mV = 200,
         [Description("LKEY_121")]    // "500 mV"
         _500_mV = 500,
         [Description("LKEY_122")]    // "1 V"
         _1_V = 1000,
      }

      public enum Scale20dB
      {
         [Description("LKEY_117")]    // "20 mV"
         _20_mV = 20,
         [Description("LKEY_118")]    // "50 mV"
         _50_mV = 50,
         [Description("LKEY_119")]    // "100 mV"
         _100_mV = 100,
      }

      public enum Scale40dB
      {
         [Description("LKEY_114")]    // "2 mV",
         _2_mV = 2,
         [Description("LKEY_115")]    // "5 mV"
         _5_mV = 5,
         [Description("LKEY_116")]    // "10 mV"
         _10_mV = 10,
      }

      /// <summary>
      /// Value 2 is skipped, so the hardware sources are 3 and 4. Write sends the raw int through
      /// SetScopeTrigSource.
      /// </summary>
      public enum Source
      {
         [Description("LKEY_110")]    // "Channel 1"
         Ch1,
         [Description("LKEY_111")]    // "Channel 2"
         Ch2,
         [Description("LKEY_112")]    // "Hardware TrigOut"
         Ch1Hard = 3,
         [Description("LKEY_113")]    // "Hardware Output 2"
         Ch2Hard = 4,
      }
      
      /// <summary>
      /// Every replacement keeps the setting Id of the entry it removes. The rest of the class
      /// keeps reading these settings through mSettings[(int)Setting.X], so a new entry must reuse
      /// the same Id.
      /// </summary>
      public LVScopeMWSettings()
      {
         // Remove the setting that had combo boxes with different values depending on the module.
         mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port1_Input]));
         // Both inputs start at Off (0). ChangeScaleList only rebuilds the gain list of a channel
         // whose input equals the port it is given.
         mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Input.Off,           
            (int)LVScopeSettings.Setting.Port1_Input ,
            "LKEY_101", "LKEY_100", "", typeof(LVScopeMWSettings.Input), 
            new LVSettingCategory[] { new LVSettingCategory("Scope"), 
                                      new LVSettingCategory("ScopeXY") }));
      
         mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port1_Gain]));
         mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Scale0dB._1_V,
            (int)LVScopeSettings.Setting.Port1_Gain,
            "LKEY_124", "LKEY_100", "", typeof(LVScopeMWSettings.Scale0dB), 
            new LVSettingCategory[] { new LVSettingCategory("Scope"), 
                                      new LVSettingCategory("ScopeXY") }));
         // The default is assigned again after Add, the same step ChangeScaleList repeats after
         // every rebuild. 1 V is the top of the Scale0dB list.
         mSettings[(int)LVScopeSettings.Setting.Port1_Gain].Value = LVScopeMWSettings.Scale0dB._1_V;
      
         mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port2_Input]));
         mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Input.Off,           
            (int)LVScopeSettings.Setting.Port2_Input ,
            "LKEY_101", "LKEY_107", "", typeof(LVScopeMWSettings.Input), 
            new LVSettingCategory[] { new LVSettingCategory("Scope"), 
                                      new LVSettingCategory("ScopeXY") }));

         mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port2_Gain]));
         mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Scale0dB._1_V,
            (int)LVScopeSettings.Setting.Port2_Gain,
            "LKEY_124", "LKEY_107", "", typeof(LVScopeMWSettings.Scale0dB), 
            new LVSettingCategory[] { new LVSettingCategory("Scope"), 
                                      new LVSettingCategory("ScopeXY") }));
         mSettings[(int)LVScopeSettings.Setting.Port2_Gain].Value = LVScopeMWSettings.Scale0dB._1_V;

         // Trigger settings
         mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Trigger_Source]));

         // The trigger source starts on Ch1 (0) and appears in both the Scope and ScopeXY
         // categories.
         mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Source.Ch1,
            (int)LVScopeSettings.Setting.Trigger_Source,
            "LKEY_109", "LKEY_108", "", typeof(LVScopeMWSettings.Source), 
            new LVSettingCategory[] { new LVSettingCategory("Scope"), 
                                      new LVSettingCategory("ScopeXY") }));

         // Time base settings
         mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.TimeBase]));
         // The time base belongs only to the Scope category and the XY sampling only to ScopeXY.
         // Write chooses between them from XY_Input.
         mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.TimeBaseMW._1_ms, 
            (int)LVScopeSettings.Setting.TimeBase,
            "LKEY_142", "LKEY_142", "", typeof(LVScopeMWSettings.TimeBaseMW), 
            new LVSettingCategory[] { new LVSettingCategory("Scope") }));
  
         // XY Sampling settings
         mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.XYSampling]));

         // The 20 ms default is 1,000,000, the same raw value as the 1 ms time base default. With
         // both defaults, the Run_TimeBase that Write stores is 0.001 in either mode.
         mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.XYSamplingMW._20_ms, 
            (int)LVScopeSettings.Setting.XYSampling,
            "LKEY_143", "LKEY_143", "", typeof(LVScopeMWSettings.XYSamplingMW), 
            new LVSettingCategory[] { new LVSettingCategory("ScopeXY") }));

         // Remove the ground setting that doesn't exist on the MW module
         ((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.XY_Input]).ClearCategories();
         ((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.External_Trigger_Coupling]).ClearCategories();
         ((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Trigger_Mode]).ClearCategories();
         ((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port1_Coupling]).ClearCategories();
         ((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port2_Coupling]).ClearCategories();
      }
      
      /// <summary>
      /// Replaces the gain list of every channel whose current input equals port. Gain code 1 gives
      /// Scale0dB (default 1 V), 2 gives Scale20dB (default 100 mV) and 4 gives Scale40dB (default
      /// 10 mV); any other gain leaves both lists as they are. Example: port 3, gain 2, Port1_Input
      /// Input3 and Port2_Input Input1 gives channel 1 the 20/50/100 mV list at 100 mV and leaves
      /// channel 2 untouched.
      /// </summary>
      public void ChangeScaleList(int port, int gain)
      {
         // The inputs are read before the application check. The casts assume the stored values
         // are Input members, whose ints 0–4 are compared with port, so port 0 matches any channel
         // left Off.
         int port1input = (int)mSettings[(int)LVScopeSettings.Setting.Port1_Input].Value;
         int port2input = (int)mSettings[(int)LVScopeSettings.Setting.Port2_Input].Value;

         // Without an application or a module, the method returns before touching any list, so no
         // gain setting changes.
         if (LVScope.GetApp() == null)
         {
            return;
         }

         if (LVScope.GetApp().Module == null)
         {
            return;
         }

         // settingsPanel may be null. In that case the lists are still rebuilt and their values
         // set; only the panel refresh is skipped.
         LVScopeSettingsPanel settingsPanel = LVScope.GetApp().Module.SettingsForm;

         // The two ifs are independent rather than else-if, so a port feeding both channels
         // updates both.
         if (port1input == port)
         {
            switch (gain)
            {
               case 1:
                  mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port1_Gain]));
                  mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Scale0dB._1_V,
                     (int)LVScopeSettings.Setting.Port1_Gain,
                     "LKEY_124", "LKEY_100", "", typeof(LVScopeMWSettings.Scale0dB),
                     new LVSettingCategory[] { new LVSettingCategory("Scope"),
                                               new LVSettingCategory("ScopeXY") }));
                  // The panel refresh runs after the new entry is added and before the value is
                  // assigned. Assigning the value is the last step in every case.
                  if (settingsPanel != null)
                     settingsPanel.InitializeScaleSettings(CHANNEL_A);
                  mSettings[(int)LVScopeSettings.Setting.Port1_Gain].Value = LVScopeMWSettings.Scale0dB._1_V;
                  break;
               case 2:
                  mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port1_Gain]));
                  mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Scale20dB._100_mV,
                     (int)LVScopeSettings.Setting.Port1_Gain,
                     "LKEY_124", "LKEY_100", "", typeof(LVScopeMWSettings.Scale20dB),
                     new LVSettingCategory[] { new LVSettingCategory("Scope"),
                                               new LVSettingCategory("ScopeXY") }));
                  if (settingsPanel != null)
                     settingsPanel.InitializeScaleSettings(CHANNEL_A);
                  mSettings[(int)LVScopeSettings.Setting.Port1_Gain].Value = LVScopeMWSettings.Scale20dB._100_mV;
                  break;
               case 4:
                  mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port1_Gain]));
                  mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Scale40dB._10_mV,
                     (int)LVScopeSettings.Setting.Port1_Gain,
                     "LKEY_124", "LKEY_100", "", typeof(LVScopeMWSettings.Scale40dB),
                     new LVSettingCategory[] { new LVSettingCategory("Scope"),
                                               new LVSettingCategory("ScopeXY") }));
                  if (settingsPanel != null)
                     settingsPanel.InitializeScaleSettings(CHANNEL_A);
                  mSettings[(int)LVScopeSettings.Setting.Port1_Gain].Value = LVScopeMWSettings.Scale40dB._10_mV;
                  break;
            }
         }

         // Channel 2 mirrors channel 1 but keeps its own label key LKEY_107 and refreshes
         // CHANNEL_B.
         if (port2input == port)
         {
            switch (gain)
            {
               case 1:
                  mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port2_Gain]));
                  mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Scale0dB._1_V,
                     (int)LVScopeSettings.Setting.Port2_Gain,
                     "LKEY_124", "LKEY_107", "", typeof(LVScopeMWSettings.Scale0dB),
                     new LVSettingCategory[] { new LVSettingCategory("Scope"),
                                               new LVSettingCategory("ScopeXY") }));
                  if (settingsPanel != null)
                     settingsPanel.InitializeScaleSettings(CHANNEL_B);
                  mSettings[(int)LVScopeSettings.Setting.Port2_Gain].Value = LVScopeMWSettings.Scale0dB._1_V;
                  break;
               case 2:
                  mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port2_Gain]));
                  mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Scale20dB._100_mV,
                     (int)LVScopeSettings.Setting.Port2_Gain,
                     "LKEY_124", "LKEY_107", "", typeof(LVScopeMWSettings.Scale20dB),
                     new LVSettingCategory[] { new LVSettingCategory("Scope"),
                                               new LVSettingCategory("ScopeXY") }));
                  if (settingsPanel != null)
                     settingsPanel.InitializeScaleSettings(CHANNEL_B);
                  mSettings[(int)LVScopeSettings.Setting.Port2_Gain].Value = LVScopeMWSettings.Scale20dB._100_mV;
                  break;
               case 4:
                  mSettings.Remove(((LVComboBoxSetting)mSettings[(int)LVScopeSettings.Setting.Port2_Gain]));
                  mSettings.Add(new LVComboBoxSetting(LVScopeMWSettings.Scale40dB._10_mV,
                     (int)LVScopeSettings.Setting.Port2_Gain,
                     "LKEY_124", "LKEY_107", "", typeof(LVScopeMWSettings.Scale40dB),
                     new LVSettingCategory[] { new LVSettingCategory("Scope"),
                                               new LVSettingCategory("ScopeXY") }));
                  if (settingsPanel != null)
                     settingsPanel.InitializeScaleSettings(CHANNEL_B);
                  mSettings[(int)LVScopeSettings.Setting.Port2_Gain].Value = LVScopeMWSettings.Scale40dB._10_mV;
                  break;
            }
         }
      }

      /// <summary>
      /// Sends one changed setting to the module. It returns silently when there is no application,
      /// logs and returns when there is no module, and returns without sending when the controller
      /// is disconnected. Settings are read from the module's Settings collection, while Run writes
      /// its computed time base into this instance's mSettings.
      /// </summary>
      public override void Write(LVSetting setting)
      {
         if(LVScope.GetApp() == null)
            return;

         LVModule m = LVScope.GetApp().Module;

         if (m == null)
         {
            Trace.WriteLine("Module non créé!");
            return;
         }

         // The controller comes from the module's AcqFactory. The cast assumes that factory
         // returns an IMWDaiController for this type.
         IMWDaiController cmd = (IMWDaiController)m.AcqFactory.GetInstanceOf(typeof(IMWDaiController));
         int NewTimeBase;
         // These three values are read on every call, even for settings that never use them,
         // because both Run and TimeBase need NewTimeBase.
         int XYInput = (int)m.Settings[(int)Setting.XY_Input].Value;
         int TimeBase = (int)m.Settings[(int)Setting.TimeBase].Value;
         int XYSampling = (int)m.Settings[(int)Setting.XYSampling].Value;

         if (!cmd.IsConnected())
            return;

         // In YT mode the time base list is used; any other XY_Input value uses the XY sampling
         // list instead. For example, XY mode with 20 ms sampling gives NewTimeBase 1,000,000.
         if (XYInput == (int)XYMode.YT)
            NewTimeBase = TimeBase;
         else
            NewTimeBase = XYSampling;

         // An exception thrown by any send is written to the trace as its message only and is not
         // rethrown. The caller sees Write return normally even if only part of a register group
         // was set.
         try
         {
            switch ((Setting)setting.Id)
            {
               case Setting.Run:
                  if ((int)setting.Value != 0)
                  {
                     // Converts nanoseconds to seconds: 1 ms (1,000,000) becomes 0.001. The float
                     // division keeps small values such as 10 us, which becomes 0.00001.
                     mSettings[(int)Setting.Run_TimeBase].Value = (float)NewTimeBase / 1000000000.0f;
                     cmd.SetStartScopeAcq(true);
                     // The start bit is only cleared once the register write succeeds; then the
                     // method spins until the cleared register is sent and the acquisition poll
                     // returns true, or until a module that stopped answering is declared lost.
                     if (cmd.SendCtrlReg())
                     {
                        cmd.SetStartScopeAcq(false);
                        do { } while (!cmd.SendCtrlReg() && cmd.IsConnected());
                        do { } while (!cmd.PollScopeAcq() && cmd.IsConnected());
                     }
                  }
                  else
                  {
                     // Stopping clears the start bit and sends the control register once; the send
                     // result is not checked.
                     cmd.SetStartScopeAcq(false);
                     cmd.SendCtrlReg();
                  }
                  break;
               // In XY mode this sends the XY sampling value rather than the time base, because
               // NewTimeBase was chosen above.
               case Setting.TimeBase:               
                  cmd.SendScopeTimeBase(NewTimeBase);
                  break;
               // Each input change stores the channel's input on the controller, then sends the
               // whole source register group.
               case Setting.Port1_Input:
                  cmd.SetScopeCh1Input((int)setting.Value);
                  cmd.SendScopeSrc();
                  break;
               case Setting.Port2_Input:
                  cmd.SetScopeCh2Input((int)setting.Value);
                  cmd.SendScopeSrc();
                  break;
               // The level is cast to float and the slope to int. Each is stored on the controller
               // and then the full trigger group is sent, so both values reach the module
               // together.
               case Setting.Trigger_Level:
                  cmd.SetScopeTrigLevel((float)setting.Value);
                  cmd.SendScopeTrig();
                  break;
               case Setting.Trigger_Slope:
                  cmd.SetScopeTrigSlope((int)setting.Value);
                  cmd.SendScopeTrig();
                  break;
               // A source change is sent in both the trigger group and the source group.
               case Setting.Trigger_Source:
                  cmd.SetScopeTrigSource((int)setting.Value);
                  cmd.SendScopeTrig();
                  cmd.SendScopeSrc();
                  break;
               // Settings without a case here, including XYSampling and the gain lists, are only
               // traced and are not sent to the module.
               default:
                  Trace.WriteLine("Paramètre ne s'écrivant pas sur le module.");
                  break;
            }
         }
         catch (Exception exception)
         {
            Trace.WriteLine(exception.Message);
         }
      }

      /// <summary>
      /// This overload has an empty body, so calling it sends nothing; only Write(LVSetting)
      /// reaches the controller.
      /// </summary>
      public override void Write()
      {

      }
   }
}
