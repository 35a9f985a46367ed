// Stands in for INTERSIGNLib, the licence-server COM library: it always refuses (no key is ever valid).
namespace INTERSIGNLib
{
    /// <summary>Licence information of a registered application.</summary>
    public class Application
    {
        public string InstallDate { get; set; }
        public int TrialPeriod { get; set; }
        public bool Registered { get; set; }
    }

    public interface KSMain
    {
        int ProductID { set; }
        int CheckProduct(string key);
        bool IsRegistered(string key);
        void SetCustDetails(string company, string fullName, string email, string street, string city, string state, string zip, string country, string workPhone, string mobilePhone, string fax);
        int InstallAndRegister(string key, string url);
        void GetApplication(string key, out Application app);
    }

    /// <summary>The licence server here knows no product key and no registered application.</summary>
    public class KSMainClass : KSMain
    {
        public int ProductID { get; set; }

        /// <summary>1: the key is not valid for this product.</summary>
        public int CheckProduct(string key) => 1;

        public bool IsRegistered(string key) => false;

        public void SetCustDetails(string company, string fullName, string email, string street, string city, string state, string zip, string country, string workPhone, string mobilePhone, string fax) { }

        /// <summary>16: invalid key, nothing registered.</summary>
        public int InstallAndRegister(string key, string url) => 16;

        public void GetApplication(string key, out Application app) { app = null; }
    }
}
