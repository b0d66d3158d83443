/*
 * Declares the SOAP message contracts and the client proxy for a licence-check service with three
 * validation calls plus a parameterless IsValid_Client. Every request class carries an AuthHeader
 * holding a single AccessCode, sent as a SOAP header. Every other field goes into a body element
 * named by WrapperName, in the sequence set by each member's Order. The public wrapper methods on
 * the client copy their arguments into a request object and pass it to the explicit interface
 * implementation. That implementation forwards the request to ClientBase's Channel, and the
 * wrapper then returns only the result string from the response.
 */
#pragma warning disable 1591

namespace EvnoNor.Quatelix_WSDL {
    using System.ServiceModel;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class AuthHeader {
        
        /// <summary>
        /// AccessCode is the header's only element, so AuthHeader serializes to a single element in
        /// the tempuri.org namespace; a null AccessCode leaves that element out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string AccessCode { get; set; }
    }
    
    [MessageContractAttribute(WrapperName="IsValid_ExternalClient", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class IsValid_ExternalClientRequest {
        
        /// <summary>
        /// MessageHeader puts AuthHeader in the SOAP header instead of the wrapped body, so this
        /// request's body wrapper element is empty.
        /// </summary>
        [MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public AuthHeader AuthHeader;
    }
    
    [MessageContractAttribute(WrapperName="IsValid_ExternalClientResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class IsValid_ExternalClientResponse {
        
        /// <summary>
        /// The reply carries one string, read from inside the IsValid_ExternalClientResponse
        /// wrapper element.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string IsValid_ExternalClientResult;
    }
    
    [MessageContractAttribute(WrapperName="IsValid_ExternalClient_1", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class IsValid_ExternalClient_1Request {
        
        /// <summary>
        /// As in the other requests, the credentials travel in the SOAP header, separate from the
        /// ordered body fields below.
        /// </summary>
        [MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public AuthHeader AuthHeader;
        
        /// <summary>
        /// The Order values 0 to 6 fix the sequence in which the body elements are written, so
        /// renumbering them changes the message on the wire even if no field is renamed.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string ProductID;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string strEmail_ID;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string strReg_Code;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string strMacID;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string strLANIPAddress;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string strNETIPAddress;
        
        /// <summary>
        /// strStatus is the last body element (Order=6) and is passed through as given by the
        /// caller.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public string strStatus;
    }
    
    [MessageContractAttribute(WrapperName="IsValid_ExternalClient_1Response", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class IsValid_ExternalClient_1Response {
        
        /// <summary>
        /// The single result string that the public IsValid_ExternalClient_1 wrapper returns to its
        /// caller.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string IsValid_ExternalClient_1Result;
    }
    
    [MessageContractAttribute(WrapperName="IsValid_ExternalClient_Free", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class IsValid_ExternalClient_FreeRequest {
        
        [MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public AuthHeader AuthHeader;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string ProductID;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string strEmail_ID;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string strFirstName;
        
        /// <summary>
        /// Country_ID is an int, unlike the string fields, so it is always sent and defaults to 0
        /// when the caller leaves it unset.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public int Country_ID;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=4)]
        public string strMacID;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=5)]
        public string strLANIPAddress;
        
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=6)]
        public string strNETIPAddress;
        
        /// <summary>
        /// Order 7 makes strStatus the eighth body element here, one place later than in
        /// IsValid_ExternalClient_1Request because this request adds strFirstName and Country_ID.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=7)]
        public string strStatus;
    }
    
    [MessageContractAttribute(WrapperName="IsValid_ExternalClient_FreeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class IsValid_ExternalClient_FreeResponse {
        
        /// <summary>
        /// The reply string for the free registration call, returned by the public
        /// IsValid_ExternalClient_Free wrapper.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string IsValid_ExternalClient_FreeResult;
    }
    
    /// <summary>
    /// Client of the old SOAP service; its endpoint, named quatelix_pathfinder_614_vldSoap, comes
    /// from the calling program's system.serviceModel/client section.
    /// </summary>
    public partial class quatelix_pathfinder_614_vldSoapClient : ClientBase<quatelix_pathfinder_614_vldSoap>, quatelix_pathfinder_614_vldSoap {
        
        /// <summary>
        /// No endpoint name or binding is passed, so ClientBase looks up the whole endpoint in
        /// configuration when this object is constructed.
        /// </summary>
        public quatelix_pathfinder_614_vldSoapClient() {
        }
        
        /// <summary>
        /// This call needs no request wrapper or header object, so it goes straight to the channel
        /// and returns its bool.
        /// </summary>
        public bool IsValid_Client() {
            return base.Channel.IsValid_Client();
        }
        
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through a
        /// quatelix_pathfinder_614_vldSoap reference; the request goes to the channel unchanged.
        /// </summary>
        IsValid_ExternalClientResponse quatelix_pathfinder_614_vldSoap.IsValid_ExternalClient(IsValid_ExternalClientRequest request) {
            return base.Channel.IsValid_ExternalClient(request);
        }
        
        /// <summary>
        /// The public method of the same name below reaches this one through an interface cast.
        /// </summary>
        IsValid_ExternalClient_1Response quatelix_pathfinder_614_vldSoap.IsValid_ExternalClient_1(IsValid_ExternalClient_1Request request) {
            return base.Channel.IsValid_ExternalClient_1(request);
        }
        
        /// <summary>
        /// Each argument is copied into the field of the same name. For example, a call with
        /// strReg_Code "REG-1" and strStatus "P" sends those two values as body elements 2 and 6.
        /// </summary>
        public string IsValid_ExternalClient_1(AuthHeader AuthHeader, string ProductID, string strEmail_ID, string strReg_Code, string strMacID, string strLANIPAddress, string strNETIPAddress, string strStatus) {
            IsValid_ExternalClient_1Request inValue = new IsValid_ExternalClient_1Request();
            inValue.AuthHeader = AuthHeader;
            inValue.ProductID = ProductID;
            inValue.strEmail_ID = strEmail_ID;
            inValue.strReg_Code = strReg_Code;
            inValue.strMacID = strMacID;
            inValue.strLANIPAddress = strLANIPAddress;
            inValue.strNETIPAddress = strNETIPAddress;
            inValue.strStatus = strStatus;
            // The cast is needed because the method that takes a request object is an explicit
            // implementation and is hidden on the class itself. Only
            // IsValid_ExternalClient_1Result is returned.
            return ((quatelix_pathfinder_614_vldSoap)(this)).IsValid_ExternalClient_1(inValue).IsValid_ExternalClient_1Result;
        }
        
        /// <summary>
        /// This is an explicit implementation like the one above and forwards the free-registration
        /// request to the channel without changes.
        /// </summary>
        IsValid_ExternalClient_FreeResponse quatelix_pathfinder_614_vldSoap.IsValid_ExternalClient_Free(IsValid_ExternalClient_FreeRequest request) {
            return base.Channel.IsValid_ExternalClient_Free(request);
        }
        
        /// <summary>
        /// This builds the free-registration request. It has no registration code, and it adds
        /// strFirstName and the numeric Country_ID in body positions 2 and 3.
        /// </summary>
        public string IsValid_ExternalClient_Free(AuthHeader AuthHeader, string ProductID, string strEmail_ID, string strFirstName, int Country_ID, string strMacID, string strLANIPAddress, string strNETIPAddress, string strStatus) {
            IsValid_ExternalClient_FreeRequest inValue = new IsValid_ExternalClient_FreeRequest();
            inValue.AuthHeader = AuthHeader;
            inValue.ProductID = ProductID;
            inValue.strEmail_ID = strEmail_ID;
            inValue.strFirstName = strFirstName;
            inValue.Country_ID = Country_ID;
            inValue.strMacID = strMacID;
            inValue.strLANIPAddress = strLANIPAddress;
            inValue.strNETIPAddress = strNETIPAddress;
            inValue.strStatus = strStatus;
            // As with IsValid_ExternalClient_1, the call goes through the interface, and only the
            // result string is returned from the response.
            return ((quatelix_pathfinder_614_vldSoap)(this)).IsValid_ExternalClient_Free(inValue).IsValid_ExternalClient_FreeResult;
        }
    }
}

#pragma warning restore 1591
