/*
 * Wraps the Microsoft CRM web service proxies in a COM-visible class that reports most outcomes as
 * MSDynamicsReturnCode values. ConnectToCRMServer has to run first: it builds the data and
 * metadata proxies and sets the connected flag that most other methods check before doing
 * anything. Metadata for one entity at a time is cached in Meta and MetaName, and
 * GetAttributesList and GetAttribute reuse it until a different entity is asked for. Each Create
 * method turns a parameter string into typed CRM properties through DynamicProperties, queries for
 * a likely duplicate, asks the user whether to go on, creates the record and can open its edit
 * page in Internet Explorer. Caught service errors leave their text in LastErrorMsg.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Diagnostics;


namespace MSDynamicsLinker
{
    /// <summary>
    /// AutoDual makes COM generate a dual interface from the public members, and the fixed Guid
    /// keeps the class identity stable for COM callers. Deriving from MarshalByRefObject means
    /// callers in another application domain reach the instance through a proxy.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("F2E340F8-FC16-4070-B67F-DB5A286DF324")]
    public class MSDynamicsService : MarshalByRefObject
    {
        /// <summary>
        /// Result codes of the service operations. Each value is also the index of its text in
        /// ErrorMessages, so the values must stay numbered from 0 without gaps. For example,
        /// deQueryError is 6 and GetErrorMessage reads ErrorMessages[6] for it.
        /// </summary>
        public enum MSDynamicsReturnCode 
        { deAllOK = 0,
          deUnexpectedError = 1,
          deServiceNotCreated = 2,
	      deMetaDataDidntRetrieved = 3,
          deWrongEntity = 4,
          deCantCreateEntity = 5,
          deQueryError = 6,
          deTestFailed = 7
        }
        /// <summary>
        /// Message texts indexed by MSDynamicsReturnCode, filled once by the constructor through
        /// FillErrorMsg.
        /// </summary>
        string[] ErrorMessages;
        /// <summary>
        /// Text of the last caught SOAP or network exception. After construction only the catch
        /// blocks write it, so a later successful call does not clear it.
        /// </summary>
        string LastErrorMsg;

        /// <summary>
        /// Proxy for record queries, creates, retrieves and updates; null until ConnectToCRMServer
        /// builds it.
        /// </summary>
        CrmService CrmConnection;
        /// <summary>
        /// Proxy for entity metadata; null until ConnectToCRMServer builds it, and reset to null
        /// when that method catches a SoapException.
        /// </summary>
        MetadataService MetaDataConnection;
        /// <summary>
        /// Host part given to ConnectToCRMServer, reused by every method that builds an edit page
        /// link.
        /// </summary>
        string ServerUrl;
        /// <summary>
        /// True once both proxies were built; guards RetrieveMetaData, the Create methods and
        /// MakeConnected.
        /// </summary>
        bool IsConnected;
        /// <summary>
        /// Cached metadata for the entity named in MetaName; the two fields are set together and
        /// cleared together.
        /// </summary>
        EntityMetadata Meta;
        /// <summary>
        /// Entity name that Meta belongs to; null means no usable cache, which forces
        /// GetAttributesList and GetAttribute to reload.
        /// </summary>
        string MetaName;

        /// <summary>
        /// Read-only view of the connected flag for COM callers.
        /// </summary>
        public bool IsConnectedToServer
        {
            get { return IsConnected; }
        }

        /// <summary>
        /// The order of the texts must match the enum values one to one. Adding a code without
        /// adding a text at the same position makes GetErrorMessage throw IndexOutOfRangeException
        /// for it.
        /// </summary>
        void FillErrorMsg()
        {
            ErrorMessages =
            new string[]{"Operation war successful.",
                          "An unexpected error occured.",
                          "Services do not exist now.",
				          "Metadata was not retrieved from the server.",
                          "Entity is not present",
                          "Entity was not created",
                          "Can't execute the query about entity presence",
                          "Test was failed"};
        }

        /// <summary>
        /// Loads the metadata for one entity and caches it with its name, so repeated calls for the
        /// same entity skip the server. On a SOAP or network failure both cache fields are cleared,
        /// which forces a reload on the next request.
        /// </summary>
        MSDynamicsReturnCode RetrieveMetaData(string EntityName)
        {
            // Without proxies there is nothing to ask; callers hand this code straight back to
            // their own caller.
            if (IsConnected == false)
                return MSDynamicsReturnCode.deServiceNotCreated;
          
            try         
            {
                // Both GetAttributesList and GetAttribute read Meta.Attributes from this result,
                // so the request asks for EntityFlags.All.
                Meta = MetaDataConnection.RetrieveEntityMetadata(EntityName, EntityFlags.All);
                // MetaName is written only after the call returns, so the name never pairs with
                // metadata from a failed request.
                MetaName = EntityName;
            }       
            catch (System.Exception ex) when (ex is System.Web.Services.Protocols.SoapException || ex is System.Net.WebException)
            {
                // Only SOAP and web exceptions are turned into a return code here; any other
                // exception type propagates to the caller.
                LastErrorMsg = ex.Message;
                Meta = null;
                MetaName = null;
                return MSDynamicsReturnCode.deMetaDataDidntRetrieved;
            }
            return MSDynamicsReturnCode.deAllOK;
        }

        /// <summary>
        /// Splits Param with StringParser.DivideString, then splits each piece after the first with
        /// DivideNPString into an attribute name, a type name and a value text, and builds the
        /// matching typed CRM property. It also fills StrID with the values of the name, firstname,
        /// lastname and companyname fields, which the Create methods use for their duplicate query.
        /// When Connect is true, one extra slot at the end of the array holds a reference to the
        /// ConnectTo record.
        /// </summary>
        Property[] DynamicProperties(string EntityName,
                                    string Param,
                                    bool Connect,
                                    Guid ConnectTo, out EntityID StrID)
        {
            StringParser Parser = new StringParser();
            StrID = new EntityID();
            Property[] crmProperty;
            string attrname = "";
            string attrType = "";
            string attrValue = "";
            // divide all string
            string[] Parameters = Parser.DivideString(Param);
            // Worked example: if Param divides into 4 pieces, the array has 4 slots, or 5 with
            // Connect, where index 4 is kept for the reference added at the end.
            if (Connect == true)
                crmProperty = new Property[Parameters.Length + 1];
            else
                crmProperty = new Property[Parameters.Length];

            //get attrtributes changing type
            for (int i = 1; i < Parameters.Length; i++)
            {
                // The loop starts at index 1, so Parameters[0] is never converted and
                // crmProperty[0] keeps its default; a type name that matches no case below also
                // leaves its slot at default.
                Parser.DivideNPString(Parameters[i], out attrname, out attrType, out attrValue);
                // Type names are matched exactly and case-sensitively against the text from the
                // parameter string.
                switch (attrType)
                {
                    //Boolean
                    case "Boolean":
                        CrmBooleanProperty BoolProp = new CrmBooleanProperty();
                        BoolProp.Name = attrname;
                        BoolProp.Value = new CrmBoolean();
                        // True only when the value text is exactly "2"; "1", "true" or an empty
                        // string all give false.
                        BoolProp.Value.Value = (attrValue == "2");
                        crmProperty[i] = BoolProp;
                        break;
                    //DateTime
                    case "DateTime":
                        CrmDateTimeProperty DateTimeProp = new CrmDateTimeProperty();
                        DateTimeProp.Name = attrname;
                        DateTimeProp.Value = new CrmDateTime();
                        // The date text is passed on without any parsing here, so a malformed date
                        // is not caught in this method.
                        DateTimeProp.Value.Value = attrValue;
                        crmProperty[i] = DateTimeProp;
                        break;
                    //Decimal
                    case "Decimal":
                        CrmDecimalProperty DecProp = new CrmDecimalProperty();
                        DecProp.Name = attrname;
                        DecProp.Value = new CrmDecimal();
                        try
                        {
                            // Convert.ToDecimal parses with the current culture, so the accepted
                            // decimal separator depends on the machine settings. Text beyond the
                            // decimal range raises OverflowException, which this catch does not
                            // handle.
                            DecProp.Value.Value = Convert.ToDecimal(attrValue);
                        }
                        catch (System.FormatException)
                        {
                            // The warning is modal, so building the properties waits until the
                            // user closes it; the field is then still sent, with its value marked
                            // null.
                            MessageBox.Show("The value " + attrValue + " for the field " + attrname + " has the incorrect format for the " + attrType + " type. Field value was set to NULL",
                              "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                              MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                            DecProp.Value.IsNull = true;
                        }
                        crmProperty[i] = DecProp;
                        break;
                    //Float
                    case "Float":
                        CrmFloatProperty FloatProp = new CrmFloatProperty();
                        FloatProp.Name = attrname;
                        FloatProp.Value = new CrmFloat();
                        try
                        {
                            // Same rule as Decimal: a FormatException gives a warning and a null
                            // value, while other conversion exceptions propagate out of
                            // DynamicProperties.
                            FloatProp.Value.Value = Convert.ToSingle(attrValue);
                        }
                        catch (System.FormatException)
                        {
                            MessageBox.Show("The value " + attrValue + " for the field " + attrname + " has the incorrect format for the " + attrType + " type. Field value was set to NULL",
                              "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                              MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                            FloatProp.Value.IsNull = true;
                        }
                        crmProperty[i] = FloatProp;
                        break;
                    //Integer
                    case "Integer":
                        CrmNumberProperty IntegerProp = new CrmNumberProperty();
                        IntegerProp.Name = attrname;
                        IntegerProp.Value = new CrmNumber();
                        try
                        {
                            // Text such as "12.5" fails with FormatException and becomes null;
                            // digits outside the Int32 range raise OverflowException, which is not
                            // caught here.
                            IntegerProp.Value.Value = Convert.ToInt32(attrValue);
                        }
                        catch (System.FormatException)
                        {
                            MessageBox.Show("The value " + attrValue + " for the field " + attrname + " has the incorrect format for the " + attrType + " type. Field value was set to NULL",
                              "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                              MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                            IntegerProp.Value.IsNull = true;
                        }
                        crmProperty[i] = IntegerProp;
                        break;
                    //Money
                    case "Money":
                        CrmMoneyProperty MonyProp = new CrmMoneyProperty();
                        MonyProp.Name = attrname;
                        MonyProp.Value = new CrmMoney();
                        try
                        {
                            // Money is parsed as a decimal, with the same culture and
                            // null-on-bad-format rules as the Decimal case.
                            MonyProp.Value.Value = Convert.ToDecimal(attrValue);                        
                        }
                        catch (System.FormatException)
                        {                            
                            MessageBox.Show("The value " + attrValue + " for the field " + attrname + " has the incorrect format for the " + attrType + " type. Field value was set to NULL", 
                                "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, 
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                            MonyProp.Value.IsNull = true;
                        }
                        crmProperty[i] = MonyProp;
                        break;
                    //Picklist
                    case "Picklist":
                        PicklistProperty PicklistProp = new PicklistProperty();
                        PicklistProp.Name = attrname;
                        PicklistProp.Value = new Picklist();
                        try
                        {
                            // Expects the numeric option value, the number that GetAttribute lists
                            // before " = " for a picklist.
                            PicklistProp.Value.Value = Convert.ToInt32(attrValue);
                        }
                        catch (System.FormatException)
                        {
                            MessageBox.Show("The value " + attrValue + " for the field " + attrname + " has the incorrect format for the " + attrType + " type. Field value was set to NULL",
                              "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                              MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                            PicklistProp.Value.IsNull = true;
                        }
                        crmProperty[i] = PicklistProp;
                        break;
                    //State
                    case "State":
                        StateProperty StateProp = new StateProperty();
                        StateProp.Name = attrname;
                        // The state value is passed as text without any conversion.
                        StateProp.Value = attrValue;
                        crmProperty[i] = StateProp;
                        break;
                    //Status
                    case "Status":
                        StatusProperty StatusProp = new StatusProperty();
                        StatusProp.Name = attrname;
                        StatusProp.Value = new Status();
                        try
                        {                            
                            // Expects the numeric status value; bad text becomes null after a
                            // warning.
                            StatusProp.Value.Value = Convert.ToInt32(attrValue);                            
                        }
                        catch (System.FormatException)
                        {
                            MessageBox.Show("The value " + attrValue + " for the field " + attrname + " has the incorrect format for the " + attrType + " type. Field value was set to NULL",
                              "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                              MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                            StatusProp.Value.IsNull = true;
                        }
                        crmProperty[i] = StatusProp;
                        break;
                    //String
                    case "String":
                    //Memo
                    case "Memo":
                        // String and Memo share this case; both become a StringProperty holding
                        // the raw value text.
                        StringProperty StringProp = new StringProperty();
                        StringProp.Name = attrname;
                        StringProp.Value = attrValue;
                        crmProperty[i] = StringProp;
                        break;
                }

                //get attributes for the unique check
                if (attrname == "name") StrID.Name = attrValue;
                // Together with the "name" check above, these run for every piece whatever its
                // type, including a type no case matched, so StrID gets the value as long as the
                // attribute name fits.
                if (attrname == "firstname") StrID.FirstName = attrValue;
                if (attrname == "lastname") StrID.LastName = attrValue;
                if (attrname == "companyname") StrID.CompanyName = attrValue;
            }
            //add a reference to the contact from account and vice versa
            if (Connect == true)
            {
                // A contact gets parentcustomerid pointing to ConnectTo as an account; any other
                // entity name gets primarycontactid pointing to ConnectTo. Only CreateAccount and
                // CreateContact can pass Connect as true.
                if (EntityName == "contact")
                {
                    CustomerProperty Prop1 = new CustomerProperty();
                    Prop1.Name = "parentcustomerid";
                    Prop1.Value = new Customer();
                    Prop1.Value.Value = ConnectTo;
                    Prop1.Value.type = "account";
                    // Index Parameters.Length is the extra last slot, which exists only because
                    // the array was sized one larger when Connect is true.
                    crmProperty[Parameters.Length] = Prop1;
                }
                else
                {
                    UniqueIdentifierProperty Prop1 = new UniqueIdentifierProperty();
                    Prop1.Name = "primarycontactid";
                    Prop1.Value = new UniqueIdentifier();
                    Prop1.Value.Value = ConnectTo;
                    crmProperty[Parameters.Length] = Prop1;
                }
            }
            // Slots not filled above keep their default value in the returned array.
            return crmProperty;
        }
        
        //methods
        public MSDynamicsService()
        {
            // Sends no request; IsConnected stays false until ConnectToCRMServer succeeds.
            LastErrorMsg = "";
            FillErrorMsg();
            MetaDataConnection = null;
            CrmConnection = null;
            IsConnected = false;
            Meta = null;
        }
        public string GetErrorMessage(MSDynamicsReturnCode ErrorCode)
        {
            // The code is cast straight to an index; a value outside the enum throws
            // IndexOutOfRangeException.
            return (ErrorMessages[(int)ErrorCode]);
        }
        public string GetLastErrorMsg()
        {
            return (LastErrorMsg);
        }
        public MSDynamicsReturnCode ConnectToCRMServer(string Url)
        {
            try
            {
                string MetadataUrl = "http://" + Url + "/mscrmservices/2006/MetadataService.asmx";
                string CrmUrl = "http://" + Url + "/mscrmservices/2006/CrmService.asmx";
                // Stored before the proxies are built, because the Show and Create methods build
                // their edit page links from it.
                ServerUrl = Url;
                CrmConnection = new CrmService(CrmUrl);
                MetaDataConnection = new MetadataService(MetadataUrl);
                // DefaultCredentials makes both proxies authenticate as the current Windows
                // identity of the process.
                CrmConnection.Credentials = System.Net.CredentialCache.DefaultCredentials;
                MetaDataConnection.Credentials = System.Net.CredentialCache.DefaultCredentials;
                // The flag records that both proxies exist; TestConnection is the method here that
                // sends a real request to check the server.
                IsConnected = true;
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                // Only SoapException is caught while building the proxies; any other exception
                // propagates to the caller.
                LastErrorMsg = ex.Message;
                MetaDataConnection = null;
                CrmConnection = null;
                return MSDynamicsReturnCode.deServiceNotCreated;
            }
            return MSDynamicsReturnCode.deAllOK;
        }
        /// <summary>
        /// Returns through AttrubutesList the logical names of the attributes that can be set on
        /// create, have a display name and have one of the eleven types that DynamicProperties can
        /// build.
        /// </summary>
        public MSDynamicsReturnCode GetAttributesList(string EntityName, ref string AttrubutesList)
        {
            // The metadata is reloaded only when no entity is cached or another entity is cached;
            // otherwise Meta is reused without a request.
            if ((MetaName == null) || (MetaName != EntityName))
            {
                MSDynamicsReturnCode Ret = RetrieveMetaData(EntityName);
                if (Ret != MSDynamicsReturnCode.deAllOK) return Ret;
            }
            StringParser Parser = new StringParser();
            int NumAttrbs = 0;
            //count the number of parameters for the empty string creation
            for (int i = 0; i < Meta.Attributes.Length; ++i)
            {
                // First pass only counts matching attributes so the array can be sized exactly.
                if ((Meta.Attributes[i].ValidForCreate == true) &&
                (Meta.Attributes[i].DisplayName != "") &&
                (Meta.Attributes[i].DisplayName != null))
                {
                    if (
                      (Meta.Attributes[i].Type == AttributeType.Boolean)
                      || (Meta.Attributes[i].Type == AttributeType.DateTime)
                      || (Meta.Attributes[i].Type == AttributeType.Decimal)
                      || (Meta.Attributes[i].Type == AttributeType.Float)
                      || (Meta.Attributes[i].Type == AttributeType.Integer)
                      || (Meta.Attributes[i].Type == AttributeType.Memo)
                      || (Meta.Attributes[i].Type == AttributeType.Money)
                      || (Meta.Attributes[i].Type == AttributeType.Picklist)
                      || (Meta.Attributes[i].Type == AttributeType.State)
                      || (Meta.Attributes[i].Type == AttributeType.Status)
                      || (Meta.Attributes[i].Type == AttributeType.String)
                      )
                        NumAttrbs++;
                }
            }
            string[] AttrbsArray = new string[NumAttrbs];

            //fill the prepared array
            NumAttrbs = 0;
            // The second pass must repeat the first pass filter exactly; any difference would
            // overrun the array or leave null entries in it.
            for (int i = 0; i < Meta.Attributes.Length; ++i)
            {
                if ((Meta.Attributes[i].ValidForCreate == true) &&
                (Meta.Attributes[i].DisplayName != "") &&
                (Meta.Attributes[i].DisplayName != null))
                {
                    if (
                    (Meta.Attributes[i].Type == AttributeType.Boolean)
                    || (Meta.Attributes[i].Type == AttributeType.DateTime)
                    || (Meta.Attributes[i].Type == AttributeType.Decimal)
                    || (Meta.Attributes[i].Type == AttributeType.Float)
                    || (Meta.Attributes[i].Type == AttributeType.Integer)
					|| (Meta.Attributes[i].Type == AttributeType.Memo)
                    || (Meta.Attributes[i].Type == AttributeType.Money)
					|| (Meta.Attributes[i].Type == AttributeType.Picklist)
                    || (Meta.Attributes[i].Type == AttributeType.State)
					|| (Meta.Attributes[i].Type == AttributeType.Status)
                    || (Meta.Attributes[i].Type == AttributeType.String)
                    )
                        AttrbsArray[NumAttrbs++] = Meta.Attributes[i].Name;
                }
            }
            // Logical names, not display names, are joined by UniteString; if no attribute
            // qualifies, an empty array is passed.
            AttrubutesList = Parser.UniteString(AttrbsArray);
            return MSDynamicsReturnCode.deAllOK;
        }
        /// <summary>
        /// Looks up one attribute of the entity by its logical name and returns its display name,
        /// type, required level and, for option types, a list of its options.
        /// </summary>
        public MSDynamicsReturnCode GetAttribute(string      EntityName, 
                                                    string  AttrubuteName,
                                                ref string  DisplayName, 
                                                ref string  Type, 
                                                ref string  Required, 
                                                ref string  Values, 
                                                ref bool    HasValues)
        {
            //retreive the method if the original metadata is different from the required one
            if ((MetaName == null) || (MetaName != EntityName))
            {
                MSDynamicsReturnCode Ret = RetrieveMetaData(EntityName);
                if (Ret != MSDynamicsReturnCode.deAllOK) return Ret;
            }
            //find corresponding attribute
            for (int i = 0; i < Meta.Attributes.Length; ++i)
            {
                // Names match exactly and case-sensitively. When no attribute matches, the ref
                // outputs keep what the caller passed and the method still returns deAllOK.
                if (Meta.Attributes[i].Name == AttrubuteName)
                {
                    DisplayName = Meta.Attributes[i].DisplayName;
                    // Type and Required are enum names as text, for example "Picklist" for a
                    // picklist attribute.
                    Type = Meta.Attributes[i].Type.ToString();
                    Required = Meta.Attributes[i].RequiredLevel.ToString();
                    switch (Meta.Attributes[i].Type)
                    {
                        case AttributeType.Boolean:
                        case AttributeType.Picklist:
                            // Boolean attributes share this branch and are read through the same
                            // PicklistAttributeMetadata cast.
                            PicklistAttributeMetadata ListAttr = (PicklistAttributeMetadata)Meta.Attributes[i];
                            // HasValues tells the caller that Values lists the options.
                            HasValues = true;
                            Values = "";
                            for (int j = 0; j < ListAttr.Options.Length; ++j)
                                Values += ("|" + ListAttr.Options[j].OptionValue + " = " + ListAttr.Options[j].Description);
                            break;
                        case AttributeType.Status:
                            StatusAttributeMetadata StatusAttr = (StatusAttributeMetadata)Meta.Attributes[i];
                            HasValues = true;
                            Values = "";
                            for (int j = 0; j < StatusAttr.Options.Length; ++j)
                                Values += ("|" + StatusAttr.Options[j].Description);
                            break;
                        default:
                            Values = "";
                            HasValues = false;
                            break;                      
                    }
                    // Stops at the first attribute with a matching name.
                    break;
                }
            }
            return MSDynamicsReturnCode.deAllOK;
        }
        public MSDynamicsReturnCode ShowAccountWindow(Guid acct)
        {
          // Uses ServerUrl from the last ConnectToCRMServer call without checking IsConnected, and
          // always returns deAllOK. Convert.ToString of a Guid gives the hyphenated form without
          // braces, so the braces are added around it.
          Process.Start("IExplore", "http://" + ServerUrl + "/SFA/accts/edit.aspx?id={" + Convert.ToString(acct) + "}");
          return MSDynamicsReturnCode.deAllOK;
        }
        public MSDynamicsReturnCode ShowContactWindow(Guid cont)
        {
          // Same pattern as ShowAccountWindow, with the contacts edit page instead of the accounts
          // one.
          Process.Start("IExplore", "http://" + ServerUrl + "/SFA/conts/edit.aspx?id={" + Convert.ToString(cont) + "}");
          return MSDynamicsReturnCode.deAllOK;
        }
        public MSDynamicsReturnCode CreateAccount(string Params, bool OpenWindow, 
                                                  Guid ConnectTo, bool Connect, ref Guid acct)            
        {         
          // see descriptions in ms sdk
          // ms sdk - CrmSdk\Programming with Microsoft CRM\Service Developers Guide\Working with MetaData\
          // METADATA DESCRIPTION - METAMODEL OVERVIEW - ATTRIBUTES - ATTRIBUTE TYPES
            if (IsConnected == false) return MSDynamicsReturnCode.deServiceNotCreated;

            // Declared outside the try so the second try below can create the same entity.
            DynamicEntity Account = new DynamicEntity();
            try
            {
                Account.Name = "account";
                //create dynamic propperties
                EntityID StrID;
                // Format warnings from DynamicProperties appear here, before any duplicate query
                // is sent.
                Account.Properties = DynamicProperties("account", Params, Connect, ConnectTo, out StrID);

                //ensure the existance
                RetrieveMultipleRequest EntityRequest = new RetrieveMultipleRequest();
                // Only the number of matching records is read below.
                EntityRequest.ReturnDynamicEntities = true;

                QueryByAttribute Query = new QueryByAttribute();
                Query.Attributes = new string[1];
                Query.Values = new string[1];
                Query.EntityName = "account";
                Query.Attributes[0] = "name";
                // Accounts count as duplicates when the name field matches.
                Query.Values[0] = StrID.Name;

                EntityRequest.Query = Query;

                RetrieveMultipleResponse EntityRequestResult = (RetrieveMultipleResponse)CrmConnection.Execute(EntityRequest);
                if (EntityRequestResult.BusinessEntityCollection.BusinessEntities.Length > 0)
                {
                    string MesStr = "The account with the name \"" + StrID.Name + "\"";
                    MesStr += " exists in the database. Do you want to add anyway?";
                    // Choosing Cancel returns deAllOK without creating anything and leaves acct as
                    // the caller passed it, so the caller can tell a declined create from a real
                    // one only by acct.
                    DialogResult Result = MessageBox.Show(MesStr,
                                "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    //if user choose not to continue he will return
                    if (Result != DialogResult.OK) return MSDynamicsReturnCode.deAllOK;
                }
            }
            catch (System.Exception ex) when (ex is System.Web.Services.Protocols.SoapException || ex is System.Net.WebException)
            {
                // Errors from the duplicate query come back as deQueryError, distinct from
                // deCantCreateEntity for the create itself.
                LastErrorMsg = ex.Message;
                return MSDynamicsReturnCode.deQueryError;
            }

            //create the entity
              try
              {
              //create account
                  acct = CrmConnection.Create(Account);
                  // The edit page opens only after Create has returned the new id.
                  if (OpenWindow == true)
                       Process.Start("IExplore", "http://" + ServerUrl + "/SFA/accts/edit.aspx?id={" + Convert.ToString(acct) + "}");
              }
            catch (System.Exception ex) when (ex is System.Web.Services.Protocols.SoapException || ex is System.Net.WebException)
            {
                // A failed create leaves acct as the caller passed it.
                LastErrorMsg = ex.Message;
                return MSDynamicsReturnCode.deCantCreateEntity;
            }
            return MSDynamicsReturnCode.deAllOK;
        }
        /// <summary>
        /// Same flow as CreateAccount, but the duplicate check uses first name and last name
        /// together and the optional reference points to an account.
        /// </summary>
        public MSDynamicsReturnCode CreateContact(string Params, bool OpenWindow, 
                                                   Guid ConnectTo, bool Connect, ref Guid cont)
        {
            // see descriptions in ms sdk
            // ms sdk - CrmSdk\Programming with Microsoft CRM\Service Developers Guide\Working with MetaData\
            // METADATA DESCRIPTION - METAMODEL OVERVIEW - ATTRIBUTES - ATTRIBUTE TYPES        
            if (IsConnected == false) return MSDynamicsReturnCode.deServiceNotCreated;

            DynamicEntity Contact = new DynamicEntity();
            EntityID StrID;
            try
            {
                Contact.Name = "contact";
                // With Connect true, the contact gets a parentcustomerid reference to the
                // ConnectTo account.
                Contact.Properties = DynamicProperties("contact", Params, Connect, ConnectTo, out StrID);

                //ensure the existance
                RetrieveMultipleRequest EntityRequest = new RetrieveMultipleRequest();
                EntityRequest.ReturnDynamicEntities = true;

                QueryByAttribute Query = new QueryByAttribute();
                // Two attribute and value pairs are set together, at matching indexes in
                // Attributes and Values.
                Query.Attributes = new string[2];
                Query.Values = new string[2];
                Query.EntityName = "contact";
                Query.Attributes[0] = "firstname";
                Query.Values[0] = StrID.FirstName;
                Query.Attributes[1] = "lastname";
                Query.Values[1] = StrID.LastName;

                EntityRequest.Query = Query;

                RetrieveMultipleResponse EntityRequestResult = (RetrieveMultipleResponse)CrmConnection.Execute(EntityRequest);
                if (EntityRequestResult.BusinessEntityCollection.BusinessEntities.Length > 0)
                {
                    string MesStr = "The contact with the firstname \"" + StrID.FirstName +
                        "\" and the lastname \"" + StrID.LastName + "\"";
                    MesStr += " exists in the database. Do you want to add anyway?";
                    DialogResult Result = MessageBox.Show(MesStr,
                                "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    //if user choose not to continue he will return
                    if (Result != DialogResult.OK) return MSDynamicsReturnCode.deAllOK;
                }
            }
            catch (System.Exception ex) when (ex is System.Web.Services.Protocols.SoapException || ex is System.Net.WebException)
            {
                // Query failures are reported before any create is tried.
                LastErrorMsg = ex.Message;
                return MSDynamicsReturnCode.deQueryError;
            }
          try
          {
              //create the contact
              cont = CrmConnection.Create(Contact);
              // Opens the contacts edit page for the new id when OpenWindow is true.
              if (OpenWindow == true)
                  Process.Start("IExplore", "http://" + ServerUrl + "/SFA/conts/edit.aspx?id={" + Convert.ToString(cont) + "}");
          }
          catch (System.Exception ex) when (ex is System.Web.Services.Protocols.SoapException || ex is System.Net.WebException)
          {
              LastErrorMsg = ex.Message;
              return MSDynamicsReturnCode.deCantCreateEntity;
          }
          return MSDynamicsReturnCode.deAllOK;
        }
        /// <summary>
        /// Same flow as CreateAccount for a competitor, with a duplicate check by name and no
        /// reference to another record.
        /// </summary>
        public MSDynamicsReturnCode CreateCompetitor(string Params, bool OpenWindow, 
                                                     ref Guid comp)
        {
            // see descriptions in ms sdk
            // ms sdk - CrmSdk\Programming with Microsoft CRM\Service Developers Guide\Working with MetaData\
            // METADATA DESCRIPTION - METAMODEL OVERVIEW - ATTRIBUTES - ATTRIBUTE TYPES  
            if (IsConnected == false) return MSDynamicsReturnCode.deServiceNotCreated;

            DynamicEntity Account = new DynamicEntity();
            EntityID StrID;
            try
            {
                Account.Name = "competitor";
                // Connect is false, so there is no extra slot and the Guid argument is not used.
                Account.Properties = DynamicProperties("competitor", Params, false, new Guid(), out StrID);

                //ensure the existance
                RetrieveMultipleRequest EntityRequest = new RetrieveMultipleRequest();
                EntityRequest.ReturnDynamicEntities = true;

                QueryByAttribute Query = new QueryByAttribute();
                Query.Attributes = new string[1];
                Query.Values = new string[1];
                Query.EntityName = "competitor";
                Query.Attributes[0] = "name";
                Query.Values[0] = StrID.Name;

                EntityRequest.Query = Query;

                RetrieveMultipleResponse EntityRequestResult = (RetrieveMultipleResponse)CrmConnection.Execute(EntityRequest);
                if (EntityRequestResult.BusinessEntityCollection.BusinessEntities.Length > 0)
                {
                    string MesStr = "The competitor with the name \"" + StrID.Name + "\"";
                    MesStr += " exists in the database. Do you want to add anyway?";
                    DialogResult Result = MessageBox.Show(MesStr,
                                "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    //if user choose not to continue he will return
                    if (Result != DialogResult.OK) return MSDynamicsReturnCode.deAllOK;
                }
            }
            catch (System.Exception ex) when (ex is System.Web.Services.Protocols.SoapException || ex is System.Net.WebException)
            {
                LastErrorMsg = ex.Message;
                return MSDynamicsReturnCode.deQueryError;
            }

            try
            {
                // On success comp holds the new id; a declined duplicate or a failure leaves it as
                // the caller passed it.
                comp = CrmConnection.Create(Account);
                if (OpenWindow == true)
                    Process.Start("IExplore", "http://" + ServerUrl + "/SFA/comps/edit.aspx?id={" +
                        Convert.ToString(comp) + "}");
            }
            catch (System.Exception ex) when (ex is System.Web.Services.Protocols.SoapException || ex is System.Net.WebException)
            {
                LastErrorMsg = ex.Message;
                return MSDynamicsReturnCode.deCantCreateEntity;
            }
            return MSDynamicsReturnCode.deAllOK;
        }
        /// <summary>
        /// Creates a lead, checking for a duplicate by first and last name, or by company name when
        /// both names are empty.
        /// </summary>
        public MSDynamicsReturnCode CreateLead(string Params, bool OpenWindow, ref Guid ld)
        {
            // see descriptions in ms sdk
            // ms sdk - CrmSdk\Programming with Microsoft CRM\Service Developers Guide\Working with MetaData\
            // METADATA DESCRIPTION - METAMODEL OVERVIEW - ATTRIBUTES - ATTRIBUTE TYPES  
            if (IsConnected == false) return MSDynamicsReturnCode.deServiceNotCreated;

            DynamicEntity Lead = new DynamicEntity();
            EntityID StrID;
            try
            {
                Lead.Name = "lead";
                Lead.Properties = DynamicProperties("lead", Params, false, new Guid(), out StrID);

                //ensure the existance
                RetrieveMultipleRequest EntityRequest = new RetrieveMultipleRequest();
                EntityRequest.ReturnDynamicEntities = true;

                QueryByAttribute Query = new QueryByAttribute();
                // Worked example: firstname "" and lastname "" with companyname "Acme" queries
                // companyname = "Acme"; if either name is not empty, the query uses both names
                // instead.
                if ((StrID.FirstName == "") && (StrID.LastName == ""))
                {
                    Query.Attributes = new string[1];
                    Query.Values = new string[1];
                    Query.EntityName = "lead";
                    Query.Attributes[0] = "companyname";
                    Query.Values[0] = StrID.CompanyName;
                }
                else
                {
                    Query.Attributes = new string[2];
                    Query.Values = new string[2];
                    Query.EntityName = "lead";
                    Query.Attributes[0] = "firstname";
                    Query.Values[0] = StrID.FirstName;
                    Query.Attributes[1] = "lastname";
                    Query.Values[1] = StrID.LastName;
                }
                EntityRequest.Query = Query;

                RetrieveMultipleResponse EntityRequestResult = (RetrieveMultipleResponse)CrmConnection.Execute(EntityRequest);
                if (EntityRequestResult.BusinessEntityCollection.BusinessEntities.Length > 0)
                {
                    string MesStr;
                    // The same test as the query picks the prompt, so the message always describes
                    // the fields that were searched.
                    if ((StrID.FirstName == "") && (StrID.LastName == ""))
                    {
                        MesStr = "The lead with the companyname \"" + StrID.CompanyName + "\" and without other names";
                        MesStr += " exists in the database. Do you want to add anyway?";
                    }
                    else
                    {
                        MesStr = "The lead with the firstname \"" + StrID.FirstName +
                            "\" and the lastname \"" + StrID.LastName + "\"";
                        MesStr += " exists in the database. Do you want to add anyway?";
                    }
                    DialogResult Result = MessageBox.Show(MesStr,
                                "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    //if user choose not to continue he will return
                    if (Result != DialogResult.OK) return MSDynamicsReturnCode.deAllOK;
                }
            }
            catch (System.Exception ex) when (ex is System.Web.Services.Protocols.SoapException || ex is System.Net.WebException)
            {
                LastErrorMsg = ex.Message;
                return MSDynamicsReturnCode.deQueryError;
            }
            try
            {
              // Create runs only after the duplicate check passed or the user chose OK.
              ld = CrmConnection.Create(Lead);
              if (OpenWindow == true)
                  Process.Start("IExplore", "http://" + ServerUrl + "/SFA/leads/edit.aspx?id={" + 
                      Convert.ToString(ld) + "}");
            }
            catch (System.Exception ex) when (ex is System.Web.Services.Protocols.SoapException || ex is System.Net.WebException)
            {
                LastErrorMsg = ex.Message;
                return MSDynamicsReturnCode.deCantCreateEntity;
            }
            return MSDynamicsReturnCode.deAllOK;
        }
        
        /// <summary>
        /// Connects with Url only when not connected yet, so Url is ignored on an existing
        /// connection, then sends a metadata request to prove the server answers.
        /// </summary>
        public MSDynamicsReturnCode TestConnection(string Url)
        {
            // see descriptions in ms sdk
            // ms sdk - CrmSdk\Programming with Microsoft CRM\Service Developers Guide\Working with MetaData\
            // METADATA DESCRIPTION - METAMODEL OVERVIEW - ATTRIBUTES - ATTRIBUTE TYPES
            MSDynamicsReturnCode Ret = MSDynamicsReturnCode.deAllOK;
            //if the connection hadn't create, create it
            if(!IsConnected)
                Ret=ConnectToCRMServer(Url);

            // Any failure while connecting becomes deTestFailed; the specific code is not passed
            // on, though LastErrorMsg may hold the service text.
            if(Ret!=MSDynamicsReturnCode.deAllOK)
                return MSDynamicsReturnCode.deTestFailed;

            //test connection send simplest request
            Ret =RetrieveMetaData("account");
            // This request replaces the cached metadata with that of account, so a later
            // GetAttribute for another entity reloads from the server.
            if(Ret!=MSDynamicsReturnCode.deAllOK)
                return MSDynamicsReturnCode.deTestFailed;
            return MSDynamicsReturnCode.deAllOK;
        }
        /// <summary>
        /// Links an existing account and contact in either or both directions by setting the lookup
        /// fields and updating the records.
        /// </summary>
        public MSDynamicsReturnCode MakeConnected(Guid AccountGuid, Guid ContactGuid, 
                                                  bool AccountToContact, bool ContactToAccount)
        {
            // see descriptions in ms sdk
            // ms sdk - CrmSdk\Programming with Microsoft CRM\Service Developers Guide\Using the Platform API\
            // USING EXPLICIT DATA TYPES WITH DYNAMIC ENTITIES

            if (IsConnected == false) return MSDynamicsReturnCode.deServiceNotCreated;
            try
            {
                //retrieve both entities
                account Account = (account)CrmConnection.Retrieve("account", AccountGuid, null);
                // Both records are retrieved even when neither flag is set, so a missing id still
                // fails with deQueryError.
                contact Contact = (contact)CrmConnection.Retrieve("contact", ContactGuid, null); 
                //recreate contact
                if (ContactToAccount == true)
                {
                    // parentcustomerid on the contact points to the account, typed as an account
                    // customer.
                    Contact.parentcustomerid = new Customer();
                    Contact.parentcustomerid.Value = AccountGuid;
                    Contact.parentcustomerid.type = "account";
                    // The contact is updated before the account; if the account update then fails,
                    // the contact change stays and deQueryError is returned.
                    CrmConnection.Update(Contact);
                }
                if (AccountToContact == true)
                {
                    //recreate account
                    Account.primarycontactid = new Lookup();
                    // primarycontactid on the account points to the contact.
                    Account.primarycontactid.type = "contact";
                    Account.primarycontactid.Value = ContactGuid;
                    CrmConnection.Update(Account);
                }

            }
            catch (System.Exception ex) when (ex is System.Web.Services.Protocols.SoapException || ex is System.Net.WebException)
            {
                // Retrieve and update errors all map to deQueryError, with the service text kept
                // in LastErrorMsg.
                LastErrorMsg = ex.Message;
                return MSDynamicsReturnCode.deQueryError;
            }
            return MSDynamicsReturnCode.deAllOK;
        }
    }
}
