using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ToothScout.Localized;
using System;
using System.Resources;
using System.Reflection;


namespace ToothScout.Localized
{
	// You exclude the 'Extension' suffix when using in Xaml markup
	[ContentProperty("Text")]
	public class LocalizedExtension : IMarkupExtension
	{
		const string ResourceId = "ToothScout.Droid.Localized.Resources";

		public string Text { get; set; }

		private readonly ILocalize loc;
		public LocalizedExtension()
		{
			loc = DependencyService.Get<ILocalize>();
		}

		/// <summary>
		/// Used from XAML. A missing Text or ILocalize yields an empty string; a missing resource
		/// or lookup failure falls back to the key text itself.
		/// </summary>
		public object ProvideValue(IServiceProvider serviceProvider)
		{
			if (Text == null || loc == null)
				return "";
			
			var ass = typeof(LocalizedExtension).GetTypeInfo().Assembly;
			ResourceManager temp = new ResourceManager(ResourceId, ass);

			string ret = null;
			try
			{
				ret = temp.GetString(Text, loc.GetCurrentCultureInfo());
			}
			catch (Exception)
			{
			}
			if (ret == null)
				ret = Text;

			return ret;
		}

		/// <summary>
		/// Code-side lookup. Unlike the XAML path, an unresolved ILocalize is not checked, and any
		/// failure returns the key unchanged, so an untranslated key shows up as its own name.
		/// </summary>
		public static string ProvideValue(string Key)
		{
			string ret = null;

			var ass = typeof(LocalizedExtension).GetTypeInfo().Assembly;
			ResourceManager temp = new ResourceManager(ResourceId, ass);

			var l = DependencyService.Get<ILocalize>();

			try
			{
				
				ret = temp.GetString(Key, l.GetCurrentCultureInfo());
			}
			catch (Exception)
			{
			}
			if (ret == null)
				ret = Key;

			return ret;
		}
	}
}
