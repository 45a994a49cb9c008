namespace DRABERIX.Config.Properties
{
    /// <summary>The CFG's icon and splash picture (Properties/Resources.resx).</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("DRABERIX.Config.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Icon CFG { get { return (System.Drawing.Icon)ResourceManager.GetObject("CFG"); } }

        internal static System.Drawing.Bitmap SplashCFG { get { return (System.Drawing.Bitmap)ResourceManager.GetObject("SplashCFG"); } }
    }
}
