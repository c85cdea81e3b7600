namespace TelvaRix
{
    /// <summary>
    /// View model for the UI_Progress page.
    /// </summary>
    public class UI_ProgressViewModel : PageViewModelBase
    {
        /// <summary>
        /// Returns the name of the page.
        /// </summary>
        public override string DisplayName
        {
            // The caption is read on every get, so a later change to Vars.vvscaption shows up in
            // the title.
            get { return "Installera " + Vars.vvscaption; }
        }

        /// <summary>
        /// Check to see if the current instance of the page can be considered valid.
        /// </summary>
        /// <returns>True if the page is valid, otherwise false.</returns>
        internal override bool IsValid()
        {
            // Always valid, so the page never blocks moving on from it.
            return true;
        }

        /// <summary>
        /// Initializes a new instance of UI_ProgressViewModel.
        /// </summary>
        public UI_ProgressViewModel()
            : base()
        {

        }
    }
}
