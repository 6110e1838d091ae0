using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MSDynamicsLinker.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MSDynamicsLinker.Tests
{
    /// <summary>
    /// Starts the CRM server stand-in on a free loopback port, and puts stubs/ on PATH with the
    /// browser stand-in writing to a temporary file.
    /// </summary>
    public class CrmServerFixture
    {
        public readonly string Address;
        public readonly string BrowserLog = Path.GetTempFileName();

        public CrmServerFixture()
        {
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            CrmServer Server = new CrmServer(Port);
            new Thread(Server.Run) { IsBackground = true }.Start();
            Address = "127.0.0.1:" + Port;
            string Dir = Path.GetDirectoryName(new Uri(typeof(CrmServerFixture).Assembly.CodeBase).LocalPath);
            while (!File.Exists(Path.Combine(Dir, "stubs", "IExplore")))
                Dir = Path.GetDirectoryName(Dir);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Dir, "stubs") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("IEXPLORE_LOG", BrowserLog);
        }

        public MSDynamicsService Connect()
        {
            MSDynamicsService Service = new MSDynamicsService();
            Service.ConnectToCRMServer(Address);
            return Service;
        }

        /// <summary>
        /// The records of the entity whose attribute has the value, read through the library's
        /// own proxy.
        /// </summary>
        public BusinessEntity[] Find(string Entity, string Attribute, string Value)
        {
            QueryByAttribute Query = new QueryByAttribute();
            Query.EntityName = Entity;
            Query.Attributes = new string[] { Attribute };
            Query.Values = new string[] { Value };
            RetrieveMultipleRequest Request = new RetrieveMultipleRequest();
            Request.Query = Query;
            Request.ReturnDynamicEntities = true;
            CrmService Crm = new CrmService("http://" + Address + "/mscrmservices/2006/CrmService.asmx");
            return ((RetrieveMultipleResponse)Crm.Execute(Request)).BusinessEntityCollection.BusinessEntities;
        }

        /// <summary>
        /// Waits up to five seconds for the browser stand-in to have been given the page of the
        /// record, http://host:port/SFA/{Folder}/edit.aspx?id={guid}.
        /// </summary>
        public bool BrowserOpened(string Folder, Guid Id)
        {
            string Url = "http://" + Address + "/SFA/" + Folder + "/edit.aspx?id={" + Id + "}";
            for (int i = 0; i < 50; i++, Thread.Sleep(100))
                if (Array.IndexOf(File.ReadAllLines(BrowserLog), Url) >= 0)
                    return true;
            return false;
        }

        /// <summary>
        /// Runs Call and gives each message box or dialog that it opens the answer, as a user
        /// would; returns how many were opened.
        /// </summary>
        public static int Answering(DialogResult Answer, Action Call)
        {
            int Asked = 0;
            System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer();
            Timer.Interval = 100;
            Timer.Tick += delegate
            {
                List<Form> Open = new List<Form>();
                foreach (Form Each in Application.OpenForms)
                    Open.Add(Each);
                foreach (Form Each in Open)
                    if (Each.Modal)
                    {
                        Each.DialogResult = Answer;
                        Asked++;
                    }
            };
            Timer.Start();
            try
            {
                Call();
            }
            finally
            {
                Timer.Dispose();
            }
            return Asked;
        }
    }

    [CollectionDefinition("CRM server")]
    public class CrmServerCollection : ICollectionFixture<CrmServerFixture>
    {
    }
}
