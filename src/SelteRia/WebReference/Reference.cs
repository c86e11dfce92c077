namespace SelteRia.WebReference {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void LoginAuthorityCompletedEventHandler(object sender, LoginAuthorityCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetAuthorityAccountCompletedEventHandler(object sender, GetAuthorityAccountCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void ModifyPasswordCompletedEventHandler(object sender, ModifyPasswordCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetUserInfoCompletedEventHandler(object sender, GetUserInfoCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetUserMailCompletedEventHandler(object sender, GetUserMailCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetUserRoleCompletedEventHandler(object sender, GetUserRoleCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void GetAuthorityMenuListCompletedEventHandler(object sender, GetAuthorityMenuListCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="DRAMERIA.CommonMenu")]
    public enum MsgLan {
        
        /// <remarks/>
        EN,
        
        /// <remarks/>
        ZH,
        
        /// <remarks/>
        ALL,
    }
}

namespace SelteRia.WebReference {
    
    
    /// <remarks/>
    [System.Web.Services.WebServiceBindingAttribute(Name="CommonWSSoap", Namespace="DRAMERIA.CommonMenu")]
    public partial class CommonMenuService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public CommonMenuService() {
            this.Url = global::SelteRia.Properties.Settings.Default.SelteRia_WebReference_CommonMenuService;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("DRAMERIA.CommonMenu/GetAuthorityMenuList", RequestNamespace="DRAMERIA.CommonMenu", ResponseNamespace="DRAMERIA.CommonMenu", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable GetAuthorityMenuList(string userID, string sysId) {
            object[] results = this.Invoke("GetAuthorityMenuList", new object[] {
                        userID,
                        sysId});
            return ((System.Data.DataTable)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("DRAMERIA.CommonMenu/LoginAuthority", RequestNamespace="DRAMERIA.CommonMenu", ResponseNamespace="DRAMERIA.CommonMenu", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool LoginAuthority(string userID, string password, string sysId, ref ErrMsg err) {
            object[] results = this.Invoke("LoginAuthority", new object[] {
                        userID,
                        password,
                        sysId,
                        err});
            err = ((ErrMsg)(results[1]));
            return ((bool)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="DRAMERIA.CommonMenu")]
    public partial class ErrMsg {
        
        /// <remarks/>
        public string MsgZH;
    }
    
    /// <remarks/>
    public partial class LoginAuthorityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal LoginAuthorityCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    public partial class GetAuthorityAccountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetAuthorityAccountCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    public partial class ModifyPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal ModifyPasswordCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    public partial class GetUserInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetUserInfoCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    public partial class GetUserMailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetUserMailCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    public partial class GetUserRoleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetUserRoleCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }
    
    /// <remarks/>
    public partial class GetAuthorityMenuListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        internal GetAuthorityMenuListCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
        }
    }
}
