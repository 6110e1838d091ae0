using System;


namespace MSDynamicsLinker
{
    /// <summary>
    /// The names that the duplicate checks look for, read from a record's parameters. Each starts
    /// as "", so a name that was not given reads as empty, never as null.
    /// </summary>
    public class EntityID
    {
        public string Name = "";
        public string FirstName = "";
        public string LastName = "";
        public string CompanyName = "";
    }
}
