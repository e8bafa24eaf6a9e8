using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.Output;
using Priteza.Framework.DraftElements;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Xunit;
using Document = Priteza.Datamodel.Document.Document;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The mark of an elevation drawn on the floor plan: a flag at each end of its line.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class ElevationMarkTests
	{
		public ElevationMarkTests()
		{
			Assert.NotNull(global::Priteza.Framework.Framework.Instance);
		}

		[Fact]
		public void EndFlagsLieAlongTheLineOnTheSideItLooksTo()
		{
			Document document = new Document();
			OutputElevationData data = new OutputElevationData();
			data.Segments.Add(new Segment2D(new Point2D(0, 0), new Point2D(1000, 0)));
			SegmentElevationMark mark = new SegmentElevationMark(new AssociatedMode(document, 1, 2), data);

			Rectangle2D bounds = DraftElementManager.GetDraftElementsBounds(new DraftElement[] { mark }, 1, 1, 1, false, false);

			// Both flags start at the ends and run inwards, their tips on one side of the line.
			Assert.InRange(bounds.MinX, -1e-6, 1e-6);
			Assert.InRange(bounds.MaxX, 1000 - 1e-6, 1000 + 1e-6);
			Assert.True(bounds.MaxY <= 1e-6 || bounds.MinY >= -1e-6, "flags on both sides: " + bounds);
		}
	}
}
