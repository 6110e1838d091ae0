using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using Code = MSDynamicsLinker.MSDynamicsService.MSDynamicsReturnCode;

namespace MSDynamicsLinker.Tests
{
    /// <summary>
    /// Membership in the collection means every test class in it shares one fixture and one server,
    /// and the fixture's assembly attribute stops tests from running in parallel.
    /// </summary>
    [Collection("CRM server")]
    public class MSDynamicsServiceTests
    {
        readonly CrmServerFixture Server;

        /// <summary>
        /// xUnit passes in the collection's single fixture instance.
        /// </summary>
        public MSDynamicsServiceTests(CrmServerFixture Server)
        {
            this.Server = Server;
        }

        static string Unique(string Name)
        {
            // The "N" format gives 32 hex digits with no hyphens, so Unique("Acme") returns "Acme"
            // followed by those 32 characters.
            return Name + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// The record's properties by name, found by one attribute's value.
        /// </summary>
        Dictionary<string, Property> Record(string Entity, string Attribute, string Value)
        {
            // Assert.Single fails on zero or on several matches, so Value has to be unique across
            // the whole run.
            BusinessEntity[] Found = Server.Find(Entity, Attribute, Value);
            Assert.Single(Found);
            Dictionary<string, Property> Props = new Dictionary<string, Property>();
            // If two properties share a name, the later one replaces the earlier in the map.
            foreach (Property Prop in ((DynamicEntity)Found[0]).Properties)
                Props[Prop.Name] = Prop;
            return Props;
        }

        [Fact]
        public void ConnectAndTestConnection()
        {
            MSDynamicsService Service = new MSDynamicsService();
            // ConnectToCRMServer sets IsConnectedToServer, while TestConnection on a fresh
            // instance succeeds without any earlier connect.
            Assert.Equal(Code.deAllOK, Service.ConnectToCRMServer(Server.Address));
            Assert.True(Service.IsConnectedToServer);
            Assert.Equal(Code.deAllOK, new MSDynamicsService().TestConnection(Server.Address));
        }

        [Fact]
        public void GetAttributesListListsCreatableTypesOnly()
        {
            string List = "";
            Assert.Equal(Code.deAllOK, Server.Connect().GetAttributesList("account", ref List));
            Assert.Equal("|name|description|numberofemployees|address1_latitude|exchangerate|revenue|lastusedincampaign|donotphone|industrycode|statecode|statuscode", List);
        }

        [Fact]
        public void MetadataAndCreateFailWithoutServiceOrEntity()
        {
            string List = "";
            MSDynamicsService Service = Server.Connect();
            Assert.Equal(Code.deMetaDataDidntRetrieved, Service.GetAttributesList("nosuchentity", ref List));
            Assert.Contains("nosuchentity", Service.GetLastErrorMsg());

            MSDynamicsService Unconnected = new MSDynamicsService();
            Guid Id = Guid.Empty;
            // Without ConnectToCRMServer there is no proxy, so these calls stop with
            // deServiceNotCreated before reaching the network.
            Assert.Equal(Code.deServiceNotCreated, Unconnected.GetAttributesList("account", ref List));
            Assert.Equal(Code.deServiceNotCreated, Unconnected.CreateLead("|lastname^String^X", false, ref Id));

            // Nothing listens on port 1, so each call that reaches the network fails with its code.
            MSDynamicsService Unreachable = new MSDynamicsService();
            Assert.Equal(Code.deTestFailed, Unreachable.TestConnection("127.0.0.1:1"));
            // The test expects this instance, which only ran a failed TestConnection, to get past
            // the deServiceNotCreated check: the failed test still leaves a service set up for
            // that address.
            Assert.Equal(Code.deMetaDataDidntRetrieved, Unreachable.GetAttributesList("contact", ref List));
            Assert.Equal(Code.deQueryError, Unreachable.CreateLead("|lastname^String^X", false, ref Id));
        }

        /// <summary>
        /// Boolean options are listed as "n = label", Picklist options as "value = label" and
        /// Status options as bare labels, while a String attribute has no options at all.
        /// </summary>
        [Theory]
        [InlineData("donotphone", "Do not allow Phone Calls", "Boolean", "None", "|0 = No|1 = Yes", true)]
        [InlineData("industrycode", "Industry", "Picklist", "None", "|1 = Accounting|2 = Consulting|3 = Retail", true)]
        [InlineData("statuscode", "Status Reason", "Status", "None", "|Active|Inactive", true)]
        [InlineData("name", "Account Name", "String", "Required", "", false)]
        public void GetAttributeDescribesOptions(string Attribute, string Display, string Type, string Required, string Values, bool HasValues)
        {
            // Options starts as "x" and Listed as the opposite of the expected flag, so the
            // assertions fail if GetAttribute leaves either ref value untouched.
            string DisplayName = "", TypeName = "", RequiredLevel = "", Options = "x";
            bool Listed = !HasValues;
            Assert.Equal(Code.deAllOK, Server.Connect().GetAttribute("account", Attribute, ref DisplayName, ref TypeName, ref RequiredLevel, ref Options, ref Listed));
            // Comparing the values as arrays reports all five in a single failure message.
            Assert.Equal(new object[] { Display, Type, Required, Values, HasValues }, new object[] { DisplayName, TypeName, RequiredLevel, Options, Listed });
        }

        [Fact]
        public void CreateAccountSendsEveryTypeAndOpensItsPage()
        {
            string Name = Unique("Acme");
            Guid Id = Guid.Empty;
            // Gives one attribute of each type. The Boolean value 2 is read back as true, and the
            // DateTime value is kept as the same text.
            string Params = "|name^String^" + Name + "|description^Memo^Note|numberofemployees^Integer^12" +
                "|address1_latitude^Float^2.5|exchangerate^Decimal^3.25|revenue^Money^100.5" +
                "|lastusedincampaign^DateTime^2026-01-02|donotphone^Boolean^2|industrycode^Picklist^2" +
                "|statecode^State^Active|statuscode^Status^1";
            // The first true asks for the record page to be opened; Guid.Empty with false links no
            // primary contact.
            Assert.Equal(Code.deAllOK, Server.Connect().CreateAccount(Params, true, Guid.Empty, false, ref Id));
            Assert.NotEqual(Guid.Empty, Id);

            Dictionary<string, Property> Props = Record("account", "name", Name);
            Assert.Equal("Note", ((StringProperty)Props["description"]).Value);
            Assert.Equal(12, ((CrmNumberProperty)Props["numberofemployees"]).Value.Value);
            Assert.Equal(2.5f, ((CrmFloatProperty)Props["address1_latitude"]).Value.Value);
            Assert.Equal(3.25m, ((CrmDecimalProperty)Props["exchangerate"]).Value.Value);
            Assert.Equal(100.5m, ((CrmMoneyProperty)Props["revenue"]).Value.Value);
            Assert.Equal("2026-01-02", ((CrmDateTimeProperty)Props["lastusedincampaign"]).Value.Value);
            Assert.True(((CrmBooleanProperty)Props["donotphone"]).Value.Value);
            Assert.Equal(2, ((PicklistProperty)Props["industrycode"]).Value.Value);
            Assert.Equal("Active", ((StateProperty)Props["statecode"]).Value);
            Assert.Equal(1, ((StatusProperty)Props["statuscode"]).Value.Value);
            Assert.True(Server.BrowserOpened("accts", Id));
        }

        [Theory]
        [InlineData(DialogResult.OK, 2)]
        [InlineData(DialogResult.Cancel, 1)]
        public void DuplicateAccountAsksFirst(DialogResult Answer, int Kept)
        {
            MSDynamicsService Service = Server.Connect();
            string Name = Unique("Twice");
            Guid First = Guid.Empty, Second = Guid.Empty;
            // The first account with this name has no duplicate, so no dialog is raised.
            Assert.Equal(0, CrmServerFixture.Answering(Answer, () => Service.CreateAccount("|name^String^" + Name, false, Guid.Empty, false, ref First)));
            // Ret starts as a code other than deAllOK, so the assertion below proves that the
            // lambda assigned it.
            Code Ret = Code.deUnexpectedError;
            // The second call raises exactly one duplicate question. With OK the account is
            // created anyway, giving two records and a set id. With Cancel nothing is created, the
            // id stays Guid.Empty, and the call still returns deAllOK.
            Assert.Equal(1, CrmServerFixture.Answering(Answer, () => Ret = Service.CreateAccount("|name^String^" + Name, false, Guid.Empty, false, ref Second)));
            Assert.Equal(Code.deAllOK, Ret);
            Assert.Equal(Kept, Server.Find("account", "name", Name).Length);
            Assert.Equal(Answer == DialogResult.OK, Second != Guid.Empty);
        }

        [Fact]
        public void WrongFormatWarnsAndSendsFieldEmpty()
        {
            string Name = Unique("Format");
            Guid Id = Guid.Empty;
            Code Ret = Code.deUnexpectedError;
            // "abc" is not an Integer, so one warning is raised. The account is still created, and
            // that field is sent empty, which shows up as IsNull.
            Assert.Equal(1, CrmServerFixture.Answering(DialogResult.OK, () =>
                Ret = Server.Connect().CreateAccount("|name^String^" + Name + "|numberofemployees^Integer^abc", false, Guid.Empty, false, ref Id)));
            Assert.Equal(Code.deAllOK, Ret);
            Assert.True(((CrmNumberProperty)Record("account", "name", Name)["numberofemployees"]).Value.IsNull);
        }

        [Fact]
        public void CreateContactLinksAccountAndChecksBothNames()
        {
            MSDynamicsService Service = Server.Connect();
            string Last = Unique("Doe");
            Guid Account = Guid.Empty, Contact = Guid.Empty, Other = Guid.Empty;
            Service.CreateAccount("|name^String^" + Unique("Parent"), false, Guid.Empty, false, ref Account);
            // true, Account, true opens the contact page and sets parentcustomerid to the account,
            // with the type "account".
            Assert.Equal(Code.deAllOK, Service.CreateContact("|firstname^String^Jo|lastname^String^" + Last, true, Account, true, ref Contact));
            Customer Parent = ((CustomerProperty)Record("contact", "lastname", Last)["parentcustomerid"]).Value;
            Assert.Equal(new object[] { "account", Account }, new object[] { Parent.type, Parent.Value });
            Assert.True(Server.BrowserOpened("conts", Contact));

            // The same last name with another first name is no duplicate; both names again are.
            Assert.Equal(0, CrmServerFixture.Answering(DialogResult.Cancel, () => Service.CreateContact("|firstname^String^Al|lastname^String^" + Last, false, Guid.Empty, false, ref Other)));
            Assert.Equal(1, CrmServerFixture.Answering(DialogResult.Cancel, () => Service.CreateContact("|firstname^String^Jo|lastname^String^" + Last, false, Guid.Empty, false, ref Other)));
            // Two contacts are kept, the first one and the "Al" one; Cancel kept the repeated Jo
            // out.
            Assert.Equal(2, Server.Find("contact", "lastname", Last).Length);
        }

        [Fact]
        public void CreateAccountLinksPrimaryContact()
        {
            Guid Contact = Guid.NewGuid(), Account = Guid.Empty;
            string Name = Unique("Linked");
            Assert.Equal(Code.deAllOK, Server.Connect().CreateAccount("|name^String^" + Name, false, Contact, true, ref Account));
            Assert.Equal(Contact, ((UniqueIdentifierProperty)Record("account", "name", Name)["primarycontactid"]).Value.Value);
        }

        [Fact]
        public void CreateCompetitorChecksName()
        {
            MSDynamicsService Service = Server.Connect();
            string Name = Unique("Rival");
            Guid Id = Guid.Empty;
            Assert.Equal(Code.deAllOK, Service.CreateCompetitor("|name^String^" + Name + "|reportingyear^Integer^2026", true, ref Id));
            Assert.Equal(2026, ((CrmNumberProperty)Record("competitor", "name", Name)["reportingyear"]).Value.Value);
            Assert.True(Server.BrowserOpened("comps", Id));
            // The same name raises the duplicate question; Cancel leaves the single record that
            // Assert.Single then confirms.
            Assert.Equal(1, CrmServerFixture.Answering(DialogResult.Cancel, () => Service.CreateCompetitor("|name^String^" + Name, false, ref Id)));
            Assert.Single(Server.Find("competitor", "name", Name));
        }

        [Fact]
        public void CreateLeadChecksNamesElseCompanyName()
        {
            MSDynamicsService Service = Server.Connect();
            string Company = Unique("Corp"), Last = Unique("Lead");
            Guid Id = Guid.Empty;
            Assert.Equal(Code.deAllOK, Service.CreateLead("|companyname^String^" + Company, true, ref Id));
            Assert.True(Server.BrowserOpened("leads", Id));
            // With no first or last name given, the company name alone is what marks the lead as a
            // duplicate.
            Assert.Equal(1, CrmServerFixture.Answering(DialogResult.Cancel, () => Service.CreateLead("|companyname^String^" + Company, false, ref Id)));
            // With a name given, the company name alone no longer makes a duplicate.
            Assert.Equal(0, CrmServerFixture.Answering(DialogResult.Cancel, () => Service.CreateLead("|lastname^String^" + Last + "|companyname^String^" + Company, false, ref Id)));
            // The last name alone now matches the lead created just before it, so the question is
            // asked, and Cancel keeps this lead out.
            Assert.Equal(1, CrmServerFixture.Answering(DialogResult.Cancel, () => Service.CreateLead("|lastname^String^" + Last, false, ref Id)));
            // Two leads with this company remain, the first and the one that has a last name.
            Assert.Equal(2, Server.Find("lead", "companyname", Company).Length);
        }

        [Fact]
        public void MakeConnectedLinksBothWays()
        {
            MSDynamicsService Service = Server.Connect();
            string Name = Unique("Pair"), Last = Unique("Pair");
            Guid Account = Guid.Empty, Contact = Guid.Empty;
            Service.CreateAccount("|name^String^" + Name, false, Guid.Empty, false, ref Account);
            Service.CreateContact("|lastname^String^" + Last, false, Guid.Empty, false, ref Contact);
            // Both flags set: the account gets primarycontactid and the contact gets
            // parentcustomerid.
            Assert.Equal(Code.deAllOK, Service.MakeConnected(Account, Contact, true, true));
            Assert.Equal(Contact, ((UniqueIdentifierProperty)Record("account", "name", Name)["primarycontactid"]).Value.Value);
            Assert.Equal(Account, ((CustomerProperty)Record("contact", "lastname", Last)["parentcustomerid"]).Value.Value);

            Assert.Equal(Code.deQueryError, Service.MakeConnected(Guid.NewGuid(), Contact, true, true));
            Assert.Contains("does not exist", Service.GetLastErrorMsg());
        }

        [Fact]
        public void ShowWindowsOpenRecordPages()
        {
            MSDynamicsService Service = Server.Connect();
            Guid Id = Guid.NewGuid();
            // The id was never created, so the page opens for any id without the record being
            // looked up.
            Assert.Equal(Code.deAllOK, Service.ShowAccountWindow(Id));
            Assert.True(Server.BrowserOpened("accts", Id));
            Assert.Equal(Code.deAllOK, Service.ShowContactWindow(Id));
            Assert.True(Server.BrowserOpened("conts", Id));
        }

        [Fact]
        public void GetErrorMessageGivesEachCodesMessage()
        {
            MSDynamicsService Service = new MSDynamicsService();
            // Each code maps to fixed text, so the messages are compared exactly, including their
            // differing wording.
            Assert.Equal("Metadata was not retrieved from the server.", Service.GetErrorMessage(Code.deMetaDataDidntRetrieved));
            Assert.Equal("Test was failed", Service.GetErrorMessage(Code.deTestFailed));
        }
    }
}
