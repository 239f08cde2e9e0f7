namespace Viewer.Properties
{
   using System.CodeDom.Compiler;
   using System.Configuration;

   [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
   [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
   internal sealed partial class Settings : ApplicationSettingsBase
   {
       private static Settings defaultInstance = ((Settings)(SettingsBase.Synchronized(new Settings())));

       [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
       [global::System.Configuration.UserScopedSettingAttribute()]
       [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool BookTreeIsVisible
        {
            get
            {
                return ((bool)(this["BookTreeIsVisible"]));
            }
            set
            {
                this["BookTreeIsVisible"] = value;
            }
        }

       [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
       [global::System.Configuration.UserScopedSettingAttribute()]
       [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool StatusBarIsVisible
        {
            get
            {
                return ((bool)(this["StatusBarIsVisible"]));
            }
            set
            {
                this["StatusBarIsVisible"] = value;
            }
        }

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
