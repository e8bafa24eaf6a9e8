/*
 * Tests drive the customer info dialog through its private fields and handlers by reflection; each
 * test first makes a new main document, then initialises the dialog with a customer and checks the
 * boxes and buttons it sets. The first test edits fields, presses OK and reads the edits back from
 * the same customer object, then initialises the dialog again for a project that is not open. The
 * second fills the dialog's picture collection, then pages and removes pictures through the button
 * handlers.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.Skin.Controls;
using Priteza.MiroTo.ProjectBrowser;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The customer info dialog of the project browser and the save form: it shows the customer it is
    /// given, stores the edited fields back, keeps them read-only when the project is not open, and
    /// pages and removes the customer's pictures.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class CustomerInfoDialogTests
    {
        [Fact]
        public void ShowsEditsAndStoresTheCustomer()
        {
            Get.DocumentManager.NewMainDocument();
            var customer = new CustomerInfo { FirstName = "Ann" };
            using (var dialog = new CustomerInfoDialog())
            {
                dialog.Initialize(true, customer);
                Assert.Equal("Ann", Field<TextBox>(dialog, "m_textBoxFirstName").Text);
                Assert.False(Field<AdvancedTextBox>(dialog, "m_textBoxLastName").ReadOnly);

                Field<TextBox>(dialog, "m_textBoxLastName").Text = "Berg";
                Field<TextBox>(dialog, "m_textBoxZipCode").Text = "1010";
                dialog.PerformOkButtonClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // OK writes the edits into the very customer object passed to Initialize, so the
                // dialog hands back that same instance and not a copy.
                Assert.Same(customer, dialog.CustomerInfo);
                Assert.Equal("Berg", customer.LastName);
                Assert.Equal("1010", customer.PostalAddress.ZipPostalCode);

                // A project that is not open only shows the customer.
                dialog.Initialize(false, customer, "C:\\Projects\\Kitchen.vpr");
                Assert.True(Field<AdvancedTextBox>(dialog, "m_textBoxLastName").ReadOnly);
                Assert.False(Field<Control>(dialog, "m_buttonAddImage").Enabled);
                // The project name box takes the file name without folder or extension:
                // "C:\Projects\Kitchen.vpr" gives "Kitchen".
                Assert.Equal("Kitchen", Field<TextBox>(dialog, "m_textBoxProjectName").Text);
            }
        }

        [Fact]
        public void PagesAndRemovesThePictures()
        {
            Get.DocumentManager.NewMainDocument();
            using (var dialog = new CustomerInfoDialog())
            using (var first = new Bitmap(4, 4))
            using (var second = new Bitmap(4, 4))
            {
                var images = Field<ImageCollection>(dialog, "m_customerImages");
                // The pictures go straight into the dialog's private collection before Initialize,
                // and after it the photo box shows the first of them.
                images.Add(first);
                images.Add(second);
                dialog.Initialize(true, new CustomerInfo());
                PictureBox photo = Field<PictureBox>(dialog, "m_pictureBoxPhoto");
                Assert.Same(first, photo.Image);

                // The handlers run with a null sender and empty event arguments, as no button is
                // clicked.
                Invoke(dialog, "OnButtonNextImageClick", null, System.EventArgs.Empty);
                Assert.Same(second, photo.Image);
                // Paging wraps round at both ends.
                Invoke(dialog, "OnButtonNextImageClick", null, System.EventArgs.Empty);
                // With two pictures, next from the second (index 1) wraps back to the first (index
                // 0).
                Assert.Same(first, photo.Image);
                Invoke(dialog, "OnButtonPrevImageClick", null, System.EventArgs.Empty);
                Assert.Same(second, photo.Image);

                // Removing the last picture shows the one before it; removing all leaves the box empty.
                Invoke(dialog, "OnButtonRemoveClick", null, System.EventArgs.Empty);
                // The second picture is the one shown when it is removed, so only the first is
                // left to show.
                Assert.Same(first, photo.Image);
                Invoke(dialog, "OnButtonRemoveClick", null, System.EventArgs.Empty);
                Assert.Empty(images);
                Assert.Null(photo.Image);
                Assert.False(Field<Control>(dialog, "m_buttonRemoveImage").Enabled);
            }
        }

        /// <summary>
        /// Field and Invoke look names up on CustomerInfoDialog as non-public instance members; a
        /// renamed field or handler makes the lookup return null and the test fail with a null
        /// reference.
        /// </summary>
        private static T Field<T>(object dialog, string name) =>
            (T)typeof(CustomerInfoDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);

        private static object Invoke(object dialog, string name, params object[] arguments) =>
            typeof(CustomerInfoDialog).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, arguments);
    }
}
