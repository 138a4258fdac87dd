/*
 * Shows an image scaled to a requested height. Setting ImageHeight loads a resized source through
 * FormsHelper and sets WidthRequest from the size that the IImageInfo service reports. Image is a
 * plain field, not a bindable property, so it must be set before ImageHeight; a height that
 * arrives first, or equals "-1", changes nothing.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace ToothScout.Controls
{
	public class ControlResizedImage : Image
	{
		string image;

		/// <summary>
		/// Stored as a string with default "", while the ImageHeight property parses it to float
		/// with the invariant culture, as markup writes it; an unparsable value reads as 0.
		/// </summary>
		public static readonly BindableProperty ImageHeightProperty = BindableProperty.Create("ImageHeight", typeof(string), typeof(ControlResizedImage), "",BindingMode.OneWay,null,new BindableProperty.BindingPropertyChangedDelegate(ImageHeightPropertyChanged));
		private void Initialize()
		{
			try
			{
				Source = FormsHelper.GetImageSourceResized(Image, ImageHeight);

				float[] imagesize = DependencyService.Get<IImageInfo>().GetImageSize(Image, ImageHeight);
				// Only the first element of the reported size is used, and it becomes the width
				// request.
				WidthRequest = imagesize[0];
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}
		private static void ImageHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			ControlResizedImage ri = (ControlResizedImage)bindable;
			if (newValue.ToString() != "-1" && !string.IsNullOrEmpty(ri.Image))
			{
				// Writing the parsed value back stores it in invariant form, so "2.50" becomes
				// "2.5". The handler then runs once more on that string before the value settles.
				ri.ImageHeight = float.Parse(newValue.ToString(), CultureInfo.InvariantCulture);
				ri.Initialize();
			}
		}

		public float ImageHeight
        {
			get
			{ 
				float ret = 0;
				float.TryParse(GetValue(ImageHeightProperty).ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out ret);
				return ret;
			}
			set { SetValue(ImageHeightProperty, value.ToString(CultureInfo.InvariantCulture)); }
		}

		public string Image
		{
			get { return image; }
			set { image = value; }
		}

		public ControlResizedImage()
		{
		}
	}
}
