/*
 * Acts as a SOAP client for five operations of a remote web service. Each operation comes in three
 * forms: a blocking method that passes its arguments through Invoke and casts the first reply
 * element, and a Begin/End pair built on BeginInvoke and EndInvoke for non-blocking use. The
 * attributes bind every method to its SOAP action as document-literal wrapped messages. All calls
 * share the endpoint set in the constructor.
 */
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Web.Services;

namespace Spider.MediaExtractorService {
    using System.Web.Services;
    
    
	/// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SetGetURLSoap", Namespace="http://tempuri.org/")]
    public class SetGetURL : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public SetGetURL() {
            // Default endpoint for every call; callers can assign Url before invoking to point the
            // proxy at another server, since Invoke reads it for each request.
            this.Url = "http://www.evnodor.com/MerdiaExtractorService/SetGetURL.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetUserRegistration", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SetUserRegistration(string sFirstName, string sLastName, string sMail, string ProdName, string VerNumber) {
            // Invoke finds this method's SOAP attributes by the name given, so the name must match
            // this method exactly, and it serializes the array in parameter order as the wrapped
            // request element.
            object[] results = this.Invoke("SetUserRegistration", new object[] {
                        sFirstName,
                        sLastName,
                        sMail,
                        ProdName,
                        VerNumber});
            // The first element holds the response's return value; a nil reply casts to null
            // rather than throwing.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetUserRegistration(string sFirstName, string sLastName, string sMail, string ProdName, string VerNumber, System.AsyncCallback callback, object asyncState) {
            // Starts the same request without blocking; the callback runs when the reply arrives,
            // and asyncState comes back through the IAsyncResult's AsyncState.
            return this.BeginInvoke("SetUserRegistration", new object[] {
                        sFirstName,
                        sLastName,
                        sMail,
                        ProdName,
                        VerNumber}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndSetUserRegistration(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult from BeginSetUserRegistration; it waits for completion
            // if needed and rethrows any SOAP fault or transport error here.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUrlID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetUrlID(string strKeyWord, string strCat) {
            // Same Invoke pattern; the two arguments travel as keyword then category in the
            // wrapped request.
            object[] results = this.Invoke("GetUrlID", new object[] {
                        strKeyWord,
                        strCat});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUrlID(string strKeyWord, string strCat, System.AsyncCallback callback, object asyncState) {
            // Asynchronous counterpart; pair it with EndGetUrlID using the returned IAsyncResult.
            return this.BeginInvoke("GetUrlID", new object[] {
                        strKeyWord,
                        strCat}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndGetUrlID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUrlFromID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetUrlFromID(string[] strID) {
            // The whole ID array goes as a single argument, so it is wrapped in its own element
            // inside the one-item parameter array.
            object[] results = this.Invoke("GetUrlFromID", new object[] {
                        strID});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetUrlFromID(string[] strID, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUrlFromID", new object[] {
                        strID}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndGetUrlFromID(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetUrl", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] SetUrl(string[] strURLs, string sKey) {
            // Sends the URL list together with sKey; the result is another string array read from
            // results[0].
            object[] results = this.Invoke("SetUrl", new object[] {
                        strURLs,
                        sKey});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetUrl(string[] strURLs, string sKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetUrl", new object[] {
                        strURLs,
                        sKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndSetUrl(System.IAsyncResult asyncResult) {
            // Ends a BeginSetUrl call; its IAsyncResult is needed here to collect the reply or the
            // fault.
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetKeyWords", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetKeyWords(string sKey) {
            // Single-argument request keyed by sKey; the reply is read the same way as in the
            // other array operations.
            object[] results = this.Invoke("GetKeyWords", new object[] {
                        sKey});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetKeyWords(string sKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetKeyWords", new object[] {
                        sKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public string[] EndGetKeyWords(System.IAsyncResult asyncResult) {
            // Blocks until the GetKeyWords reply arrives when the asynchronous call has not
            // finished yet.
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
    }
}
