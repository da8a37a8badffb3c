namespace ApplicatorReaderInterface.My {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    [Microsoft.VisualBasic.HideModuleName()]
    [Microsoft.VisualBasic.CompilerServices.StandardModule()]
    internal sealed class MyProject {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        internal sealed class ThreadSafeObjectProvider<T> where T : new()      {
            
            private readonly Microsoft.VisualBasic.MyServices.Internal.ContextValue<T> m_Context;
            
            [System.Diagnostics.DebuggerHidden()]
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
            public ThreadSafeObjectProvider() {
                this.m_Context = new Microsoft.VisualBasic.MyServices.Internal.ContextValue<T>();
            }

            internal T GetInstance {
                [System.Diagnostics.DebuggerHidden()]
                get {
                    T Instance = this.m_Context.Value;
                    if ((Instance == null)) {
                        Instance = new T();
                        this.m_Context.Value = Instance;
                    }
                    return Instance;
                }
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [Microsoft.VisualBasic.MyGroupCollection("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        internal sealed class MyWebServices {
            
            [System.Diagnostics.DebuggerHidden()]
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
            public override bool Equals(object o) {
                return base.Equals(o);
            }
            
            [System.Diagnostics.DebuggerHidden()]
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
            public override int GetHashCode() {
                return base.GetHashCode();
            }
            
            [System.Diagnostics.DebuggerHidden()]
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
            internal new System.Type GetType() {
                return typeof(MyProject.MyWebServices);
            }
            
            [System.Diagnostics.DebuggerHidden()]
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
            public override string ToString() {
                return base.ToString();
            }
            
            [System.Diagnostics.DebuggerHidden()]
            private static T Create__Instance__<T>(T instance) where T : new() {
                if ((instance == null)) {
                    return new T();
                }
                else {
                    return instance;
                }
            }
            
            [System.Diagnostics.DebuggerHidden()]
            private void Dispose__Instance__<T>(ref T instance) {
                instance = default(T);
            }
        }
        
        private static readonly ThreadSafeObjectProvider<MyComputer> m_ComputerObjectProvider = new ThreadSafeObjectProvider<MyComputer>();
        
        private static readonly ThreadSafeObjectProvider<MyApplication> m_AppObjectProvider = new ThreadSafeObjectProvider<MyApplication>();
        
        private static readonly ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.User> m_UserObjectProvider = new ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.User>();
        
        private static readonly ThreadSafeObjectProvider<MyWebServices> m_MyWebServicesObjectProvider = new ThreadSafeObjectProvider<MyWebServices>();
        
        [System.Diagnostics.DebuggerHidden()]
        [System.ComponentModel.Design.HelpKeywordAttribute("My.Computer")]
        internal static MyComputer Computer {
            get {
                return m_ComputerObjectProvider.GetInstance;
            }
        }
        
        [System.Diagnostics.DebuggerHidden()]
        [System.ComponentModel.Design.HelpKeywordAttribute("My.Application")]
        internal static MyApplication Application {
            get {
                return m_AppObjectProvider.GetInstance;
            }
        }
        
        [System.Diagnostics.DebuggerHidden()]
        [System.ComponentModel.Design.HelpKeywordAttribute("My.User")]
        internal static Microsoft.VisualBasic.ApplicationServices.User User {
            get {
                return m_UserObjectProvider.GetInstance;
            }
        }
        
        [System.Diagnostics.DebuggerHidden()]
        [System.ComponentModel.Design.HelpKeywordAttribute("My.WebServices")]
        internal static MyProject.MyWebServices WebServices {
            get {
                return m_MyWebServicesObjectProvider.GetInstance;
            }
        }
    }
}
