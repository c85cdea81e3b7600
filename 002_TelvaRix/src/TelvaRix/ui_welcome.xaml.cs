/*
 * Wizard page model for the welcome page; it supplies the page title, and IsValid always returns
 * true.
 */
using System.ComponentModel;


namespace TelvaRix
{
    public class UI_WelcomeViewModel : PageViewModelBase
    {

        public override string DisplayName
        {
            get { return "Välkommen"; }
        }

        internal override bool IsValid()
        {
            bool isValid = true;

            return isValid;
        }


    }
}
