namespace ZalraRex.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalraRex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap forbidden {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("forbidden", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap DownArrow {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("DownArrow", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap UpArrow {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("UpArrow", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap KeyboardKey {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("KeyboardKey", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap bullet_ball_glass_green {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bullet_ball_glass_green", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap bullet_ball_glass_green48 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bullet_ball_glass_green48", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap bullet_ball_glass_red {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bullet_ball_glass_red", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap bullet_ball_glass_red48 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bullet_ball_glass_red48", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap bullet_ball_glass_yellow {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bullet_ball_glass_yellow", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap bullet_ball_glass_yellow48 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bullet_ball_glass_yellow48", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap bullet_ball_glass_blue {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bullet_ball_glass_blue", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap bullet_ball_glass_blue48 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bullet_ball_glass_blue48", resourceCulture)));
            }
        }
    }
}
