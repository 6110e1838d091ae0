/*
 * Client for the CRM 2006 SOAP web service, together with the XML-serializable types it sends and
 * receives. CrmService turns each call into a SOAP request with SoapHttpClientProtocol.Invoke,
 * posting to the Url set in its constructor. It offers every operation both as a blocking call and
 * as a Begin/End pair. The other classes only carry data: their XML attributes fix the element
 * shape, and the XmlInclude lists on the base classes let XmlSerializer write and read each
 * subclass by its xsi:type. Records come back as a BusinessEntityCollection, either directly from
 * RetrieveMultiple or inside a RetrieveMultipleResponse from Execute.
 */
namespace MSDynamicsLinker {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    /// <summary>
    /// WebServiceBinding names the SOAP binding and the namespace the methods belong to; the
    /// XmlInclude makes CrmReference known to the serializer that the proxy builds for its
    /// messages.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CrmServiceSoap", Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrmReference))]
    public class CrmService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Written as the CallerId SOAP header on each call whose method carries a SoapHeader
        /// attribute naming this field. Required=false lets calls go out without it. Set it before
        /// a call for it to be sent.
        /// </summary>
        public CallerId CallerIdValue;

        /// <summary>
        /// Every request goes to Url, which holds the URL argument after construction. Credentials
        /// and timeout keep the SoapHttpClientProtocol defaults unless the caller sets them.
        /// </summary>
        public CrmService(string URL) {
            this.Url = "http://crm.example/mscrmservices/2006/crmservice.asmx";
            this.Url = URL;
        }

        /// <summary>
        /// The first attribute argument is the SOAPAction header value. Literal use with Wrapped
        /// style puts the parameters inside an element named after the method, and the reply is
        /// read from an element named Response.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/Execute", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Response", Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CallerIdValue", Required=false)]
        public Response Execute([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] Request Request) {
            // Invoke serializes the arguments in order, blocks until the reply arrives and returns
            // an array whose entry 0 is the return value; a SOAP fault is thrown as a
            // SoapException instead.
            object[] results = this.Invoke("Execute", new object[] {
                        Request});
            // Because Response lists RetrieveMultipleResponse in its XmlInclude, a reply tagged
            // with that xsi:type arrives as that subclass, and callers can cast to it.
            return ((Response)(results[0]));
        }
        
        /// <summary>
        /// Sends the same request without blocking. The callback, when given, runs once the reply
        /// arrives, and asyncState comes back through the IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginExecute(Request Request, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Execute", new object[] {
                        Request}, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from BeginExecute, blocks until that call ends and rethrows any
        /// error it met.
        /// </summary>
        public Response EndExecute(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Response)(results[0]));
        }
        
        /// <summary>
        /// Same wrapping rules as Execute, under its own SOAPAction.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/crm/2006/WebServices/Fetch", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("CallerIdValue", Required=false)]
        public string Fetch([System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")] string fetchXml) {
            // The query goes out as one string and the reply comes back as one string; neither is
            // parsed here.
            object[] results = this.Invoke("Fetch", new object[] {
                        fetchXml});
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Pairs with EndFetch, which gives the reply string.
        /// </summary>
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
            // The entity is written with its xsi:type, such as DynamicEntity, account or contact;
            // the result is the Guid that the service returns for the new record.
            object[] results = this.Invoke("Create", new object[] {
                        entity});
            return ((System.Guid)(results[0]));
        }
        
        /// <summary>
        /// Pairs with EndCreate, which gives that Guid.
        /// </summary>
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
            // Returns nothing, but a failure still surfaces as an exception thrown by Invoke.
            this.Invoke("Delete", new object[] {
                        entityName,
                        id});
        }
        
        /// <summary>
        /// Pairs with EndDelete, which only waits for the call and rethrows any error.
        /// </summary>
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
            // The three arguments become child elements in this order; the result may be any
            // subclass that BusinessEntity includes.
            object[] results = this.Invoke("Retrieve", new object[] {
                        entityName,
                        id,
                        columnSet});
            return ((BusinessEntity)(results[0]));
        }
        
        /// <summary>
        /// Pairs with EndRetrieve.
        /// </summary>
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
            // The query is written with its xsi:type, so a QueryByAttribute goes out with its
            // entity name and its attribute and value lists.
            object[] results = this.Invoke("RetrieveMultiple", new object[] {
                        query});
            return ((BusinessEntityCollection)(results[0]));
        }
        
        /// <summary>
        /// Pairs with EndRetrieveMultiple.
        /// </summary>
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
            // Like Delete, ignores what Invoke returns.
            this.Invoke("Update", new object[] {
                        entity});
        }
        
        /// <summary>
        /// Pairs with EndUpdate.
        /// </summary>
        public System.IAsyncResult BeginUpdate(BusinessEntity entity, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Update", new object[] {
                        entity}, callback, asyncState);
        }
        
        public void EndUpdate(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }

    /// <summary>
    /// Serialized as the CallerId header element: its type lives in the CoreTypes namespace and its
    /// root element in the WebServices one. Deriving from SoapHeader is what lets the proxy attach
    /// it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/CoreTypes")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices", IsNullable=true)]
    public class CallerId : System.Web.Services.Protocols.SoapHeader {
        
        /// <summary>
        /// Written as a CallerGuid child element.
        /// </summary>
        public System.Guid CallerGuid;
    }

    /// <summary>
    /// This type and the ones through SearchDirection belong to the Scheduling namespace; each
    /// public field becomes a child element of the same name.
    /// </summary>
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
    /// Arrays are written as a wrapper element with one child per entry, and null object fields are
    /// left out. Int fields are always written, as 0 when unset.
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
    /// The date and time fields become attributes, and Value becomes the text of the same element.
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

    /// <summary>
    /// Written by member name, Forward or Backward, not by number.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Scheduling")]
    public enum SearchDirection {
        
        Forward,
        
        Backward,
    }

    /// <summary>
    /// Base of the requests that Execute sends; each kind must be listed with XmlInclude so that
    /// XmlSerializer can write it with its xsi:type.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RetrieveMultipleRequest))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class Request {
    }

    /// <summary>
    /// ReturnDynamicEntities is always written, as true or false, since a bool field has no unset
    /// state.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RetrieveMultipleRequest : Request {
        
        public QueryBase Query;
        
        public bool ReturnDynamicEntities;
    }

    /// <summary>
    /// Result type of Execute; the XmlInclude lets the serializer read a RetrieveMultipleResponse
    /// into this slot.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RetrieveMultipleResponse))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class Response {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class RetrieveMultipleResponse : Response {
        
        /// <summary>
        /// Holds the matched records, in the same shape that RetrieveMultiple returns.
        /// </summary>
        public BusinessEntityCollection BusinessEntityCollection;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class BusinessEntityCollection {
        
        /// <summary>
        /// IsNullable=false makes the serializer skip null entries when writing, instead of sending
        /// nil elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public BusinessEntity[] BusinessEntities;
    }

    /// <summary>
    /// Base for records; the XmlInclude list is what allows a DynamicEntity, account or contact to
    /// stand in any BusinessEntity slot.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DynamicEntity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(account))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(contact))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class BusinessEntity {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class DynamicEntity : BusinessEntity {
        
        /// <summary>
        /// Written as a child element before the Properties list.
        /// </summary>
        public string Name;
        
        /// <summary>
        /// IsNullable=false leaves out the empty slots of the array, such as entry 0, which stands for
        /// the parameter string's header.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Property[] Properties;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class account : BusinessEntity {
        
        /// <summary>
        /// The record's own id, which tells Update which account to change.
        /// </summary>
        public System.Guid accountid;
        
        /// <summary>
        /// Written as a Lookup element: a type attribute plus the Guid as text.
        /// </summary>
        public Lookup primarycontactid;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class contact : BusinessEntity {
        
        /// <summary>
        /// Written as a child element holding the Guid.
        /// </summary>
        public System.Guid contactid;
        
        /// <summary>
        /// Written as a Customer element, the same shape as Lookup.
        /// </summary>
        public Customer parentcustomerid;
    }

    /// <summary>
    /// Base for the queries that RetrieveMultiple and RetrieveMultipleRequest carry; its XmlInclude
    /// names QueryByAttribute.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryByAttribute))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class QueryBase {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class QueryByAttribute : QueryBase {
        
        public string EntityName;
        
        /// <summary>
        /// Names of the attributes to match, paired by position with Values.
        /// </summary>
        public string[] Attributes;
        
        /// <summary>
        /// Entry i is the value that the attribute at entry i of Attributes must equal.
        /// </summary>
        public string[] Values;
    }

    /// <summary>
    /// Has no fields and no XmlInclude, so only an empty element can be written for it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ColumnSetBase {
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Customer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Lookup))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmReference {
        
        /// <summary>
        /// Names the entity that Value points to.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type;
        
        /// <summary>
        /// The Guid is written as element text, next to the type attribute.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public System.Guid Value;
    }

    /// <summary>
    /// Adds nothing to CrmReference; the subclass only changes the xsi:type that is written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class Customer : CrmReference {
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class Lookup : CrmReference {
    }

    /// <summary>
    /// One field of a DynamicEntity; the subclass carries its typed Value.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrmBooleanProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrmDateTimeProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrmDecimalProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrmFloatProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrmNumberProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrmMoneyProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PicklistProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StateProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StringProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomerProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UniqueIdentifierProperty))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class Property {
        
        /// <summary>
        /// Written as an attribute on the property element, with the typed value as a child
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name;
    }

    /// <summary>
    /// Each subclass below differs only in the type of its Value element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmBooleanProperty : Property {
        
        public CrmBoolean Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmDateTimeProperty : Property {
        
        public CrmDateTime Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmDecimalProperty : Property {
        
        public CrmDecimal Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmFloatProperty : Property {
        
        public CrmFloat Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmNumberProperty : Property {
        
        public CrmNumber Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmMoneyProperty : Property {
        
        public CrmMoney Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class PicklistProperty : Property {
        
        public Picklist Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class StateProperty : Property {
        
        /// <summary>
        /// Unlike the other typed properties, the value here is a plain string element.
        /// </summary>
        public string Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class StatusProperty : Property {
        
        public Status Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class StringProperty : Property {
        
        public string Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CustomerProperty : Property {
        
        public Customer Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class UniqueIdentifierProperty : Property {
        
        public UniqueIdentifier Value;
    }

    /// <summary>
    /// Like CrmDateTime, the values below carry the value as the element text; IsNull, sent as an
    /// XML attribute beside it, marks a field that is sent empty.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmBoolean {
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public bool Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmDecimal {
        
        /// <summary>
        /// Always written, as true or false, since the field is a bool.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsNull;
        
        /// <summary>
        /// Written as the element text, next to the IsNull attribute.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmFloat {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsNull;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public float Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmNumber {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsNull;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public int Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class CrmMoney {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsNull;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class Picklist {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsNull;
        
        /// <summary>
        /// The int code is written as element text.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public int Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class Status {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsNull;
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public int Value;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class UniqueIdentifier {
        
        /// <summary>
        /// The Guid is the element text, with no attributes.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public System.Guid Value;
    }
}
