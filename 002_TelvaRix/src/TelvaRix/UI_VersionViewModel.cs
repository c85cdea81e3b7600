/*
 * Wizard page model for the user-rights check page; it supplies the page title, and IsValid always
 * returns true.
 */
using System.ComponentModel;


namespace TelvaRix
{
    public class UI_VersionViewModel : PageViewModelBase
    {

        public override string DisplayName
        {
            get { return "Kontroll av användarrättigheter"; }
        }

        internal override bool IsValid()
        {
            bool isValid = true;

            return isValid;
        }


    }
}
