/*
 * Provides a SOAP client for the metadata web service, built on SoapHttpClientProtocol. Each
 * operation comes as a blocking method plus a Begin/End pair. All three forms send the same
 * request through the base class, which builds a wrapped literal message from the blocking
 * method's SoapDocumentMethod attribute and uses XmlSerializer to turn the reply into the metadata
 * types. Callers construct the client with the endpoint address and then call any operation. Each
 * Begin call must be matched by the End of the same operation, passing the IAsyncResult it
 * returned.
 */
namespace MSDynamicsLinker
{
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these proxy methods. The class-level
    /// XmlInclude adds the two array types to those the proxy's serializers know.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MetadataServiceSoap", Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityMetadata[]))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttributeMetadata[]))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class MetadataService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Every call goes to the address passed in, because that assignment comes last.
        /// </summary>
        public MetadataService(string Url)
        {
            this.Url = "http://crmserver.example/mscrmservices/2006/MetadataService.asmx";
            this.Url = Url;
        }

        /// <summary>
        /// Invoke and BeginInvoke find this attribute through the name string they are given, so
        /// that string must match this method's name. Wrapped style puts the flags inside a
        /// RetrieveMetadata element in the request namespace.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/RetrieveMetadata", RequestNamespace="http://schemas.microsoft.com/crm/2006/WebServices", ResponseNamespace="http://schemas.microsoft.com/crm/2006/WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Metadata RetrieveMetadata(MetadataFlags flags)
        {
            // Blocks until the reply arrives and throws SoapException when the server returns a
            // fault. Slot 0 of the results holds the return value, and the cast throws if it is
            // not a Metadata.
            object[] results = this.Invoke("RetrieveMetadata", new object[] {
                        flags});
            return ((Metadata)(results[0]));
        }

        public System.IAsyncResult BeginRetrieveMetadata(MetadataFlags flags, System.AsyncCallback callback, object asyncState)
        {
            // Returns at once. The callback, if one is given, runs when the reply is in, and
            // asyncState comes back through the IAsyncResult.
            return this.BeginInvoke("RetrieveMetadata", new object[] {
                        flags}, callback, asyncState);
        }

        public Metadata EndRetrieveMetadata(System.IAsyncResult asyncResult)
        {
            // Needs the IAsyncResult from BeginRetrieveMetadata. A server fault is thrown here,
            // not from the Begin call.
            object[] results = this.EndInvoke(asyncResult);
            return ((Metadata)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/RetrieveEntityMetadata", RequestNamespace="http://schemas.microsoft.com/crm/2006/WebServices", ResponseNamespace="http://schemas.microsoft.com/crm/2006/WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EntityMetadata RetrieveEntityMetadata(string entityName, EntityFlags flags)
        {
            // Arguments go into the wrapped element in array order, which must match this method's
            // parameter order: entityName, then flags.
            object[] results = this.Invoke("RetrieveEntityMetadata", new object[] {
                        entityName,
                        flags});
            return ((EntityMetadata)(results[0]));
        }

        public System.IAsyncResult BeginRetrieveEntityMetadata(string entityName, EntityFlags flags, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RetrieveEntityMetadata", new object[] {
                        entityName,
                        flags}, callback, asyncState);
        }

        public EntityMetadata EndRetrieveEntityMetadata(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((EntityMetadata)(results[0]));
        }

        /// <summary>
        /// Declared to return the base type. The object may be one of the attribute subclasses when
        /// the reply names one through xsi:type, so check its runtime type before casting.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/RetrieveAttributeMetadata", RequestNamespace="http://schemas.microsoft.com/crm/2006/WebServices", ResponseNamespace="http://schemas.microsoft.com/crm/2006/WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AttributeMetadata RetrieveAttributeMetadata(string entityName, string attributeName)
        {
            object[] results = this.Invoke("RetrieveAttributeMetadata", new object[] {
                        entityName,
                        attributeName});
            return ((AttributeMetadata)(results[0]));
        }

        public System.IAsyncResult BeginRetrieveAttributeMetadata(string entityName, string attributeName, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RetrieveAttributeMetadata", new object[] {
                        entityName,
                        attributeName}, callback, asyncState);
        }

        public AttributeMetadata EndRetrieveAttributeMetadata(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((AttributeMetadata)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/GetTimestamp", RequestNamespace="http://schemas.microsoft.com/crm/2006/WebServices", ResponseNamespace="http://schemas.microsoft.com/crm/2006/WebServices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetTimestamp()
        {
            // There are no arguments, so an empty array is sent and the wrapped request element
            // has no children.
            object[] results = this.Invoke("GetTimestamp", new object[0]);
            return ((string)(results[0]));
        }

        public System.IAsyncResult BeginGetTimestamp(System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetTimestamp", new object[0], callback, asyncState);
        }

        public string EndGetTimestamp(System.IAsyncResult asyncResult)
        {
            // Pairs only with BeginGetTimestamp. The result is returned as text with no parsing.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
