namespace ApplicatorReaderInterface.My {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase {
        private static MySettings defaultInstance = ((MySettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings())));

        public static MySettings Default {
            get {
                return defaultInstance;
            }
        }
    }
}

namespace ApplicatorReaderInterface.My {
    [Microsoft.VisualBasic.HideModuleName()]
    [Microsoft.VisualBasic.CompilerServices.StandardModule()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal sealed class MySettingsProperty {
		[System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::ApplicatorReaderInterface.My.MySettings Settings {
            get {
                return global::ApplicatorReaderInterface.My.MySettings.Default;
            }
        }
    }
}
