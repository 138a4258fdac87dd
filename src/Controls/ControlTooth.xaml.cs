/*
 * A tooth tile whose Number sets both the label text and the picture file, so Number "11" loads
 * t11.jpg. Taps on the lens image and the select image become ZoomTouched and SelectTouched, each
 * carrying the Number shown at the time of the tap.
 */
using System;

using Xamarin.Forms;

namespace ToothScout.Controls
{
	public partial class ControlTooth : RelativeLayout,IDisposable
	{
		public delegate void ToothEventHandler(ToothEventArgs e);
		public event ToothEventHandler ZoomTouched;
		public event ToothEventHandler SelectTouched;

		public string Number
		{
			get { return labelNumber.Text; }
			set { 
				labelNumber.Text = value;
				imageTooth.Source = ImageSource.FromFile("t"+value+".jpg");
			}
		}

		public ControlTooth()
		{
			InitializeComponent();

			TapGestureRecognizer tapGestureRecognizerZoom = new TapGestureRecognizer();
			tapGestureRecognizerZoom.Tapped += GrZoom_Tapped;
			imageLens.GestureRecognizers.Add(tapGestureRecognizerZoom);

			TapGestureRecognizer tapGestureRecognizerSelect = new TapGestureRecognizer();
			tapGestureRecognizerSelect.Tapped += GrSelect_Tapped;
			imageSelect.GestureRecognizers.Add(tapGestureRecognizerSelect);


		}
		void GrZoom_Tapped(object sender, EventArgs e)
		{
			// With no subscriber the tap is ignored and no event args are built.
			if (ZoomTouched != null)
			{
				ToothEventArgs args = new ToothEventArgs();
				args.Number = Number;
				ZoomTouched(args);
			}
		}
		void GrSelect_Tapped(object sender, EventArgs e)
		{
			if (SelectTouched != null)
			{
				ToothEventArgs args = new ToothEventArgs();
				args.Number = Number;
				SelectTouched(args);
			}
		}
		void IDisposable.Dispose()
		{
			GC.Collect();
		}


	}

	public class ToothEventArgs : EventArgs
	{
		public string Number {get;set;}
	}
}
