namespace App.Responses {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class LocalizedStrings {
        
        private static global::System.Resources.ResourceManager resourceManager;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LocalizedStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceManager, null)) {
                    global::System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager("A.G", typeof(LocalizedStrings).Assembly);
                    resourceManager = manager;
                }
                return resourceManager;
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
        
        internal static string LocalizedText01() {
            return ResourceManager.GetString(global::Dav.DavNames.aC(), resourceCulture);
        }
        
        internal static string LocalizedText02() {
            return ResourceManager.GetString(global::Dav.DavNames.ac(), resourceCulture);
        }
        
        internal static string LocalizedText03() {
            return ResourceManager.GetString(global::Dav.DavNames.aD(), resourceCulture);
        }
        
        internal static string LocalizedText04() {
            return ResourceManager.GetString(global::Dav.DavNames.ad(), resourceCulture);
        }
        
        internal static string LocalizedText05() {
            return ResourceManager.GetString(global::Dav.DavNames.aE(), resourceCulture);
        }
        
        internal static string LocalizedText06() {
            return ResourceManager.GetString(global::Dav.DavNames.ae(), resourceCulture);
        }
        
        internal static string LocalizedText07() {
            return ResourceManager.GetString(global::Dav.DavNames.aF(), resourceCulture);
        }
        
        internal static string LocalizedText08() {
            return ResourceManager.GetString(global::Dav.DavNames.af(), resourceCulture);
        }
        
        internal static string LocalizedText09() {
            return ResourceManager.GetString(global::Dav.DavNames.aG(), resourceCulture);
        }
        
        internal static string LocalizedText10() {
            return ResourceManager.GetString(global::Dav.DavNames.ag(), resourceCulture);
        }
        
        internal static string LocalizedText11() {
            return ResourceManager.GetString(global::Dav.DavNames.aH(), resourceCulture);
        }
        
        internal static string LocalizedText12() {
            return ResourceManager.GetString(global::Dav.DavNames.ah(), resourceCulture);
        }
        
        internal static string LocalizedText13() {
            return ResourceManager.GetString(global::Dav.DavNames.aI(), resourceCulture);
        }
        
        internal static string LocalizedText14() {
            return ResourceManager.GetString(global::Dav.DavNames.ai(), resourceCulture);
        }
        
        internal static string LocalizedText15() {
            return ResourceManager.GetString(global::Dav.DavNames.aJ(), resourceCulture);
        }
        
        internal static string LocalizedText16() {
            return ResourceManager.GetString(global::Dav.DavNames.aj(), resourceCulture);
        }
        
        internal static string LocalizedText17() {
            return ResourceManager.GetString(global::Dav.DavNames.aK(), resourceCulture);
        }
        
        internal static string LocalizedText18() {
            return ResourceManager.GetString(global::Dav.DavNames.ak(), resourceCulture);
        }
        
        internal static string LocalizedText19() {
            return ResourceManager.GetString(global::Dav.DavNames.aL(), resourceCulture);
        }
        
        internal static string LocalizedText20() {
            return ResourceManager.GetString(global::Dav.DavNames.al(), resourceCulture);
        }
        
        internal static string LocalizedText21() {
            return ResourceManager.GetString(global::Dav.DavNames.aM(), resourceCulture);
        }
        
        internal static string LocalizedText22() {
            return ResourceManager.GetString(global::Dav.DavNames.am(), resourceCulture);
        }
        
        internal static string LocalizedText23() {
            return ResourceManager.GetString(global::Dav.DavNames.aN(), resourceCulture);
        }
        
        internal static string LocalizedText24() {
            return ResourceManager.GetString(global::Dav.DavNames.an(), resourceCulture);
        }
        
        internal static string LocalizedText25() {
            return ResourceManager.GetString(global::Dav.DavNames.aO(), resourceCulture);
        }
        
        internal static string LocalizedText26() {
            return ResourceManager.GetString(global::Dav.DavNames.ao(), resourceCulture);
        }
        
        internal static string LocalizedText27() {
            return ResourceManager.GetString(global::Dav.DavNames.aP(), resourceCulture);
        }
        
        internal static string LocalizedText28() {
            return ResourceManager.GetString(global::Dav.DavNames.ap(), resourceCulture);
        }
        
        internal static string LocalizedText29() {
            return ResourceManager.GetString(global::Dav.DavNames.aQ(), resourceCulture);
        }
        
        internal static string LocalizedText30() {
            return ResourceManager.GetString(global::Dav.DavNames.aq(), resourceCulture);
        }
        
        internal static string LocalizedText31() {
            return ResourceManager.GetString(global::Dav.DavNames.aR(), resourceCulture);
        }
        
        internal static string LocalizedText32() {
            return ResourceManager.GetString(global::Dav.DavNames.ar(), resourceCulture);
        }
        
        internal static string LocalizedText33() {
            return ResourceManager.GetString(global::Dav.DavNames.aS(), resourceCulture);
        }
        
        internal static string LocalizedText34() {
            return ResourceManager.GetString(global::Dav.DavNames.@as(), resourceCulture);
        }
        
        internal static string LocalizedText35() {
            return ResourceManager.GetString(global::Dav.DavNames.aT(), resourceCulture);
        }
        
        internal static string LocalizedText36() {
            return ResourceManager.GetString(global::Dav.DavNames.at(), resourceCulture);
        }
        
        internal static string LocalizedText37() {
            return ResourceManager.GetString(global::Dav.DavNames.aU(), resourceCulture);
        }
        
        internal static string LocalizedText38() {
            return ResourceManager.GetString(global::Dav.DavNames.au(), resourceCulture);
        }
        
        internal static string LocalizedText39() {
            return ResourceManager.GetString(global::Dav.DavNames.aV(), resourceCulture);
        }
        
        internal static string LocalizedText40() {
            return ResourceManager.GetString(global::Dav.DavNames.av(), resourceCulture);
        }
        
        internal static string LocalizedText41() {
            return ResourceManager.GetString(global::Dav.DavNames.aW(), resourceCulture);
        }
        
        internal static string LocalizedText42() {
            return ResourceManager.GetString(global::Dav.DavNames.aw(), resourceCulture);
        }
        
        internal static string LocalizedText43() {
            return ResourceManager.GetString(global::Dav.DavNames.aX(), resourceCulture);
        }
        
        internal static string LocalizedText44() {
            return ResourceManager.GetString(global::Dav.DavNames.ax(), resourceCulture);
        }
        
        internal static string LocalizedText45() {
            return ResourceManager.GetString(global::Dav.DavNames.aY(), resourceCulture);
        }
        
        internal static string LocalizedText46() {
            return ResourceManager.GetString(global::Dav.DavNames.ay(), resourceCulture);
        }
        
        internal static string LocalizedText47() {
            return ResourceManager.GetString(global::Dav.DavNames.aZ(), resourceCulture);
        }
        
        internal static string LocalizedText48() {
            return ResourceManager.GetString(global::Dav.DavNames.az(), resourceCulture);
        }
        
        internal static string LocalizedText49() {
            return ResourceManager.GetString(global::Dav.DavNames.BA(), resourceCulture);
        }
        
        internal static string LocalizedText50() {
            return ResourceManager.GetString(global::Dav.DavNames.Ba(), resourceCulture);
        }
        
        internal static string LocalizedText51() {
            return ResourceManager.GetString(global::Dav.DavNames.BB(), resourceCulture);
        }
        
        internal static string LocalizedText52() {
            return ResourceManager.GetString(global::Dav.DavNames.Bb(), resourceCulture);
        }
        
        internal static string LocalizedText53() {
            return ResourceManager.GetString(global::Dav.DavNames.BC(), resourceCulture);
        }
        
        internal static string LocalizedText54() {
            return ResourceManager.GetString(global::Dav.DavNames.Bc(), resourceCulture);
        }
        
        internal static string LocalizedText55() {
            return ResourceManager.GetString(global::Dav.DavNames.BD(), resourceCulture);
        }
        
        internal static string LocalizedText56() {
            return ResourceManager.GetString(global::Dav.DavNames.Bd(), resourceCulture);
        }
        
        internal static string LocalizedText57() {
            return ResourceManager.GetString(global::Dav.DavNames.BE(), resourceCulture);
        }
        
        internal static string LocalizedText58() {
            return ResourceManager.GetString(global::Dav.DavNames.Be(), resourceCulture);
        }
        
        internal static string LocalizedText59() {
            return ResourceManager.GetString(global::Dav.DavNames.BF(), resourceCulture);
        }
        
        internal static string LocalizedText60() {
            return ResourceManager.GetString(global::Dav.DavNames.Bf(), resourceCulture);
        }
        
        internal static string LocalizedText61() {
            return ResourceManager.GetString(global::Dav.DavNames.BG(), resourceCulture);
        }
        
        internal static string LocalizedText62() {
            return ResourceManager.GetString(global::Dav.DavNames.Bg(), resourceCulture);
        }
        
        internal static string LocalizedText63() {
            return ResourceManager.GetString(global::Dav.DavNames.BH(), resourceCulture);
        }
        
        internal static string LocalizedText64() {
            return ResourceManager.GetString(global::Dav.DavNames.Bh(), resourceCulture);
        }
        
        internal static string LocalizedText65() {
            return ResourceManager.GetString(global::Dav.DavNames.BI(), resourceCulture);
        }
        
        internal static string LocalizedText66() {
            return ResourceManager.GetString(global::Dav.DavNames.Bi(), resourceCulture);
        }
        
        internal static string LocalizedText67() {
            return ResourceManager.GetString(global::Dav.DavNames.BJ(), resourceCulture);
        }
        
        internal static string LocalizedText68() {
            return ResourceManager.GetString(global::Dav.DavNames.Bj(), resourceCulture);
        }
        
        internal static string LocalizedText69() {
            return ResourceManager.GetString(global::Dav.DavNames.BK(), resourceCulture);
        }
        
        internal static string LocalizedText70() {
            return ResourceManager.GetString(global::Dav.DavNames.Bk(), resourceCulture);
        }
        
        internal static string LocalizedText71() {
            return ResourceManager.GetString(global::Dav.DavNames.BL(), resourceCulture);
        }
        
        internal static string LocalizedText72() {
            return ResourceManager.GetString(global::Dav.DavNames.Bl(), resourceCulture);
        }
        
        internal static string LocalizedText73() {
            return ResourceManager.GetString(global::Dav.DavNames.BM(), resourceCulture);
        }
        
        internal static string LocalizedText74() {
            return ResourceManager.GetString(global::Dav.DavNames.Bm(), resourceCulture);
        }
        
        internal static string LocalizedText75() {
            return ResourceManager.GetString(global::Dav.DavNames.BN(), resourceCulture);
        }
        
        internal static string LocalizedText76() {
            return ResourceManager.GetString(global::Dav.DavNames.Bn(), resourceCulture);
        }
        
        internal static string LocalizedText77() {
            return ResourceManager.GetString(global::Dav.DavNames.BO(), resourceCulture);
        }
        
        internal static string LocalizedText78() {
            return ResourceManager.GetString(global::Dav.DavNames.Bo(), resourceCulture);
        }
        
        internal static string LocalizedText79() {
            return ResourceManager.GetString(global::Dav.DavNames.BP(), resourceCulture);
        }
        
        internal static string LocalizedText80() {
            return ResourceManager.GetString(global::Dav.DavNames.Bp(), resourceCulture);
        }
        
        internal static string LocalizedText81() {
            return ResourceManager.GetString(global::Dav.DavNames.BQ(), resourceCulture);
        }
        
        internal static string LocalizedText82() {
            return ResourceManager.GetString(global::Dav.DavNames.Bq(), resourceCulture);
        }
        
        internal static string LocalizedText83() {
            return ResourceManager.GetString(global::Dav.DavNames.BR(), resourceCulture);
        }
        
        internal static string LocalizedText84() {
            return ResourceManager.GetString(global::Dav.DavNames.Br(), resourceCulture);
        }
        
        internal static string LocalizedText85() {
            return ResourceManager.GetString(global::Dav.DavNames.BS(), resourceCulture);
        }
        
        internal static string LocalizedText86() {
            return ResourceManager.GetString(global::Dav.DavNames.Bs(), resourceCulture);
        }
        
        internal static string LocalizedText87() {
            return ResourceManager.GetString(global::Dav.DavNames.BT(), resourceCulture);
        }
        
        internal static string LocalizedText88() {
            return ResourceManager.GetString(global::Dav.DavNames.Bt(), resourceCulture);
        }
        
        internal static string LocalizedText89() {
            return ResourceManager.GetString(global::Dav.DavNames.BU(), resourceCulture);
        }
        
        internal static string LocalizedText90() {
            return ResourceManager.GetString(global::Dav.DavNames.Bu(), resourceCulture);
        }
        
        internal static string LocalizedText91() {
            return ResourceManager.GetString(global::Dav.DavNames.BV(), resourceCulture);
        }
    }
}
