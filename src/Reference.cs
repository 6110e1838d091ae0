namespace MSDynamicsLinker {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// SOAP client for the CRM 2006 web service. Each operation has a blocking call and a Begin/End
    /// pair that use the same operation name and argument order.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CrmServiceSoap", Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrmReference))]
    public class CrmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// When set, it is sent as the CallerId SOAP header on every operation, since each one
        /// declares the header with Required=false; when null, no header is sent.
        /// </summary>
        public CallerId CallerIdValue;

        /// <summary>
        /// The endpoint always comes from the argument, because the second assignment overwrites
        /// the first.
        /// </summary>
        public CrmService(string URL) {
            this.Url = "http://crm.example/mscrmservices/2006/crmservice.asmx";
            this.Url = URL;
        }

        /// <summary>
        /// The SOAP action, the literal use and the wrapped parameter style must match the service
        /// description, or the server will not match the request to Execute.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/Execute", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Response", Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CallerIdValue", Required=false)]
        public Response Execute([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] Request Request) {
            // Invoke returns the response parts in declared order, so element 0 is the single
            // return value.
            object[] results = this.Invoke("Execute", new object[] {
                        Request});
            return ((Response)(results[0]));
        }
        
        /// <summary>
        /// The operation name and argument order must match Execute, because the response is read
        /// back through the same method metadata.
        /// </summary>
        public System.IAsyncResult BeginExecute(Request Request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Execute", new object[] {
                        Request}, callback, asyncState);
        }
        
        /// <summary>
        /// Rethrows any SOAP fault or transport error that the asynchronous call ran into.
        /// </summary>
        public Response EndExecute(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Response)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/Fetch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CallerIdValue", Required=false)]
        public string Fetch([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] string fetchXml) {
            object[] results = this.Invoke("Fetch", new object[] {
                        fetchXml});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginFetch(string fetchXml, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Fetch", new object[] {
                        fetchXml}, callback, asyncState);
        }
        
        public string EndFetch(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/Create", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CallerIdValue", Required=false)]
        public System.Guid Create([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] BusinessEntity entity) {
            object[] results = this.Invoke("Create", new object[] {
                        entity});
            return ((System.Guid)(results[0]));
        }
        
        public System.IAsyncResult BeginCreate(BusinessEntity entity, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Create", new object[] {
                        entity}, callback, asyncState);
        }
        
        public System.Guid EndCreate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/Delete", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CallerIdValue", Required=false)]
        public void Delete([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] string entityName, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] System.Guid id) {
            this.Invoke("Delete", new object[] {
                        entityName,
                        id});
        }
        
        public System.IAsyncResult BeginDelete(string entityName, System.Guid id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Delete", new object[] {
                        entityName,
                        id}, callback, asyncState);
        }
        
        public void EndDelete(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/Retrieve", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CallerIdValue", Required=false)]
        public BusinessEntity Retrieve([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] string entityName, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] System.Guid id, [System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] ColumnSetBase columnSet) {
            object[] results = this.Invoke("Retrieve", new object[] {
                        entityName,
                        id,
                        columnSet});
            return ((BusinessEntity)(results[0]));
        }
        
        public System.IAsyncResult BeginRetrieve(string entityName, System.Guid id, ColumnSetBase columnSet, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Retrieve", new object[] {
                        entityName,
                        id,
                        columnSet}, callback, asyncState);
        }
        
        public BusinessEntity EndRetrieve(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BusinessEntity)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/RetrieveMultiple", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CallerIdValue", Required=false)]
        public BusinessEntityCollection RetrieveMultiple([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] QueryBase query) {
            object[] results = this.Invoke("RetrieveMultiple", new object[] {
                        query});
            return ((BusinessEntityCollection)(results[0]));
        }
        
        public System.IAsyncResult BeginRetrieveMultiple(QueryBase query, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RetrieveMultiple", new object[] {
                        query}, callback, asyncState);
        }
        
        public BusinessEntityCollection EndRetrieveMultiple(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BusinessEntityCollection)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/Update", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CallerIdValue", Required=false)]
        public void Update([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] BusinessEntity entity) {
            this.Invoke("Update", new object[] {
                        entity});
        }
        
        public System.IAsyncResult BeginUpdate(BusinessEntity entity, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Update", new object[] {
                        entity}, callback, asyncState);
        }
        
        public void EndUpdate(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }

    /// <summary>
    /// The type lives in the CoreTypes namespace while the root element is in WebServices; both
    /// must match what the server expects for the header.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/CoreTypes")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices", IsNullable=true)]
    public class CallerId : System.Web.Services.Protocols.SoapHeader {
        
        public System.Guid CallerGuid;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Scheduling")]
    public class ObjectiveRelation {
        
        public System.Guid ResourceSpecId;
        
        public string ObjectiveExpression;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Scheduling")]
    public class ConstraintRelation {
        
        public System.Guid ObjectId;
        
        public string ConstraintType;
        
        public string Constraints;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Scheduling")]
    public class RequiredResource {
        
        public System.Guid ResourceId;
        
        public System.Guid ResourceSpecId;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Scheduling")]
    public class AppointmentsToIgnore {
        
        public System.Guid[] Appointments;
        
        public System.Guid ResourceId;
    }

    /// <summary>
    /// Request contract for appointment searching; field names and the Scheduling namespace must
    /// match the service schema exactly, because XmlSerializer maps them by name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Scheduling")]
    public class AppointmentRequest {
        
        public System.Guid ServiceId;
        
        public int AnchorOffset;
        
        public int UserTimeZoneCode;
        
        public int RecurrenceDuration;
        
        public int RecurrenceTimeZoneCode;
        
        public AppointmentsToIgnore[] AppointmentsToIgnore;
        
        public RequiredResource[] RequiredResources;
        
        public CrmDateTime SearchWindowStart;
        
        public CrmDateTime SearchWindowEnd;
        
        public CrmDateTime SearchRecurrenceStart;
        
        public string SearchRecurrenceRule;
        
        public int Duration;
        
        public ConstraintRelation[] Constraints;
        
        public ObjectiveRelation[] Objectives;
        
        public SearchDirection Direction;
        
        public int NumberOfResults;
        
        public System.Guid[] Sites;
    }

    /// <summary>
    /// Date and time are sent as XML attributes and the value as the element text, all kept as
    /// strings with no parsing on the client.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmDateTime {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string date;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string time;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
}
