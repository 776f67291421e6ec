using System.Drawing;
using System.Resources;

namespace CHTEditor.Properties
{
	/// <summary>
	/// The pictures of Resources.resx: the file and folder icons of the file browser.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("CHTEditor.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static Bitmap file
		{
			get { return (Bitmap)ResourceManager.GetObject("file"); }
		}

		internal static Bitmap folder
		{
			get { return (Bitmap)ResourceManager.GetObject("folder"); }
		}
	}
}
