namespace Sudoku {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class local_strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal local_strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sudoku.local_strings", typeof(local_strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AreYouSure {
            get {
                return ResourceManager.GetString("AreYouSure", resourceCulture);
            }
        }

        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string LEVEL {
            get {
                return ResourceManager.GetString("LEVEL", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string ooops {
            get {
                return ResourceManager.GetString("ooops", resourceCulture);
            }
        }
        
        internal static string Outofpencils {
            get {
                return ResourceManager.GetString("Outofpencils", resourceCulture);
            }
        }
        
        internal static string OutofTime {
            get {
                return ResourceManager.GetString("OutofTime", resourceCulture);
            }
        }
        
        internal static string PENCILS {
            get {
                return ResourceManager.GetString("PENCILS", resourceCulture);
            }
        }
        
        internal static string Playersaretied {
            get {
                return ResourceManager.GetString("Playersaretied", resourceCulture);
            }
        }
        
        internal static string PUZZLECOUNT {
            get {
                return ResourceManager.GetString("PUZZLECOUNT", resourceCulture);
            }
        }
        
        internal static string ReturnToMainMenu1 {
            get {
                return ResourceManager.GetString("ReturnToMainMenu1", resourceCulture);
            }
        }

        internal static string ReturnToMainMenu2 {
            get {
                return ResourceManager.GetString("ReturnToMainMenu2", resourceCulture);
            }
        }
        
        internal static string ReturntoMenu {
            get {
                return ResourceManager.GetString("ReturntoMenu", resourceCulture);
            }
        }
        
        internal static string ReturntoXboxLive {
            get {
                return ResourceManager.GetString("ReturntoXboxLive", resourceCulture);
            }
        }
        
        internal static string SCORE {
            get {
                return ResourceManager.GetString("SCORE", resourceCulture);
            }
        }
        
        internal static string scoreis {
            get {
                return ResourceManager.GetString("scoreis", resourceCulture);
            }
        }
        
        internal static string SECONDS {
            get {
                return ResourceManager.GetString("SECONDS", resourceCulture);
            }
        }
        
        internal static string Thewinneris {
            get {
                return ResourceManager.GetString("Thewinneris", resourceCulture);
            }
        }
        
        internal static string TIME {
            get {
                return ResourceManager.GetString("TIME", resourceCulture);
            }
        }
        
        internal static string TIMEREMAINING {
            get {
                return ResourceManager.GetString("TIMEREMAINING", resourceCulture);
            }
        }
        
        internal static string TRIALTIMEREMAINING {
            get {
                return ResourceManager.GetString("TRIALTIMEREMAINING", resourceCulture);
            }
        }
        
        internal static string WouldYouLikeToExit {
            get {
                return ResourceManager.GetString("WouldYouLikeToExit", resourceCulture);
            }
        }
        
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        internal static string YouMustBeLoggedIn {
            get {
                return ResourceManager.GetString("YouMustBeLoggedIn", resourceCulture);
            }
        }
        
        internal static string Yourscoreis {
            get {
                return ResourceManager.GetString("Yourscoreis", resourceCulture);
            }
        }
    }
}
