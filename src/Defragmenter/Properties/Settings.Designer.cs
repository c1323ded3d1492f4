using d = Defragmenter.Extern;

namespace Defragmenter.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance;

        static Settings()
        {
            defaultInstance = (Settings)(d.SynchronizeSettings(new Settings(), 425, 494));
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
