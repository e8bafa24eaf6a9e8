/*
 * Runs a PritezaDialog subclass modally and clicks its OK button from a WinForms timer. ShowDialog
 * must return OK, and the dialog must be hidden afterwards.
 */
using System.Windows.Forms;
using Priteza.Framework.UI;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>The modal PritezaDialog runs its own message loop; under Mono it waits without user32.</summary>
	[Collection(FrameworkCollection.Name)]
	public class PritezaDialogModalTests
	{
		private class OkDialog : PritezaDialog
		{
			public readonly Button Ok = new Button { Text = "OK" };

			public OkDialog()
			{
				// OnOkClick, inherited from PritezaDialog, handles the click.
				Ok.Click += OnOkClick;
				Controls.Add(Ok);
			}
		}

		[Fact]
		public void ModalDialogReturnsTheResultOfTheButtonPressed()
		{
			using (OkDialog dialog = new OkDialog())
			using (Timer timer = new Timer { Interval = 100 })
			{
				// The ticks are handled by the dialog's message loop. Each tick waits until the
				// dialog is visible, then stops the timer so the click happens only once.
				timer.Tick += (s, e) => { if (!dialog.Visible) return; timer.Stop(); dialog.Ok.PerformClick(); };
				timer.Start();
				Assert.Equal(DialogResult.OK, dialog.ShowDialog((IWin32Window)null));
				Assert.False(dialog.Visible);
			}
		}
	}
}
