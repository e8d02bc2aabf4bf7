using System.Drawing;
using System.Globalization;
using System.Resources;

namespace LanraVex.Properties
{
	/// <summary>
	/// Zugriff auf die Bilder der Dialoge aus Resources.resx (eingebettet als
	/// LanraVex.Properties.Resources). Die Bilder sind leere Platzhalter.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("LanraVex.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static CultureInfo Culture { get; set; }

		internal static Bitmap Critical
		{
			get { return (Bitmap)ResourceManager.GetObject("Critical", Culture); }
		}

		internal static Bitmap Info
		{
			get { return (Bitmap)ResourceManager.GetObject("Info", Culture); }
		}

		internal static Bitmap NoWay
		{
			get { return (Bitmap)ResourceManager.GetObject("NoWay", Culture); }
		}

		internal static Bitmap Warning
		{
			get { return (Bitmap)ResourceManager.GetObject("Warning", Culture); }
		}

		internal static Bitmap gold_brass_bronze_gears_spinning
		{
			get { return (Bitmap)ResourceManager.GetObject("gold_brass_bronze_gears_spinning", Culture); }
		}
	}
}
