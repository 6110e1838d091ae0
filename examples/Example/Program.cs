/*
 * Runs each MSDynamicsService operation once, in order, against the CRM server whose host:port is
 * the first argument, and passes every return code through Report. The account created first is
 * reused: it becomes the contact's parent, one side of MakeConnected and the record whose window
 * is shown. Last, account metadata fetched directly through MetadataService fills MappingForm,
 * which blocks until it is closed.
 */
using System;
using MSDynamicsLinker;


namespace Example
{
    /// <summary>
    /// A caller's part: given a CRM server's host:port, uses each job of MSDynamicsService, then
    /// opens MappingForm for the account and prints the map when it is closed.
    /// </summary>
    class Program
    {
        /// <summary>
        /// One instance serves every call, so Report can ask this same instance for its last error
        /// message after a failed call.
        /// </summary>
        static MSDynamicsService Service = new MSDynamicsService();

        static void Report(string Call, MSDynamicsService.MSDynamicsReturnCode Ret, string Result)
        {
            Console.WriteLine(Call + ": " + Ret + " " + Result);
            if (Ret != MSDynamicsService.MSDynamicsReturnCode.deAllOK)
                Console.WriteLine("  " + Service.GetErrorMessage(Ret) + " " + Service.GetLastErrorMsg());
        }

        /// <summary>
        /// Windows Forms expects a single-threaded apartment for the modal MappingForm and for any
        /// message boxes the service opens.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string Address = args[0];
            Report("TestConnection", Service.TestConnection(Address), "");

            string List = "";
            Report("GetAttributesList", Service.GetAttributesList("account", ref List), List);
            string DisplayName = "", Type = "", Required = "", Values = "";
            bool HasValues = false;
            Report("GetAttribute", Service.GetAttribute("account", "industrycode", ref DisplayName, ref Type, ref Required, ref Values, ref HasValues),
                DisplayName + ", " + Type + ", " + Required + ", " + HasValues + " " + Values);

            Guid Account = Guid.Empty, Contact = Guid.Empty, Competitor = Guid.Empty, Lead = Guid.Empty;
            Report("CreateAccount", Service.CreateAccount("|name^String^Example Ltd|numberofemployees^Integer^12|industrycode^Picklist^2", false, Guid.Empty, false, ref Account), Account.ToString());
            // Passing the new account together with true makes that account the contact's parent
            // customer.
            Report("CreateContact", Service.CreateContact("|firstname^String^Jo|lastname^String^Example", false, Account, true, ref Contact), Contact.ToString());
            Report("CreateCompetitor", Service.CreateCompetitor("|name^String^Rival Ltd", false, ref Competitor), Competitor.ToString());
            Report("CreateLead", Service.CreateLead("|companyname^String^Prospect Ltd", false, ref Lead), Lead.ToString());
            Report("MakeConnected", Service.MakeConnected(Account, Contact, true, true), "");
            Report("ShowAccountWindow", Service.ShowAccountWindow(Account), "");

            MetadataService Metadata = new MetadataService("http://" + Address + "/mscrmservices/2006/MetadataService.asmx");
            MappingForm Form = new MappingForm();
            Form.FillWithData("account", new string[] { "Variables", "Customer", "Total" }, new string[] { "empty" },
                Metadata.RetrieveEntityMetadata("account", EntityFlags.All));
            Form.ShowDialog();
            Console.WriteLine("MappingForm: " + Form.ResultString);
        }
    }
}
