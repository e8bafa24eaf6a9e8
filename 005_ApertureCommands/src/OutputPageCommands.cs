/*
 * Static helpers for custom output pages that build a command and, in most cases, invoke it at
 * once. They add, place, move, transform, reorder, scale and delete page elements, and create or
 * delete pages and elevation pages wrapped in AssociatedMode. Several helpers read the current
 * page and selection through Get. The angle and scale getters report one shared value for the
 * selection, or Empty when the selected elements disagree. The setters apply a value to the
 * selected non-draft elements. One helper builds a small JSON text from project values by string
 * concatenation.
 */
using DralaVan;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.ElevationMarks;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Document;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ApertureCommands
{
    public class OutputPageCommands
    {
        /// <summary>
        /// Private constructor: the class only has static members and is never instantiated.
        /// </summary>
        private OutputPageCommands()
        {
        }

        public static void InsertPageElement(CustomOutputPage page, OutputablePageElement element)
        {
            new AddPageElement(page, element).Invoke();
        }

        public static void InsertNamedPageElement(string commandName, CustomOutputPage pageToAdd, OutputablePageElement element)
        {
            new AddPageElement(commandName, pageToAdd, element).Invoke();
        }
        public static void MoveElementToPage(OutputablePageElement element,
            CustomOutputPage destinationPage)
        {
            new ElementSelectionCommand(element, destinationPage).Invoke();
        }

        public static void PlaceRectangleOnPage(Rectangle2D bounds,
            CustomOutputPage destinationPage,
            double locationX,
            double locationY,
            double scale,
            bool isCenterLocation)
        {
            new ElementSelectionCommand(bounds, destinationPage, locationX, locationY, scale, isCenterLocation).Invoke();
        }

        public static void PlacePointOnPage(Point2D point,
            CustomOutputPage destinationPage,
            double locationX,
            double locationY,
            double scale,
            bool isCenterLocation)
        {
            new ElementSelectionCommand(point, destinationPage, locationX, locationY, scale, isCenterLocation).Invoke();
        }

        public static void ClearPage(CustomOutputPage page)
        {
            new DeselectElements(page).Invoke();
        }

        public static void AddPageFrame(Rectangle2D bounds,
            CustomOutputPage destinationPage,
            double locationX,
            double locationY,
            double scale,
            bool isCenterLocation)
        {
            new DeselectElements(bounds, destinationPage, locationX, locationY, scale, isCenterLocation).Invoke();
        }

        public static void TransformPageElement(OutputablePageElement element, AbstractTransformable transformable)
        {
            new TransformPageElement(element, transformable, true).Invoke();
        }

        /// <summary>
        /// This overload takes page elements; the overload with the same name below takes page-mode
        /// and settings pairs.
        /// </summary>
        public static void DeletePageModes(List<OutputablePageElement> elements)
        {
            new DeletePageElements(elements).Invoke();
        }

        public static void RemovePageElement(OutputablePageElement element)
        {
            // Wraps the single element in a list to reuse the same DeletePageElements command.
            new DeletePageElements(new List<OutputablePageElement> { element }).Invoke();
        }

        public static void ResizePageElement(OutputablePageElement element, Rectangle2D coords, bool keepProportions)
        {
            new SetElementOriginalBounds(element, coords, keepProportions).Invoke();
        }

        public static void MovePageElement(OutputablePageElement element, Point2D coords)
        {
            new SetElementLocation(element, coords).Invoke();
        }

        public static void ScalePageElements(List<OutputablePageElement> elements, double scale)
        {
            new SetElementScale(elements, scale).Invoke();
        }

        public static void ScalePageElements(List<PlanPageElement> elements, double scale)
        {
            new SetElementScale(elements, scale).Invoke();
        }

        public static void SendElementToBack(OutputablePageElement element)
        {
            // Index 0 is the back of the page's element order.
            new ReorderPageElement("Send page element to back", element, 0).Invoke();
        }

        public static void BringElementToFront(OutputablePageElement element)
        {
            // The last index is the front: with 5 elements on the page the element moves to index
            // 4.
            new ReorderPageElement("Bring page element to front", element, element.Page.Elements.Count - 1).Invoke();
        }

        /// <summary>
        /// Dispatches on the current output element's type. A draft element removes the selected
        /// drafts. A page element deletes the selection on its page, or just itself if nothing is
        /// selected. Anything else, including null, throws NotImplementedException.
        /// </summary>
        public static void DeleteSelectedElements()
        {
            IOutputableElement element = Get.CurOutputElement;

            if (element is DraftElement)
            {
                DraftElementCommander.RemoveSelectedElements();
                return;
            }

            if (element is OutputablePageElement)
            {
                OutputablePageElement outputablePageElement = (OutputablePageElement)element;
                // Cast throws InvalidCastException if any selected item is not an
                // OutputablePageElement.
                List<OutputablePageElement> current = outputablePageElement.Page.Elements.Selected.Cast<OutputablePageElement>().ToList();

                if (current.Count == 0)
                {
                    current = new List<OutputablePageElement>();
                    current.Add(outputablePageElement);
                }

                DeletePageModes(current);
                return;
            }
            throw new NotImplementedException("Unknown outputable element");
        }

        public static bool IsCurrentElementVisible()
        {
            var curOutputElement = Get.CurOutputElement;

            if (curOutputElement == null)
                return false;

            // Elevation marks are checked before draft elements and always report not visible.
            if (curOutputElement is ElevationMark)
                return false;

            if (curOutputElement is DraftElement draftElement)
                return DraftElementManager.IsVisibleDraftElement(draftElement);

            return true;
        }

        public static AssociatedMode CreateElevationMode(OutputElevationData data,
                        PlanPageNodeSettings settings)
        {
            // The mode is built first, handed to the creation command, and then returned so the
            // caller keeps the same instance.
            AssociatedMode result = new AssociatedMode(data, 16, 8192);
            new CreateElevationPageCommand(result, settings).Invoke();
            return result;
        }

        public static void UpdateElevationMode(AssociatedMode element,
            PlanPageNodeSettings settings)
        {
            // Only modes that wrap OutputElevationData are handled; null or other modes return
            // without doing anything.
            if (element == null || !(element.Object is OutputElevationData))
                return;

            new DeleteElevationPageCommand(element, settings).Invoke();
        }

        public static AssociatedMode CreatePageMode(PlanPageNodeSettings settings)
        {
            // A new CustomOutputPage is created for the current document each time;
            // CreatePageModeWithDrafts uses a given page and forwards elementsToKeep instead.
            AssociatedMode result = new AssociatedMode(new CustomOutputPage(Get.Document), 65536, 4096);
            new CreateCustomOutputPageCommand(result, settings).Invoke();
            return result;
        }

        public static AssociatedMode CreatePageModeWithDrafts(
            CustomOutputPage page,
            PlanPageNodeSettings settings,
            DraftElementCollection elementsToKeep)
        {
            AssociatedMode result = new AssociatedMode(page, 65536, 4096);
            new CreateCustomOutputPageCommand(result, settings, elementsToKeep).Invoke();
            return result;
        }

        public static void DeletePageMode(AssociatedMode element, PlanPageNodeSettings settings)
        {
            new DeleteCustomOutputPageCommand(element, settings).Invoke();
        }

        public static void DeletePageModes(List<Tuple<AssociatedMode, PlanPageNodeSettings>> pageData)
        {
            CumulativeCommand cumulativeCommand = new CumulativeCommand(CommandsStrings.DELETE_CUSTOM_OUTPUT_PAGE);
            foreach (var item in pageData)
            {
                cumulativeCommand.Add(new DeleteCustomOutputPageCommand(item.Item1, item.Item2));
            }

            // All deletions run through one cumulative command with BlankInvoke rather than
            // Invoke, as in CollectPageElements.
            cumulativeCommand.BlankInvoke();
        }

        public static void CollectPageElements(string commandName, List<CustomOutputPage> pagesList)
        {
            CumulativeCommand command = new CumulativeCommand(commandName);
            foreach (var page in pagesList)
            {
                List<OutputablePageElement> templist = new List<OutputablePageElement>();
                // Element references are copied into a new list per page, so each
                // DeletePageElements command holds its own list and not the page's live
                // collection.
                templist.AddRange(page.Elements);
                command.Add(new DeletePageElements(templist));
            }

            command.BlankInvoke();
        }

        /// <summary>
        /// With no page the result is Empty, and with no current element it is NaN. With fewer than
        /// two selected, the current element's angle is returned. Otherwise the first non-draft
        /// element's angle is returned if every other non-draft element is within 0.1 of it; for
        /// example 30 and 30.05 give 30, while 30 and 30.2 give Empty. If all selected are drafts,
        /// the result is Empty.
        /// </summary>
        public static DoubleEx GetCurrentElementAngle()
        {
            if (Get.CurrentCustomPage == null)
                return DoubleEx.Empty;

            OutputablePageElement current = Get.CurrentCustomPage.CurrentElement;
            if (current == null)
                return DoubleEx.NaN;

            // This path returns the current element's angle even when that element is a draft
            // element.
            if (Get.CurrentCustomPage.Elements.Selected.Count < 2)
                return new DoubleEx(current.Angle, false);

            double angle = Double.NaN;
            foreach (OutputablePageElement element in Get.CurrentCustomPage.Elements.Selected)
            {
                if (element is DraftPageElement)
                    continue;

                if (Double.IsNaN(angle))
                    angle = element.Angle;

                // Each element is compared with the first non-draft angle, not with its neighbour,
                // so the spread is measured from that first value.
                if (Math.Abs(angle - element.Angle) > 0.1)
                    return DoubleEx.Empty;
            }

            if (!Double.IsNaN(angle))
                return new DoubleEx(angle, false);

            return DoubleEx.Empty;
        }

        /// <summary>
        /// Same rules as GetCurrentElementAngle, using ScaleX and a tolerance of 0.0001.
        /// </summary>
        public static DoubleEx GetCurrentElementScaleX()
        {
            if (Get.CurrentCustomPage == null)
                return DoubleEx.Empty;

            OutputablePageElement current = Get.CurrentCustomPage.CurrentElement;
            if (current == null)
                return DoubleEx.NaN;

            if (Get.CurrentCustomPage.Elements.Selected.Count < 2)
                return new DoubleEx(current.ScaleX, false);

            double scale = Double.NaN;
            foreach (OutputablePageElement element in Get.CurrentCustomPage.Elements.Selected)
            {
                if (element is DraftPageElement)
                    continue;

                if (Double.IsNaN(scale))
                    scale = element.ScaleX;

                if (Math.Abs(scale - element.ScaleX) > 0.0001)
                    return DoubleEx.Empty;
            }

            if (!Double.IsNaN(scale))
                return new DoubleEx(scale, false);

            return DoubleEx.Empty;
        }

        public static void SetElementAngle(double angle)
        {
            if (Get.CurrentCustomPage == null)
                return;

            OutputablePageElement current = Get.CurrentCustomPage.CurrentElement;
            if (current == null)
                return;

            // Draft page elements are excluded. If none remain, the current element alone is
            // changed, even if it is a draft.
            List<OutputablePageElement> current2 = Get.CurrentCustomPage.Elements.Selected.Cast<OutputablePageElement>().Where(x => !(x is DraftPageElement)).ToList();

            if (current2.Count == 0)
            {
                current2.Add(current);
            }

            new SetElementAngle(current2, angle).Invoke();
        }

        public static void SetElementScaleX(double scale)
        {
            if (Get.CurrentCustomPage == null)
                return;

            OutputablePageElement current = Get.CurrentCustomPage.CurrentElement;
            if (current == null)
                return;

            // Same selection rule as SetElementAngle: non-draft selected elements, or else the
            // current element alone.
            List<OutputablePageElement> current2 = Get.CurrentCustomPage.Elements.Selected.Cast<OutputablePageElement>().Where(x => !(x is DraftPageElement)).ToList();

            if (current2.Count == 0)
            {
                current2.Add(current);
            }

            new SetElementScale(current2, scale).Invoke();
        }

        public static void TranslatePageElements(List<OutputablePageElement> controls, Vector2D delta)
        {
            // Null or empty lists are ignored.
            if (controls == null || controls.Count == 0)
            {
                return;
            }

            // Moves shorter than 0.01 are skipped, so no command is created for them.
            if (Math.Abs(delta.Length() - 0) < 0.01)
            {
                return;
            }

            new MovePageElementsCommand(controls, delta).Invoke();
        }

        public static void SetPageRotation(double rotation)
        {
            new SetCeilingElevationHeightCommand(rotation).Invoke();
        }

        /// <summary>
        /// Values are scaled and rounded before output: physical size is divided by 1000 to 3
        /// places (2500 gives 2.5), offsets are divided by 10 to 1 place (1234 gives 123.4), and
        /// scale is multiplied by 100 to 3 places (0.02 gives 2).
        /// </summary>
        public static string BuildProjectJson(string projectName, double physicalSizeFromScan, Vector2D offset, double scale)
        {
            var result = new StringBuilder();
            result.AppendLine("{");

            // projectName is inserted between quotes exactly as given.
            result.AppendLine("\"ProjectName\": \"" + projectName + "\",");
            result.AppendLine("\"RecognitionImagePhysicalSize\": " +
                Math.Round(physicalSizeFromScan / 1000.0, 3)
                .ToString(CultureInfo.InvariantCulture) + ",");

            result.AppendLine("\"ProjectPaperOffset\": {" +
                "\"X\": " + Math.Round(offset.X / 10.0, 1)
                .ToString(CultureInfo.InvariantCulture) + ", " +
                "\"Y\": " + Math.Round(offset.Y / 10.0, 1)
                .ToString(CultureInfo.InvariantCulture) + "},");

            // The same scaled value is written for X, Y and Z.
            var projScaleValue = Math.Round(scale * 100, 3).ToString(CultureInfo.InvariantCulture);
            result.AppendLine("\"ProjectScale\": {" +
                "\"X\": " + projScaleValue + ", " +
                "\"Y\": " + projScaleValue + ", " +
                "\"Z\": " + projScaleValue + "}");
            result.AppendLine("}");
            return result.ToString();
        }
    }
}
