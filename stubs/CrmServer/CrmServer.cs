// Stand-in for the CRM 2006 server, which can't be had here. A console program that listens on
// 127.0.0.1 at the port given on its command line and answers, in SOAP 1.1 with the literal,
// wrapped shape that the library's proxies declare, the operations that MSDynamicsLinker calls:
// RetrieveEntityMetadata (from metadata.xml beside it), Create, Execute with a
// RetrieveMultipleRequest, Retrieve and Update. Records are kept in memory only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;


namespace MSDynamicsLinker.Stubs
{
    public class CrmServer
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string CrmNs = "http://schemas.microsoft.com/crm/2006/WebServices";

        EntityMetadata[] Entities;
        // entity name -> record id -> the record's properties by name
        Dictionary<string, Dictionary<Guid, Dictionary<string, Property>>> Records =
            new Dictionary<string, Dictionary<Guid, Dictionary<string, Property>>>();
        HttpListener Listener = new HttpListener();

        public static void Main(string[] args)
        {
            CrmServer Server = new CrmServer(Convert.ToInt32(args[0]));
            Console.WriteLine("CRM server stand-in listening on 127.0.0.1:" + args[0]);
            Server.Run();
        }

        public CrmServer(int Port)
        {
            string Dir = Path.GetDirectoryName(new Uri(typeof(CrmServer).Assembly.CodeBase).LocalPath);
            using (XmlReader Reader = XmlReader.Create(Path.Combine(Dir, "metadata.xml")))
                Entities = ((Metadata)new XmlSerializer(typeof(Metadata)).Deserialize(Reader)).Entities;
            Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            Listener.Start();
        }

        public void Run()
        {
            // Requests are served one at a time on this thread, and the loop never ends; the real
            // server behind IIS answers requests concurrently.
            while (true)
                Handle(Listener.GetContext());
        }

        void Handle(HttpListenerContext Context)
        {
            string Operation = "";
            Type ResultType = null;
            object Result = null;
            string Fault = null;
            try
            {
                XmlDocument Doc = new XmlDocument();
                Doc.Load(Context.Request.InputStream);
                XmlElement Call = Elements(Doc.GetElementsByTagName("Body", SoapNs)[0])[0];
                Operation = Call.LocalName;
                Dictionary<string, XmlElement> Args = new Dictionary<string, XmlElement>();
                foreach (XmlElement Arg in Elements(Call))
                    Args[Arg.LocalName] = Arg;
                switch (Operation)
                {
                    case "RetrieveEntityMetadata":
                        ResultType = typeof(EntityMetadata);
                        Result = FindEntity(Read<string>(Args["entityName"]));
                        break;
                    case "Create":
                        DynamicEntity Entity = (DynamicEntity)Read<BusinessEntity>(Args["entity"]);
                        // Create here checks only that the entity exists, and keeps any properties
                        // it is sent, even names that the metadata lacks or links to records that
                        // were never created.
                        FindEntity(Entity.Name);
                        Guid Id = Guid.NewGuid();
                        if (!Records.ContainsKey(Entity.Name))
                            Records[Entity.Name] = new Dictionary<Guid, Dictionary<string, Property>>();
                        Records[Entity.Name][Id] = new Dictionary<string, Property>();
                        foreach (Property Prop in Entity.Properties)
                            Records[Entity.Name][Id][Prop.Name] = Prop;
                        ResultType = typeof(Guid);
                        Result = Id;
                        break;
                    case "Execute":
                        ResultType = typeof(Response);
                        // Unlike the real Execute, which accepts many request types, this serves
                        // only a RetrieveMultipleRequest whose query is a QueryByAttribute; any
                        // other request fails the cast and comes back as a fault.
                        Result = RetrieveMultiple((QueryByAttribute)((RetrieveMultipleRequest)Read<Request>(Args["Request"])).Query);
                        break;
                    case "Retrieve":
                        ResultType = typeof(BusinessEntity);
                        Result = Retrieve(Read<string>(Args["entityName"]), Read<Guid>(Args["id"]));
                        break;
                    case "Update":
                        Update(Read<BusinessEntity>(Args["entity"]));
                        break;
                    default:
                        throw new ArgumentException("The operation " + Operation + " is not served.");
                }
            }
            catch (Exception ex)
            {
                Fault = ex.Message;
            }
            Reply(Context.Response, Operation, ResultType, Result, Fault);
        }

        EntityMetadata FindEntity(string Name)
        {
            foreach (EntityMetadata Entity in Entities)
                if (Entity.Name == Name)
                    return Entity;
            throw new ArgumentException("The entity " + Name + " does not exist.");
        }

        Dictionary<string, Property> FindRecord(string EntityName, Guid Id)
        {
            Dictionary<Guid, Dictionary<string, Property>> Kept;
            if (!Records.TryGetValue(EntityName, out Kept) || !Kept.ContainsKey(Id))
                throw new ArgumentException("The " + EntityName + " with the id " + Id + " does not exist.");
            return Kept[Id];
        }

        /// <summary>
        /// The kept records of the query's entity whose named attributes all equal the given
        /// values; a missing attribute counts as "".
        /// </summary>
        RetrieveMultipleResponse RetrieveMultiple(QueryByAttribute Query)
        {
            List<BusinessEntity> Found = new List<BusinessEntity>();
            Dictionary<Guid, Dictionary<string, Property>> Kept;
            if (Records.TryGetValue(Query.EntityName, out Kept))
                foreach (Dictionary<string, Property> Record in Kept.Values)
                {
                    bool Match = true;
                    for (int i = 0; i < Query.Attributes.Length; i++)
                    {
                        Property Prop;
                        string Text = Record.TryGetValue(Query.Attributes[i], out Prop) ? TextOf(Prop) : null;
                        Match &= (Text ?? "") == (Query.Values[i] ?? "");
                    }
                    if (Match)
                    {
                        DynamicEntity Entity = new DynamicEntity();
                        Entity.Name = Query.EntityName;
                        Entity.Properties = new List<Property>(Record.Values).ToArray();
                        Found.Add(Entity);
                    }
                }
            RetrieveMultipleResponse Response = new RetrieveMultipleResponse();
            Response.BusinessEntityCollection = new BusinessEntityCollection();
            Response.BusinessEntityCollection.BusinessEntities = Found.ToArray();
            return Response;
        }

        /// <summary>
        /// The text of a property's value: the value itself for a string, else the Value of its
        /// value object, or null where that is marked IsNull.
        /// </summary>
        static string TextOf(Property Prop)
        {
            object Value = Prop.GetType().GetField("Value").GetValue(Prop);
            if ((Value == null) || (Value is string))
                return (string)Value;
            System.Reflection.FieldInfo IsNull = Value.GetType().GetField("IsNull");
            if ((IsNull != null) && (bool)IsNull.GetValue(Value))
                return null;
            return Convert.ToString(Value.GetType().GetField("Value").GetValue(Value), CultureInfo.InvariantCulture);
        }

        BusinessEntity Retrieve(string EntityName, Guid Id)
        {
            Dictionary<string, Property> Record = FindRecord(EntityName, Id);
            Property Link;
            // The columnSet argument is never read: only the id and the one link are filled in,
            // whereas the real Retrieve returns the columns that were requested, for any entity.
            if (EntityName == "account")
            {
                account Account = new account();
                Account.accountid = Id;
                if (Record.TryGetValue("primarycontactid", out Link))
                {
                    Account.primarycontactid = new Lookup();
                    Account.primarycontactid.type = "contact";
                    Account.primarycontactid.Value = ((UniqueIdentifierProperty)Link).Value.Value;
                }
                return Account;
            }
            if (EntityName == "contact")
            {
                contact Contact = new contact();
                Contact.contactid = Id;
                if (Record.TryGetValue("parentcustomerid", out Link))
                    Contact.parentcustomerid = ((CustomerProperty)Link).Value;
                return Contact;
            }
            throw new ArgumentException("Retrieve serves accounts and contacts only.");
        }

        /// <summary>
        /// Changes the links that were sent, on the record that the sent id names; the links are
        /// kept as the properties that Create keeps for them.
        /// </summary>
        void Update(BusinessEntity Entity)
        {
            account Account = Entity as account;
            contact Contact = Entity as contact;
            if (Account != null)
            {
                Dictionary<string, Property> Record = FindRecord("account", Account.accountid);
                if (Account.primarycontactid != null)
                {
                    UniqueIdentifierProperty Link = new UniqueIdentifierProperty();
                    Link.Name = "primarycontactid";
                    Link.Value = new UniqueIdentifier();
                    Link.Value.Value = Account.primarycontactid.Value;
                    Record[Link.Name] = Link;
                }
            }
            else if (Contact != null)
            {
                Dictionary<string, Property> Record = FindRecord("contact", Contact.contactid);
                if (Contact.parentcustomerid != null)
                {
                    CustomerProperty Link = new CustomerProperty();
                    Link.Name = "parentcustomerid";
                    Link.Value = Contact.parentcustomerid;
                    Record[Link.Name] = Link;
                }
            }
            else
                throw new ArgumentException("Update serves accounts and contacts only.");
        }

        static T Read<T>(XmlElement Element)
        {
            XmlSerializer Serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(Element.LocalName) { Namespace = Element.NamespaceURI });
            return (T)Serializer.Deserialize(new XmlNodeReader(Element));
        }

        /// <summary>
        /// Writes the SOAP envelope: the operation's wrapped response with its result, or a fault,
        /// which the proxy raises as a SoapException.
        /// </summary>
        static void Reply(HttpListenerResponse Response, string Operation, Type ResultType, object Result, string Fault)
        {
            Response.StatusCode = (Fault == null) ? 200 : 500;
            Response.ContentType = "text/xml; charset=utf-8";
            XmlWriterSettings Settings = new XmlWriterSettings();
            Settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter Writer = XmlWriter.Create(Response.OutputStream, Settings))
            {
                Writer.WriteStartElement("soap", "Envelope", SoapNs);
                Writer.WriteStartElement("soap", "Body", SoapNs);
                if (Fault != null)
                {
                    Writer.WriteStartElement("soap", "Fault", SoapNs);
                    Writer.WriteElementString("faultcode", "soap:Server");
                    Writer.WriteElementString("faultstring", Fault);
                    Writer.WriteEndElement();
                }
                else
                {
                    Writer.WriteStartElement(Operation + "Response", CrmNs);
                    // Execute names its result "Response"; the other operations use the default
                    // name, the operation's name and "Result".
                    string Name = (Operation == "Execute") ? "Response" : Operation + "Result";
                    if (Result != null)
                        new XmlSerializer(ResultType, new XmlRootAttribute(Name) { Namespace = CrmNs }).Serialize(Writer, Result);
                    Writer.WriteEndElement();
                }
                Writer.WriteEndElement();
                Writer.WriteEndElement();
            }
            Response.Close();
        }

        static List<XmlElement> Elements(XmlNode Node)
        {
            List<XmlElement> Found = new List<XmlElement>();
            foreach (XmlNode Child in Node.ChildNodes)
                if (Child is XmlElement)
                    Found.Add((XmlElement)Child);
            return Found;
        }
    }
}
