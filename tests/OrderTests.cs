using System.IO;
using Android.App;
using Android.Content;
using Android.Provider;
using ToothScout.Controls;
using ToothScout.Droid;
using Xamarin.Forms;
using Xunit;

namespace ToothScout.Tests
{
    public class OrderTests
    {
        /// <summary>
        /// A fixed byte array that is only compared byte for byte with what the app stores, shows
        /// and attaches.
        /// </summary>
        static readonly byte[] Picture = { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 };

        /// <summary>
        /// An image button holds an inner Button named "button1", and clicking that stands in for
        /// touching the whole control.
        /// </summary>
        static void Touch(Page page, string button) => Device.Click(Device.Find<ControlImageButton>(page, button), "button1");

        /// <summary>The picture is shown again whenever its image loads once more.</summary>
        static void AssertShowsPictureTwice(Page page, string image)
        {
            // The source is read once and turned into bytes twice. Bytes asks the
            // StreamImageSource for a new stream on each call, so the second comparison fails for
            // a source that can hand out a readable stream only once.
            var source = Device.Find<Image>(page, image).Source;
            Assert.Equal(Picture, PictureTests.Bytes(source));
            Assert.Equal(Picture, PictureTests.Bytes(source));
        }

        [Fact]
        public void OrderByMailSendsTheSelectionPatientAndPracticeAndResetsOnYes()
        {
            var activity = Device.LaunchNew();
            // The gallery file sits inside the temporary storage that LaunchNew has just created.
            var galleryPicture = Path.Combine(Android.StandInDevice.Storage, "gallery.jpg");
            File.WriteAllBytes(galleryPicture, Picture);
            // These practice details come back in the mail body checked further down as the name,
            // the zip and city line, and the customer number.
            Application.Current.Properties["name"] = "Smile Practice";
            Application.Current.Properties["zip"] = "12345";
            Application.Current.Properties["city"] = "Springfield";
            Application.Current.Properties["customerId"] = "C-17";
            Device.ToPatient("552");
            var patient = Device.Shown;
            Device.Find<Entry>(patient, "entryPatientName").Text = "Jane Doe";
            Device.Click(patient, "buttonChoosePatientPicture");
            // Answers the gallery request with a file URI pointing at the picture written above.
            activity.AnswerRequest(Result.Ok, new Intent { Data = Android.Net.Uri.FromFile(new Java.IO.File(galleryPicture)) });
            AssertShowsPictureTwice(patient, "imagePatientPicture");
            Device.Forward();
            var order = Device.Shown;
            AssertShowsPictureTwice(order, "imagePatient");
            Assert.Equal("Patient's name: Jane Doe", Device.Find<Label>(order, "labelPatientInformation").Text);
            Assert.Equal("Shade: A1", Device.Find<Label>(order, "labelToothColor").Text);
            // The choice label ends with the tooth number and its jaw.
            Assert.EndsWith(" 552 upper jaw\n", Device.Find<Label>(order, "labelChoice").Text);

            Touch(order, "buttonOrderByMail");
            // The mail request is the first and only pending request after the tap.
            var mail = activity.PendingRequests[0];
            Assert.Equal(MainActivity.EmailId, mail.RequestCode);
            Assert.Equal(new[] { "orders@example.com" }, mail.Intent.GetStringArrayExtra(Intent.ExtraEmail));
            Assert.Equal("Order", mail.Intent.GetStringExtra(Intent.ExtraSubject));
            var text = mail.Intent.GetStringExtra(Intent.ExtraText);
            Assert.StartsWith("Please deliver:\n", text);
            Assert.EndsWith(" 552 upper\n\nShade: A1\nPatient: Jane Doe\nAlinasal width: 33,0\n\nMy customer data:\nSmile Practice\n12345 Springfield\n\n"
                + "My customer number:\nC-17\n\nKind regards\nSmile Practice\n", text);
            // The attachment's path is read back, so the attached file has to hold exactly the
            // chosen picture.
            Assert.Equal(Picture, File.ReadAllBytes(mail.Intent.GetParcelableExtra(Intent.ExtraStream).Path));

            // The answerer has to be subscribed before the mail result comes in, because the
            // "Order by mail" alert appears inside AnswerRequest and Yes is what clears the
            // selection.
            var alerts = Device.AnswerAlerts(true);
            activity.AnswerRequest(Result.Ok);
            Assert.Equal(new[] { "Order by mail" }, alerts);
            Assert.Null(App.SelectedTooth);
            // After Yes the selection is cleared and the gauge page is shown again.
            Assert.IsType<TeethPage>(Device.Shown);

            // The next order's mail asks once, not once more for the page of the order before.
            Device.ToPatient("552");
            Device.Forward();
            Touch(Device.Shown, "buttonOrderByMail");
            // AnswerAlerts unsubscribes the earlier handler first, so only this new list counts
            // the alerts for the second order.
            alerts = Device.AnswerAlerts(false);
            activity.AnswerRequest(Result.Ok);
            Assert.Equal(new[] { "Order by mail" }, alerts);
        }

        [Fact]
        public void OrderByPhoneDialsTheRecipientAndKeepsTheOrderOnNo()
        {
            var activity = Device.LaunchNew();
            Device.ToPatient("556");
            Device.Forward();
            var order = Device.Shown;

            Touch(order, "buttonOrderByPhone");
            var call = activity.PendingRequests[0];
            // Checks the dial action, the recipient's tel URI and the request code in a single
            // comparison.
            Assert.Equal((Intent.ActionDial, "tel:555-0100", MainActivity.PhoneId), (call.Intent.Action, call.Intent.Data.ToString(), call.RequestCode));
            var alerts = Device.AnswerAlerts(false);
            // The dial app's result is Canceled, yet the assertion below shows that the alert is
            // still raised.
            activity.AnswerRequest(Result.Canceled);
            Assert.Equal(new[] { "Order by phone" }, alerts);
            // Answering No keeps the same order page in front and the tooth still selected.
            Assert.Same(order, Device.Shown);
            Assert.Equal("556", App.SelectedTooth.Number);

            // Back to the patient and on to a new order page: a call asks once.
            order.Navigation.PopAsync(false);
            // Going forward from the patient page builds a new order page while the earlier one is
            // still around, and the single alert title shows that only one page reacts to the
            // call's result.
            Device.Forward();
            Touch(Device.Shown, "buttonOrderByPhone");
            alerts = Device.AnswerAlerts(false);
            activity.AnswerRequest(Result.Canceled);
            Assert.Equal(new[] { "Order by phone" }, alerts);
        }

        [Fact]
        public void CancelClearsTheSelectionAndReturnsToTheGauge()
        {
            Device.LaunchNew();
            Device.ToPatient("660");
            Device.Forward();

            // The cancel alert is raised as soon as the button is clicked, so it is answered
            // before the click.
            var alerts = Device.AnswerAlerts(true);
            Touch(Device.Shown, "buttonOrderCancel");
            Assert.Equal(new[] { "Cancel the order" }, alerts);
            Assert.Null(App.SelectedTooth);
            Assert.IsType<TeethPage>(Device.Shown);
        }

        [Fact]
        public void ButtonsWithoutTheirAppOrRecipientAreDisabled()
        {
            Device.LaunchNew();
            Android.StandInDevice.Apps.Remove(Intent.ActionSend);
            Android.StandInDevice.Apps.Remove(MediaStore.ActionImageCapture);
            Application.Current.Properties["phoneRecipient"] = "";
            Device.ToPatient("660");
            Assert.False(Device.Find<Button>(Device.Shown, "buttonTakePatientPicture").IsEnabled);
            // Only the camera app was removed, so choosing a picture from the gallery stays
            // possible.
            Assert.True(Device.Find<Button>(Device.Shown, "buttonChoosePatientPicture").IsEnabled);
            Device.Forward();

            var mail = Device.Find<ControlImageButton>(Device.Shown, "buttonOrderByMail");
            var phone = Device.Find<ControlImageButton>(Device.Shown, "buttonOrderByPhone");
            // The mail and phone buttons are hidden and only cancel stays visible.
            Assert.Equal((false, false, true), (mail.IsVisible, phone.IsVisible, Device.Find<ControlImageButton>(Device.Shown, "buttonOrderCancel").IsVisible));
            Assert.Empty(mail.GestureRecognizers);
            // Clicking the hidden mail button's inner button still has to start no request.
            Touch(Device.Shown, "buttonOrderByMail");
            Assert.Empty(((MainActivity)Android.StandInDevice.Foreground).PendingRequests);
        }

        [Fact]
        public void PictureIsChosenTakenAndDeleted()
        {
            var activity = Device.LaunchNew();
            Device.ToPatient("660");
            var patient = Device.Shown;
            var delete = Device.Find<Button>(patient, "buttonDeletePatientPicture");
            // Deleting is disabled while no picture is set.
            Assert.False(delete.IsEnabled);

            Device.Click(patient, "buttonChoosePatientPicture");
            Assert.Equal((Intent.ActionGetContent, MainActivity.PickImageId), (activity.PendingRequests[0].Intent.Action, activity.PendingRequests[0].RequestCode));
            // A cancelled gallery pick leaves the tooth without a picture.
            activity.AnswerRequest(Result.Canceled);
            Assert.Null(App.SelectedTooth.PatientPicture);

            // The camera answers Ok but wrote no photo: no picture, and the button works again.
            var take = Device.Find<Button>(patient, "buttonTakePatientPicture");
            Device.Click(patient, "buttonTakePatientPicture");
            activity.AnswerRequest(Result.Ok);
            Assert.Null(App.SelectedTooth.PatientPicture);
            Assert.True(take.IsEnabled);

            Device.Click(patient, "buttonTakePatientPicture");
            Assert.Equal(MainActivity.TakeImageId, activity.PendingRequests[0].RequestCode);
            // Stands in for the camera by writing the picture to the output path that the capture
            // intent names.
            File.WriteAllBytes(activity.PendingRequests[0].Intent.GetParcelableExtra(MediaStore.ExtraOutput).Path, Picture);
            activity.AnswerRequest(Result.Ok);
            Assert.Equal(Picture, App.SelectedTooth.PatientPicture);
            Assert.True(delete.IsEnabled);
            AssertShowsPictureTwice(patient, "imagePatientPicture");
            // Back and forward again: the new patient page shows the kept picture.
            patient.Navigation.PopAsync(false);
            Device.Forward();
            patient = Device.Shown;
            AssertShowsPictureTwice(patient, "imagePatientPicture");
            // The delete button is looked up again because the earlier reference belonged to the
            // popped patient page.
            delete = Device.Find<Button>(patient, "buttonDeletePatientPicture");

            Device.Click(patient, "buttonDeletePatientPicture");
            Assert.Null(App.SelectedTooth.PatientPicture);
            // With no picture left, the image falls back to the file source "patient.jpg".
            Assert.Equal("patient.jpg", ((FileImageSource)Device.Find<Image>(patient, "imagePatientPicture").Source).File);
            Assert.False(delete.IsEnabled);
        }
    }
}
