using System;

namespace DordeZa
{
    /// <summary>
    /// The licence record in IxdeRoEL.sys (BinaryFormatter). One type for the setup (002) and the
    /// add-on (003), so a file written by one part reads in the other.
    /// </summary>
    [Serializable]
    public class IxdeRoRegistry
    {
        public IxdeRoRegistry() { }

        public string Address { get; set; }

        public string Black { get; set; }
        public string CADProgram { get; set; }
        public string CompanyName { get; set; }
        public string DaysLeft { get; set; }
        public string Email { get; set; }
        public string Install { get; set; }
        public string Password { get; set; }
        public string Phone { get; set; }
        public string Registered { get; set; }
        public string SerialKey { get; set; }
        public string Use { get; set; }
        public string UserName { get; set; }
        public string WindowsUserName { get; set; }

        public string RegisteredDate { get; set; }

        public string TotalDays { get; set; }
        public string TotalTrialDays { get; set; }
        public string Expired { get; set; }
        public string BackDate { get; set; }
    }
}
