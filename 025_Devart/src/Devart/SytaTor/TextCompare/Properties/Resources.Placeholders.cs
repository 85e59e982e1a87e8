namespace Devart.SytaTor.TextCompare.Properties {
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    
    
    /// <summary>
    ///   No resource file is embedded for this class: its resources are made in code here.
    /// </summary>
    internal partial class Resources {
        
        static Resources() {
            resourceMan = new PlaceholderResourceManager();
        }
        
        /// <summary>
        ///   Answers GetObject for the resources of this class with objects made in code. Any
        ///   other name is looked up as usual, which fails as no resource file is embedded.
        /// </summary>
        private sealed class PlaceholderResourceManager : ResourceManager {
            
            internal PlaceholderResourceManager()
                : base("Devart.SytaTor.TextCompare.Properties.Resources", typeof(Resources).Assembly) {
            }
            
            public override object GetObject(string name, CultureInfo culture) {
                if (name == "Loader") {
                    // A blank, fully transparent 32x32 picture stands in for the loader image.
                    return new Bitmap(32, 32, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                }
                return base.GetObject(name, culture);
            }
        }
    }
}
