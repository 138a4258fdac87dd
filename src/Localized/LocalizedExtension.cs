/*
 * Looks up localized text in the assembly's embedded resources, using the culture that the
 * ILocalize service reports. The lookup runs from XAML through Text or from code through the
 * static ProvideValue. A missing key or a lookup that throws yields the key itself, so
 * untranslated text shows its own name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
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

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			// In markup, a null key or an absent service gives an empty string rather than the
			// key.
			if (Text == null || loc == null)
				return "";
			
			var assembly = typeof(LocalizedExtension).GetTypeInfo().Assembly;
			ResourceManager resourceManager = new ResourceManager(ResourceId, assembly);

			string ret = null;
			try
			{
				ret = resourceManager.GetString(Text, loc.GetCurrentCultureInfo());
			}
			catch (Exception)
			{
			}
			if (ret == null)
				ret = Text;

			return ret;
		}

		public static string ProvideValue(string Key)
		{
			string ret = null;

			var assembly = typeof(LocalizedExtension).GetTypeInfo().Assembly;
			ResourceManager resourceManager = new ResourceManager(ResourceId, assembly);

			var l = DependencyService.Get<ILocalize>();

			try
			{
				
				// Without an ILocalize service this call throws inside the try, and the key is
				// returned.
				ret = resourceManager.GetString(Key, l.GetCurrentCultureInfo());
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
