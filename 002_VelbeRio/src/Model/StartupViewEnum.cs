namespace VelbeRio.Model
{
    /// <summary>
    /// Values are explicit, so they can be stored or parsed as integers; Automatic sits at 100,
    /// apart from the concrete views 0 to 4, so new views can be added below it.
    /// </summary>
    public enum StartupViewEnum
    {
        /// <summary>
        ///  Start first panel in list
        /// </summary>
        Dashboard = 0,
        /// <summary>
        ///  Start monitor status as default start panel
        /// </summary>
        MonitorStatus = 1,
        /// <summary>
        /// Start ManageDocs as default start view
        /// </summary>
        ManageDocs = 2,
        /// <summary>
        /// Start docs preview as default start view
        /// </summary>
        Preview = 3,
        /// <summary>
        /// Start ExtraFeatures as default start view
        /// </summary>
        ExtraFeatures = 4,
        /// <summary>
        /// Start according to startup parameters
        /// </summary>
        Automatic = 100,
    }
}
