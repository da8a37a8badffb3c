namespace ApplicatorReaderInterface.My {
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal class MyApplication : Microsoft.VisualBasic.ApplicationServices.ApplicationBase {
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MyApplication() {
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal class MyComputer : Microsoft.VisualBasic.Devices.Computer {
        
        [System.Diagnostics.DebuggerHidden()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public MyComputer() {
        }
    }
}
