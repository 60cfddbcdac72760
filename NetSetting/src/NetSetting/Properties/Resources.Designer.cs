namespace NetSetting.Properties
{
    /// <summary>
    /// The program's resources (Resources.resx), by name.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("NetSetting.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// The eye on the button that shows the password (a blank placeholder picture).
        /// </summary>
        internal static global::System.Drawing.Bitmap eye
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("eye"); }
        }
    }
}
