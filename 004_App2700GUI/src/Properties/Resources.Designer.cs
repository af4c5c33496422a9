namespace App2700.GUI.Properties
{
    /// <summary>
    /// The program's shared images, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("App2700.GUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Floppy
        {
            get
            {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Floppy");
            }
        }
    }
}
