using System.Linq;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Framework.DraftElements;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Xunit;
using Document = Priteza.Datamodel.Document.Document;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// Which draft elements of a document a view shows: those of its mode that are visible, the
	/// automatic dimensions always, the automatic labels and symbols only when asked for.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class DraftElementManagerTests
	{
		/// <summary>As in the program, the framework is up: it registers the version info a document is stamped with.</summary>
		public DraftElementManagerTests()
		{
			Assert.NotNull(global::Priteza.Framework.Framework.Instance);
		}

		[Fact]
		public void ViewShowsTheVisibleElementsOfItsModeAndAutomaticLabelsOnlyOnRequest()
		{
			Document document = new Document();
			AssociatedMode floor = new AssociatedMode(document, 1, 2), wall = new AssociatedMode(document, 1, 3);
			SimpleLabel label = new SimpleLabel(new AssociatedMode(document, 1, 2), new Rectangle2D(0, 0, 10, 5));
			SimpleLabel autoLabel = new SimpleLabel(floor, new Rectangle2D(0, 10, 10, 5)) { AutoCreated = true };
			SimpleDimension autoDimension = new SimpleDimension(floor, new Point2D(0, 0), new Point2D(100, 0)) { AutoCreated = true };
			SimpleLabel hidden = new SimpleLabel(floor, new Rectangle2D(0, 20, 10, 5)) { Visible = false };
			SimpleLabel onWall = new SimpleLabel(wall, new Rectangle2D(0, 30, 10, 5));
			foreach (DraftElement element in new DraftElement[] { label, autoLabel, autoDimension, hidden, onWall })
				document.DraftElements.Add(element);

			Assert.Equal(new DraftElement[] { label, autoDimension }, DraftElementManager.GetVisibleDraftElements(document, floor, false).Cast<DraftElement>());
			Assert.Equal(new DraftElement[] { label, autoLabel, autoDimension }, DraftElementManager.GetVisibleDraftElements(document, floor, true).Cast<DraftElement>());
			Assert.Equal(new DraftElement[] { label }, DraftElementManager.GetVisibleCustomLabelsAndSymbols(document, floor).Cast<DraftElement>());
			Assert.False(DraftElementManager.HasVisibleCustomLabelsAndSymbols(document, new AssociatedMode(new Document(), 1, 2)));
		}

		/// <summary>A label turned by 90° about its top-left corner: the bounds (fitting the view, repainting) hold the turned text.</summary>
		[Fact]
		public void BoundsOfATurnedLabelHoldTheTurnedText()
		{
			SimpleLabel label = new SimpleLabel(new AssociatedMode(new Document(), 1, 2), new Rectangle2D(0, 0, 10, 5)) { Angle = 90 };
			Rectangle2D bounds = DraftElementManager.GetDraftElementsBounds(new DraftElement[] { label }, 1, 1, 1, false, false);
			Assert.Equal(new[] { -5.0, 0, 5, 10 }, new[] { bounds.X, bounds.Y, bounds.Width, bounds.Height }.Select(v => System.Math.Round(v, 6) + 0.0));
		}
	}
}
