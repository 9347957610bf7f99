namespace Fenvolia.cSupport.Setup.Properties
{
	/// <summary>
	/// The setup program's images, from the resource Fenvolia.cSupport.Setup.Properties.Resources.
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
					resourceMan = new global::System.Resources.ResourceManager("Fenvolia.cSupport.Setup.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// The picture down the left side of the welcome and finished screens.
		/// </summary>
		internal static global::System.Drawing.Bitmap WizardSideBar
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("WizardSideBar"))); }
		}
	}
}
