namespace Fenvolia.cSupport.Services.Properties
{
	/// <summary>
	/// The services' messages, from the resource Fenvolia.cSupport.Services.Properties.Resources
	/// (Resources.resx beside this file).
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}

		/// <summary>
		/// Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fenvolia.cSupport.Services.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all resource lookups
		/// using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		/// Looks up a localized string similar to Cannot delete the last status of a Status Type.
		/// </summary>
		internal static string CannotDeleteLastStatus
		{
			get
			{
				return ResourceManager.GetString("CannotDeleteLastStatus", resourceCulture);
			}
		}

		/// <summary>
		/// Looks up a localized string similar to Duplicate entry found.
		/// </summary>
		internal static string DuplicateFound
		{
			get
			{
				return ResourceManager.GetString("DuplicateFound", resourceCulture);
			}
		}

		/// <summary>
		/// Looks up a localized string similar to The field is required and must be assigned a value.
		/// </summary>
		internal static string NoValueForRequiredField
		{
			get
			{
				return ResourceManager.GetString("NoValueForRequiredField", resourceCulture);
			}
		}

		/// <summary>
		/// Looks up a localized string similar to The parameter cannot be null.
		/// </summary>
		internal static string ParameterCannotBeNull
		{
			get
			{
				return ResourceManager.GetString("ParameterCannotBeNull", resourceCulture);
			}
		}

		/// <summary>
		/// Looks up a localized string similar to The value is not valid.
		/// </summary>
		internal static string ValueOutOfRange
		{
			get
			{
				return ResourceManager.GetString("ValueOutOfRange", resourceCulture);
			}
		}
	}
}
