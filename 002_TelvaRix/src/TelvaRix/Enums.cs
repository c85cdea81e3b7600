/*
 * Lists the installer's run modes and the possible outcomes of an update check.
 */
namespace TelvaRix
{
    public enum InstallMode
    {
        /// <summary>
        /// Regfun trims AutoCAD keys the same way for UnInstall and Repair.
        /// </summary>
        UnInstall = 0,
        Repair,
        Install
    }

    /// <summary>
    /// Backed by a byte, with members numbered from 0 in declaration order.
    /// </summary>
    public enum UpdateStatus : byte
    {
        NoUpdate = 0,
        UpdateFailed,
        NewVersionAvailable,
        ConnectionError,
        ChangeVersion,
        CloseCADApp,
        SetupUpdated,
        ProductExpired,
        SubscribeVersion,
        PerpetualWithoutSubscription,
        NewSetupWithinSubscription
    }
}
