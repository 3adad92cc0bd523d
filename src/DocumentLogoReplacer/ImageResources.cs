/*
 * Exposes named bitmaps from an embedded resource table through static properties, all reading
 * through one lazily created ResourceManager. Each property is a fixed-name lookup followed by a
 * cast, so the names used here have to match the entries in the compiled resources.
 */
namespace DocumentLogoReplacer {
    /// <summary>
    ///   The program's toolbar, menu and button images, read from Properties/Resources.resx beside
    ///   the flags of FlagImages.
    /// </summary>
    internal class ImageResources {
        
        /// <summary>
        /// Stays null until ResourceManager is first read; every bitmap property goes through that
        /// getter, never through this field directly.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // ReferenceEquals bypasses any overloaded equality operator, so this is a plain
                // null test; the manager is built once and reused for all later lookups.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the manifest resource name compiled into the
                    // assembly that holds ImageResources; if it does not, the first GetObject call
                    // throws MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("BatchDocumentImageReplacer.Properties.Resources", typeof(ImageResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// GetObject resolves the name for the current thread's UI culture and falls back to the
        /// neutral resources; a name with no entry returns null, which the cast passes on as a null
        /// Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap add1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("add1")));
            }
        }
        
        internal static System.Drawing.Bitmap arrow_right_blue {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_right_blue")));
            }
        }
        
        internal static System.Drawing.Bitmap brush2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("brush2")));
            }
        }
        
        internal static System.Drawing.Bitmap cart_icon_b_24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cart_icon_b_24")));
            }
        }
        
        internal static System.Drawing.Bitmap copy {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("copy")));
            }
        }
        
        internal static System.Drawing.Bitmap delete {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete")));
            }
        }
        
        internal static System.Drawing.Bitmap delete1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete1")));
            }
        }
        
        internal static System.Drawing.Bitmap earth {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("earth")));
            }
        }
        
        internal static System.Drawing.Bitmap exit {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("exit")));
            }
        }
        
        /// <summary>
        /// An entry stored under this name as anything other than a Bitmap makes the cast throw
        /// InvalidCastException instead of returning null.
        /// </summary>
        internal static System.Drawing.Bitmap facebook_24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("facebook_24")));
            }
        }
        
        internal static System.Drawing.Bitmap flash {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flash")));
            }
        }
        
        internal static System.Drawing.Bitmap flash1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("flash1")));
            }
        }
        
        internal static System.Drawing.Bitmap folder_add {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("folder_add")));
            }
        }
        
        internal static System.Drawing.Bitmap googleplus_24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("googleplus_24")));
            }
        }
        
        internal static System.Drawing.Bitmap help2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("help2")));
            }
        }
        
        internal static System.Drawing.Bitmap import1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("import1")));
            }
        }
        
        internal static System.Drawing.Bitmap key1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("key1")));
            }
        }
        
        internal static System.Drawing.Bitmap linkedin_24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("linkedin_24")));
            }
        }
        
        internal static System.Drawing.Bitmap mail {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("mail")));
            }
        }
        
        /// <summary>
        /// The same name-to-property pattern holds for every getter here, so adding an image means
        /// adding both the resource entry and a property whose string matches it exactly.
        /// </summary>
        internal static System.Drawing.Bitmap twitter_24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("twitter_24")));
            }
        }
    }
}
