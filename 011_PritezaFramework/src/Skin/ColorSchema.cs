/*
 * Holds the program's colour scheme as process-wide static state that drawing code reads directly.
 * Many colours have setters that also rebuild a matching WPF brush on ColorSchemaBrushes through
 * SetBrush, so WinForms and WPF views share one value. Derived colours for selection, 3D and
 * dimension drawing are computed on every read from ActiveControlColor, BackgroundColor or a fixed
 * group colour, so they follow changes to those bases. ColorSchemaToText writes a subset of
 * colours as "id;R;G;B" lines, and InitFromStream reads such lines back through LineToKeyNColor
 * and SetColorByColorId, running the same setters, brush updates and events as a code assignment.
 * GetSchemaColorsFromFile parses the same format into a dictionary without applying it, and Blend,
 * ChangeColorBrightness and RemoveAlpha supply the colour arithmetic.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI.Graphics;
using System.IO;
using System.Collections.Generic;

namespace Priteza.Framework.Skin
{
    /// <summary>
    /// Being static, one scheme is shared by the whole process, and its fields, setters and events
    /// are read and written without any synchronisation.
    /// </summary>
    public static class ColorSchema
    {
        // Active color...........
        public static Color ActiveControlColor
        {
            get { return acRegister; }
            // The field is stored before the brushes are rebuilt, so the getter returns the new
            // colour even if SetBrush swallows a missing-WPF failure. ActiveColorChanged is not
            // raised here; only Update raises it.
            set
            {
                acRegister = value;
                // Besides the in-memory field, the value is also written to the current user
                // settings, so setting this colour, including from a scheme file, changes those
                // settings too.
                Get.PritezaSettings.CurrentUserSettings.ActiveColor = value;
                // Each of the two brushes gets its own SolidColorBrush instance built from the
                // same colour.
                SetBrush(() => ColorSchemaBrushes.ActiveControlBrush = value.ToBrush());
                SetBrush(() => ColorSchemaBrushes.ActiveControlLightBrush = value.ToBrush());
            }
        }
        /// <summary>
        /// Backing field for ActiveControlColor; assign through the property so the brushes and
        /// user settings follow.
        /// </summary>
        private static Color acRegister = Color.FromArgb(235, 93, 11);
        public static readonly Color PRITEZA_BLUE_11 = Color.FromArgb(63, 78, 98);
        /// <summary>
        /// Static field initialisers run in text order, so this must stay above every field
        /// initialised from it (weScBackC, upMaListBac, paBackC, taBuSelBaCo); moved below them,
        /// those fields would start as Color.Empty.
        /// </summary>
        private static readonly Color defaultBackColor = Color.FromArgb(250, 250, 250);
        /// <summary>
        /// An amount of 1 returns the active colour, 0 returns backgroundColor, and values in
        /// between mix them; the float is widened to double for Blend.
        /// </summary>
        public static Color GetActiveControlColorWithOpacity(Color backgroundColor, float amount)
        {
            return Blend(ActiveControlColor, backgroundColor, amount);
        }
        /// <summary>
        /// Mixes each channel linearly, weighting color by amount and backColor by 1 - amount, then
        /// truncates. Example: Blend((200,100,0), (100,100,100), 0.5) gives (150,100,50).
        /// </summary>
        public static Color Blend(this Color color, Color backColor, double amount)
        {
            // With amount between 0 and 1 each weighted sum stays within 0..255, so the byte casts
            // keep the channel.
            byte r = (byte)((color.R * amount) + backColor.R * (1 - amount));
            byte g = (byte)((color.G * amount) + backColor.G * (1 - amount));
            byte b = (byte)((color.B * amount) + backColor.B * (1 - amount));
            // The three-argument FromArgb yields an opaque colour, so the alpha of both inputs is
            // dropped.
            return Color.FromArgb(r, g, b);
        }
        /// <summary>
        /// Computed on every read from ActiveControlColor and BackgroundColor. When the background
        /// is bright (above 0.7) and the active colour is also bright (above 0.6), the active
        /// colour is darkened by half its own brightness so selections stay visible; otherwise the
        /// active colour is returned as is. Example: the default active colour (235,93,11) has
        /// brightness 138, about 0.54, so it is returned unchanged on a white background.
        /// </summary>
        public static Color CommonObjectSelectionColor
        {
            get
            {
                // Despite its name, bgBrightness holds the active colour's brightness scaled to
                // 0..1; the background's brightness is computed inline in the condition below.
                float bgBrightness = getColorBrightness(ActiveControlColor) / 255f;
                if ((getColorBrightness(BackgroundColor) / 255f) > 0.7 && bgBrightness > 0.6) //Nuo 0.6 iki 1.0 , 1.0 balto ir 0 juodo fono
                {
                    // bgBrightness is at most 1, so add lies between -0.5 and 0. Example: active
                    // (255,220,0) has brightness 221, about 0.867, giving add of about -0.433 and
                    // a result of roughly (144,124,0).
                    float add = Math.Max(-1f, -bgBrightness / 2f);
                    return ChangeColorBrightness(ActiveControlColor, add);
                }
                else
                {
                    return ActiveControlColor;
                }
            }
        }
        /// <summary>
        /// Returns a perceived brightness from 0 to 255: the square root of the weighted sum of
        /// squared channels. The weights add up to 1, so white gives 255 and black gives 0, and
        /// green counts most.
        /// </summary>
        private static int getColorBrightness(Color c)
        {
            return (int)Math.Sqrt(
               c.R * c.R * .241 +
               c.G * c.G * .691 +
               c.B * c.B * .068);
        }
        /// <summary>
        /// Negative factors scale each channel toward black, positive factors move it toward white
        /// by that fraction of the remaining distance, and alpha is kept. The factor must stay
        /// within -1..1, or channels leave 0..255 and Color.FromArgb throws.
        /// </summary>
        public static Color ChangeColorBrightness(Color color, float correctionFactor)
        {
            float red = (float)color.R;
            float green = (float)color.G;
            float blue = (float)color.B;

            if (correctionFactor < 0)
            {
                // Turns a darkening amount into a multiplier. Example: -0.3 on (200,100,50) gives
                // a multiplier of 0.7 and channels (140,70,35).
                correctionFactor = 1 + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                // Example: 0.5 on (200,100,50) gives (227.5,177.5,152.5), truncated to
                // (227,177,152) below.
                red = (255 - red) * correctionFactor + red;
                green = (255 - green) * correctionFactor + green;
                blue = (255 - blue) * correctionFactor + blue;
            }

            // The int casts truncate rather than round.
            return Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
        }
        // Control Buttons....

        public static Color ButtonCheckedColor
        {
            get { return byCheC; }
            // Same pattern as the other brush-backed setters in this class: store the field, then
            // rebuild only the WPF brush tied to this colour; no event is raised.
            set
            {
                byCheC = value;
                SetBrush(() => ColorSchemaBrushes.ButtonCheckedColorBrush = value.ToBrush());
            }
        }

        private static Color byCheC = Color.FromArgb(215, 215, 215);

        public static Color ButtonHoverColor
        {
            get { return byHoveC; }
            set
            {
                byHoveC = value;
                SetBrush(() => ColorSchemaBrushes.ButtonHoverColorBrush = value.ToBrush());
            }
        }

        private static Color byHoveC = Color.FromArgb(235, 235, 235);

        public static Color ContextMenuBackground
        {
            get { return conMeBackG; }
            set
            {
                conMeBackG = value;
                SetBrush(() => ColorSchemaBrushes.ContextMenuBackgroundBrush = value.ToBrush());
            }
        }

        private static Color conMeBackG = Color.FromArgb(250, 250, 250);

        public static Color ContextMenuBorder
        {
            get { return conMeBorder; }
            set
            {
                conMeBorder = value;
                SetBrush(() => ColorSchemaBrushes.ContextMenuBorderBrush = value.ToBrush());
            }
        }

        private static Color conMeBorder = Color.FromArgb(160, 160, 160);

        public static Color ControlBackColor
        {
            get { return coBackC; }
            set
            {
                coBackC = value;
                SetBrush(() => ColorSchemaBrushes.ControlBackColorBrush = value.ToBrush());
            }
        }

        /// <summary>
        /// Backing field for ControlBackColor; assigning it directly skips the brush update.
        /// </summary>
        private static Color coBackC = Color.FromArgb(215, 215, 215);

        // Welcome Screen...........
        public static Color WelcomeScreenBackColor
        {
            get { return weScBackC; }
            set
            {
                weScBackC = value;
                SetBrush(() => ColorSchemaBrushes.WelcomeScreenBackColorBrush = value.ToBrush());
            }
        }

        /// <summary>
        /// Starts from defaultBackColor, which is why that field sits above this one.
        /// </summary>
        private static Color weScBackC = defaultBackColor;

        public static Color UpdateManagerListBackColor
        {
            get { return upMaListBac; }
            set
            {
                upMaListBac = value;
                SetBrush(() => ColorSchemaBrushes.UpdateManagerListBackColorBrush = value.ToBrush());
            }
        }

        private static Color upMaListBac = defaultBackColor;

        public static Color UpdateManagerFilterBackColor
        {
            get { return upMaFiltBack; }
            set
            {
                upMaFiltBack = value;
                // The brush this setter updates is named UpdateManagerFilterColorBrush, without
                // "Back", unlike the property.
                SetBrush(() => ColorSchemaBrushes.UpdateManagerFilterColorBrush = value.ToBrush());
            }
        }

        private static Color upMaFiltBack = Color.FromArgb(240, 240, 240);

        public static Color UpdateManagerButtonBackColor
        {
            get { return upMaBuBac; }
            set
            {
                upMaBuBac = value;
                SetBrush(() => ColorSchemaBrushes.UpdateManagerButtonColorBrush = value.ToBrush());
            }
        }

        private static Color upMaBuBac = Color.FromArgb(255, 255, 255);

        public static Color UpdateManagerBorderBackColor
        {
            get { return upMaBorbac; }
            set
            {
                upMaBorbac = value;
                SetBrush(() => ColorSchemaBrushes.UpdateManagerBorderColorBrush = value.ToBrush());
            }
        }

        private static Color upMaBorbac = Color.FromArgb(220, 220, 220);

        public static Color UpdateManagerCountIndicatorBackColor
        {
            get { return upMaCoInBac; }
            set
            {
                upMaCoInBac = value;
                SetBrush(() => ColorSchemaBrushes.UpdateManagerCountIndicatorColorBrush = value.ToBrush());
            }
        }

        private static Color upMaCoInBac = Color.FromArgb(154, 154, 154);

        // Fonts................
        public static Color ForeColor => FontColor;

        public static Color FontColor
        {
            get { return foC; }
            // FontColorChanged fires after the brush is rebuilt, so handlers see both the new
            // colour and the new brush.
            set
            {
                foC = value;
                SetBrush(() => ColorSchemaBrushes.FontColorBrush = value.ToBrush());
                // The event starts with an empty handler and nothing in this class sets it to
                // null, so Invoke always has a target.
                FontColorChanged.Invoke(null, EventArgs.Empty);
            }
        }

        private static Color foC = Color.FromArgb(0, 0, 0);

        public static Color FontSecondaryColor
        {
            get { return foSeC; }
            set
            {
                foSeC = value;
                SetBrush(() => ColorSchemaBrushes.FontSecondaryColorBrush = value.ToBrush());
                // All three font colours raise the same event with a null sender and
                // EventArgs.Empty, so handlers cannot tell which one changed.
                FontColorChanged.Invoke(null, EventArgs.Empty);
            }
        }

        private static Color foSeC = Color.FromArgb(64, 64, 64);

        public static Color FontForBackgroundWithOpacityColor
        {
            get { return foBackWiOpaCo; }
            set
            {
                foBackWiOpaCo = value;
                SetBrush(() => ColorSchemaBrushes.FontForBackgroundWithOpacityColorBrush = value.ToBrush());
                FontColorChanged.Invoke(null, EventArgs.Empty);
            }
        }

        private static Color foBackWiOpaCo = Color.White;

        /// <summary>
        /// Reads COMMON_COLOR_SELECTED_GROUP at access time, so its declaration further down does
        /// not matter; only the alpha is replaced, with 40.
        /// </summary>
        public static Color GroupIn3DSemitransparentColor => Color.FromArgb(40, COMMON_COLOR_SELECTED_GROUP);

        public static Color HeaderSeparatorColor
        {
            get { return heSeC; }
            set
            {
                heSeC = value;
                // Unlike the other brushes, the one updated here is named HeaderSeparatorColor,
                // without a Brush suffix.
                SetBrush(() => ColorSchemaBrushes.HeaderSeparatorColor = value.ToBrush());
            }
        }

        private static Color heSeC = Color.FromArgb(213, 213, 213);

        /// <summary>
        /// The properties from here down that return CommonObjectSelectionColor recompute it on
        /// each read, so they track ActiveControlColor and BackgroundColor.
        /// </summary>
        public static Color HighlightDimensionColor => CommonObjectSelectionColor;

        public static Color ListViewHoverColor
        {
            get { return liVieHoveC; }
            set
            {
                liVieHoveC = value;
                SetBrush(() => ColorSchemaBrushes.ListViewHoverColorBrush = value.ToBrush());
            }
        }

        private static Color liVieHoveC = Color.FromArgb(190, 190, 190);

        /// <summary>
        /// Follows PanelBackgroundColor, so changing the panel background also changes the 3D
        /// viewer background.
        /// </summary>
        public static Color Object3DViewerBackgroundColor => PanelBackgroundColor;

        public static Color ObjectIn3DColor => CommonObjectSelectionColor;

        /// <summary>
        /// Color.FromArgb(alpha, baseColor) keeps the base RGB and replaces only the alpha, here
        /// with 30.
        /// </summary>
        public static Color ObjectIn3DSemitransparentColor => Color.FromArgb(30, CommonObjectSelectionColor);

        public static Color PanelBackgroundColor
        {
            get { return paBackC; }
            set
            {
                paBackC = value;
                SetBrush(() => ColorSchemaBrushes.PanelBackgroundColorBrush = value.ToBrush());
            }
        }

        /// <summary>
        /// Backing field for PanelBackgroundColor, initialised from defaultBackColor.
        /// </summary>
        private static Color paBackC = defaultBackColor;

        public static Color RegionIn3DColor => CommonObjectSelectionColor;

        public static Color RoofBevel2MLineColor => ActiveControlColor;

        public static Color SelectedDimensionColor => CommonObjectSelectionColor;

        /// <summary>
        /// Built from ActiveControlColor directly rather than from the darkened selection colour,
        /// with alpha 80.
        /// </summary>
        public static Color SelectedDimensionBrushColor => Color.FromArgb(80, ActiveControlColor);

        public static Color SelectedGroupColor => COMMON_COLOR_SELECTED_GROUP;

        public static Color SelectedMuralColor => CommonObjectSelectionColor;

        public static Color SelectedObjectColor => CommonObjectSelectionColor;

        public static Color SelectedRegionBorderColor => ActiveControlColor;

        /// <summary>
        /// Region and area fills use very low alphas (16 and 8) so the content underneath stays
        /// visible.
        /// </summary>
        public static Color SelectedRegionColor => Color.FromArgb(16, CommonObjectSelectionColor);

        public static Color SelectedAreaColor => Color.FromArgb(8, ActiveControlColor);

        public static Color SelectedWallColor => CommonObjectSelectionColor;

        public static Color SplitterBackColor
        {
            get { return spBackC; }
            set
            {
                spBackC = value;
                SetBrush(() => ColorSchemaBrushes.SplitterBackColorBrush = value.ToBrush());
            }
        }

        private static Color spBackC = Color.FromArgb(235, 235, 235);

        public static Color TabButtonBackColor
        {
            get { return taBuBackC; }
            set
            {
                taBuBackC = value;
                SetBrush(() => ColorSchemaBrushes.TabButtonBackColorBrush = value.ToBrush());
            }
        }

        private static Color taBuBackC = Color.FromArgb(235, 235, 235);

        public static Color TabButtonSelectedBackColor
        {
            get { return taBuSelBaCo; }
            set
            {
                taBuSelBaCo = value;
                SetBrush(() => ColorSchemaBrushes.TabButtonSelectedBackColorBrush = value.ToBrush());
            }
        }

        /// <summary>
        /// Backing field for TabButtonSelectedBackColor, initialised from defaultBackColor.
        /// </summary>
        private static Color taBuSelBaCo = defaultBackColor;

        public static Color TabHoverDown
        {
            get { return taHoDo; }
            set
            {
                taHoDo = value;
                SetBrush(() => ColorSchemaBrushes.TabButtonHoverDownColorBrush = value.ToBrush());
            }
        }

        private static Color taHoDo = Color.FromArgb(222, 222, 222);

        public static Color TabHoverUp
        {
            get { return taHoUp; }
            set
            {
                taHoUp = value;
                SetBrush(() => ColorSchemaBrushes.TabButtonHoverUpColorBrush = value.ToBrush());
            }
        }

        private static Color taHoUp = Color.FromArgb(178, 178, 178);

        /// <summary>
        /// Reads the colour from the current user settings on each call; Plumbing gets the sanitary
        /// colour and every other region type gets the electrical colour.
        /// </summary>
        public static Color GetTechnicalRegionColor(TechnicalRegionTypes regionType)
        {
            if (regionType == TechnicalRegionTypes.Plumbing)
                return Get.PritezaSettings.CurrentUserSettings.SanitaryDimensionColor;
            else
                return Get.PritezaSettings.CurrentUserSettings.ElectricalDimensionColor;
        }

        public static Color TransformObjectDimensionColor => CommonObjectSelectionColor;

        /// <summary>
        /// Converts a System.Drawing colour to a new WPF SolidColorBrush, copying all four channels
        /// including alpha.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush ToBrush(this Color color)
        {
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        /// <summary>
        /// Refreshes the WPF brush of a colour where WPF exists; without it (Mono) the setters keep
        /// only the WinForms colour: the brush code sits in the lambda, which Mono cannot compile.
        /// </summary>
        private static void SetBrush(Action setWpfBrush)
        {
            // Only a missing type or assembly is ignored; any other exception from the brush code
            // still propagates to the setter's caller, after its field was already assigned.
            try { setWpfBrush(); } catch (TypeLoadException) { } catch (FileNotFoundException) { }
        }

        // Color in 3D...............

        private static readonly Color COMMON_COLOR_SELECTED_GROUP = Color.FromArgb(0, 50, 150);

        /// <summary>
        /// Plain auto-properties from here on hold only the colour: assigning them rebuilds no
        /// brush and raises no event. BackgroundColor also feeds the brightness test in
        /// CommonObjectSelectionColor.
        /// </summary>
        public static Color BackgroundColor { get; set; } = Color.White;
        public static Color BasketSplitterColor { get; set; } = Color.FromArgb(235, 235, 235);
        public static Color Button_Color1 { get; set; } = Color.FromArgb(250, 250, 250);
        public static Color Button_Color2 { get; set; } = Color.FromArgb(211, 211, 211);
        public static Color Button_Color3 { get; set; } = Color.FromArgb(203, 198, 188);
        public static Color Button_Color4 { get; set; } = Color.FromArgb(181, 170, 157);
        public static Color Button_Color5 { get; set; } = Color.White;
        public static Color Button_Color6 { get; set; } = Color.White;
        public static Color Button_Color7 { get; set; } = Color.White;
        public static Color Button_Color8 { get; set; } = Color.White;
        public static Color ButtonBackColor { get; set; } = Color.FromArgb(235, 235, 235);
        public static Color ButtonGradientColor { get; set; } = Color.FromArgb(250, 250, 250);
        public static Color ButtonShadowColor { get; set; } = Color.FromArgb(53, 53, 53);
        public static Color ControlDarkShadeColor { get; set; } = Color.FromArgb(80, 80, 80);
        /// <summary>
        /// The four-argument FromArgb takes alpha first, so this colour is a translucent green at
        /// alpha 30.
        /// </summary>
        public static Color CreateObjectBackColor { get; set; } = Color.FromArgb(30, 50, 205, 50);
        public static Color CreateObjectPenColor { get; set; } = Color.Green;
        public static Color CreateToolFullCirclePenColor { get; set; } = Color.Gray;
        public static Color ElevationMarkColor { get; set; } = Color.Black;

        /// <summary>Form background color</summary>
        public static Color FormBackColor { get; set; } = Color.FromArgb(250, 250, 250);

        /// <summary>
        /// Not a colour: a quality setting kept alongside the scheme, defaulting to
        /// GraphicQuality.Default.
        /// </summary>
        public static GraphicQuality GraphicQuality { get; set; } = GraphicQuality.Default;
        public static Color GridAxisColor { get; set; } = Color.Gray;
        public static Color GridColor { get; set; } = Color.LightGray;
        /// <summary>
        /// Uses the alpha-plus-base overload: DimGray's RGB with alpha 70.
        /// </summary>
        public static Color GridSnapColor { get; set; } = Color.FromArgb(70, Color.DimGray);
        public static Color GridStepColor { get; set; } = Color.DarkGray;
        public static Color GroupBoxBackColor { get; set; } = Color.FromArgb(250, 250, 250);
        public static Color GroupBoxGradientColor { get; set; } = Color.FromArgb(250, 250, 250);
        public static Color GroupIn3DColor { get; set; } = Color.FromArgb(35, 60, 100);
        public static Color HiddenRoomElementPenColor { get; set; } = Color.FromArgb(100, Color.Black);

        public static Color InActiveTextColor { get; set; } = Color.FromArgb(160, 160, 160);

        public static Color ScrollBarThumbColor { get; set; } = Color.FromArgb(160, 160, 160);
        public static Color ScrollBarThumbDownColor { get; set; } = Color.FromArgb(96, 96, 96);
        public static Color ObjectsPreviewBackColor { get; set; } = Color.FromArgb(235, 235, 235);
        public static Color OutlinedPathBackColorErrorState { get; set; } = Color.FromArgb(100, Color.Gray);
        public static Color OutlinedPathLastElementBackColor { get; set; } = Color.FromArgb(100, 153, 255, 110);
        public static Color OutlinedPathLastFacePenColor { get; set; } = Color.FromArgb(128, 128, 128);
        public static Color PanelGradientColor { get; set; } = Color.FromArgb(250, 250, 250);

        public static Color PlaceObjectIn3DColor { get; set; } = Color.FromArgb(255, 50, 205, 50);
        public static Color PlaceObjectIn3DSemitransparentColor { get; set; } = Color.FromArgb(30, 50, 205, 50);
        public static Color ProjectionLineColor { get; set; } = Color.BlueViolet;
        public static Color RegionIn3DSemitransparentColor2 { get; set; } = Color.Black;
        public static System.Drawing.Drawing2D.DashStyle SelectedRegionBorderStyle { get; set; } = System.Drawing.Drawing2D.DashStyle.Dot;
        public static Color SeparatedGroupBoxBackColor { get; set; } = Color.FromArgb(250, 250, 250);
        public static Color SnappingColor { get; set; } = Color.Fuchsia;
        public static Color TabButtonGradientColor { get; set; } = Color.FromArgb(250, 250, 250);
        public static Color TabButtonSelectedGradientColor { get; set; } = Color.FromArgb(250, 250, 250);
        public static Color TabControl_Color1 { get; set; } = Color.FromArgb(250, 250, 250);
        /// <summary>
        /// These three are public fields rather than properties; SetColorByColorId and
        /// ColorSchemaToText still reach them by name.
        /// </summary>
        public static Color TextBoxBorder = Color.FromArgb(222, 222, 222);
        public static Color AdvancedPictureBoxBackcolor = Color.FromArgb(222, 222, 222);
        public static Color InActiveNumericBackcolor = Color.FromArgb(222, 222, 222);
        public static Color ListViewBackColor { get; set; } = Color.FromArgb(240, 240, 240);
        public static Color TreeViewBackColor { get; set; } = Color.FromArgb(250, 250, 250);
        public static Color TabPageItemBackColor { get; set; } = Color.FromArgb(195, 195, 195);
        public static Color TileCutPartLargeBorderColor { get; set; } = Color.FromArgb(120, 0, 128, 0);
        public static Color TileCutPartLargeBorderIn3DColor { get; set; } = Color.FromArgb(255, 0, 128, 0);
        public static Color TileCutPartLargeBorderIn3DSemitransparentColor { get; set; } = Color.FromArgb(100, 0, 128, 0);
        public static Color TileCutPartLargeFillColor { get; set; } = Color.DarkGreen;
        public static Color TileCutPartLargeFillIn3DColor { get; set; } = Color.FromArgb(150, 0, 100, 0);
        public static Color TileCutPartMediumBorderColor { get; set; } = Color.FromArgb(120, 184, 134, 11);
        public static Color TileCutPartMediumBorderIn3DColor { get; set; } = Color.FromArgb(255, 184, 134, 11);
        public static Color TileCutPartMediumBorderIn3DSemitransparentColor { get; set; } = Color.FromArgb(100, 184, 134, 11);
        public static Color TileCutPartMediumFillColor { get; set; } = Color.DarkOrange;
        public static Color TileCutPartMediumFillIn3DColor { get; set; } = Color.FromArgb(150, 255, 140, 0);
        public static Color TileCutPartSmallBorderColor { get; set; } = Color.FromArgb(120, 200, 0, 0); // Raudona kaip degtukas
        public static Color TileCutPartSmallBorderIn3DColor { get; set; } = Color.FromArgb(255, 200, 0, 0);
        public static Color TileCutPartSmallBorderIn3DSemitransparentColor { get; set; } = Color.FromArgb(100, 200, 0, 0); // Raudona kaip degtukas
        public static Color TileCutPartSmallFillColor { get; set; } = Color.Red; // Raudona kaip degtukas
        public static Color TileCutPartSmallFillIn3DColor { get; set; } = Color.FromArgb(150, 255, 0, 0);
        public static Color TiledRegionStartingPointBorderColor { get; set; } = Color.Red;
        public static Color TiledRegionStartingPointBorderIn3DColor { get; set; } = Color.Red;
        public static Color TileToSaniSnapColor { get; set; } = Color.Blue;
        public static Color TipTextColor { get; set; } = Color.Gray;
        public static Color ToolTipFormColor { get; set; } = Color.FromArgb(0, 0, 0);
        public static Color AdvancedRadiobuttonCheckMarkColor { get; set; } = Color.Gray;

        public static Color TransformedObjectColor { get; set; } = Color.FromArgb(100, Color.Yellow);
        public static Color TransformObjectBackColor { get; set; } = Color.FromArgb(80, 255, 255, 0);
        public static Color TransformObjectDimensionExtensionLineColor { get; set; } = Color.Gray;

        public static Color TransformObjectIn3DColor { get; set; } = Color.FromArgb(255, 255, 255, 0);

        public static Color TransformObjectIn3DSemitransparentColor { get; set; } = Color.FromArgb(80, Color.Yellow);

        /// <summary>
        /// Nested classes that hold only static members, grouping colours by drawing area; they are
        /// never instantiated here.
        /// </summary>
        public class FaceGraphic
        {
            public static Color ApertureColor { get; set; } = Color.White;
            public static Color HiddenRoomElementOnFacePenColor { get; set; } = Color.WhiteSmoke;
            public static Color TileBorderColor { get; set; } = Color.Gray;
            public static Color WallBorderColor { get; set; } = Color.Black;
            public static Color WallColor { get; set; } = Color.FromArgb(100, Color.Gray);
        }

        public class LevelGraphic
        {
            public static Color ApertureColor { get; set; } = Color.FromArgb(250, 250, 250);
            public static Color ApertureFrameColor { get; set; } = Color.FromArgb(100, Color.Black);
            public static Color HighlightFillColor { get; set; } = Color.White;
            public static Color HighlightPenColor { get; set; } = Color.Black;
            /// <summary>
            /// Copies ActiveControlColor once, when LevelGraphic's static members are first
            /// initialised, so later changes to the active colour do not reach it unless it is
            /// assigned again.
            /// </summary>
            public static Color HighlightFacePenColor { get; set; } = ColorSchema.ActiveControlColor;

            public static Color HighlightRoomElementPenColor { get; set; } = Color.Gray;
            public static Color LightColor { get; set; } = Color.Gray;
            public static Color OpeningApertureColor { get; set; } = Color.Gray;

            /// <summary>
            /// Getter and setter keep the stored hatch colour fully opaque.
            /// </summary>
            public static Color OutputRegionHatchColor
            {
                get { return outRegHatcColor; }
                set
                {
                    // Any alpha in the assigned value is dropped. Example: assigning
                    // (100,10,20,30) stores (255,10,20,30).
                    outRegHatcColor = Color.FromArgb(alpha: 255, red: value.R, green: value.G, blue: value.B);
                }
            }

            private static Color outRegHatcColor = Color.FromArgb(255, Color.Black);

            public static Color OutputWallColor { get; set; } = Color.FromArgb(100, Color.Gray);
            public static Color RoomObjectColor { get; set; } = Color.Black;
            public static Color TileBorderColor { get; set; } = Color.Gray;
            public static Color WallBorderColor { get; set; } = Color.Black;
            public static Color WallColor { get; set; } = Color.FromArgb(100, Color.Gray);
        }

        public class RegionGraphic
        {
            public static Color ConnectionRegionBrushBackColor { get; set; } = Color.White;
            public static Color ConnectionRegionBrushForeColor { get; set; } = Color.Black;

            /// <summary>
            /// Computed on every read, so it has no setter and always matches the current selection
            /// colour.
            /// </summary>
            public static Color JointLineColor
            {
                get { return ColorSchema.CommonObjectSelectionColor; }
            }

            public static Color OutputRegionColor { get; set; } = Color.FromArgb(100, Color.LightGray);
            public static Color RegionBrushColor { get; set; } = Color.FromArgb(100, Color.Gray);
            public static Color RegionPenColor { get; set; } = Color.Black;
            public static Color SelectedRegionBrushColor { get; set; } = Color.FromArgb(100, Color.LightSteelBlue);

            public static Color SelectedRegionPenColor
            {
                get { return ColorSchema.CommonObjectSelectionColor; }
            }

            /// <summary>
            /// Chains to SelectedRegionPenColor and so also ends at CommonObjectSelectionColor.
            /// </summary>
            public static Color StartingPointPenColor
            {
                get { return SelectedRegionPenColor; }
            }

            public static Color TiledRegionBrushColor { get; set; } = Color.FromArgb(100, Color.Gray);
            public static Color TiledRegionPenColor { get; set; } = Color.Black;
            public static Color TilePenColor { get; set; } = Color.Gray;
            public static Color WallColor { get; set; } = Color.FromArgb(50, Color.Gray);
        }

        //Internal classes......................
        public class MainGUI
        {
            public static Color ProcessStatusMessageBackColor { get; set; } = Color.Black;
            public static Color ProcessStatusMessageTextColor { get; set; } = Color.White;
        }

        /// <summary>
        /// Raised only by Update, with a null sender and null arguments; the empty initial handler
        /// keeps the invocation from meeting a null delegate.
        /// </summary>
        public static event EventHandler ActiveColorChanged = delegate { };

        /// <summary>
        /// Raised by the FontColor, FontSecondaryColor and FontForBackgroundWithOpacityColor
        /// setters.
        /// </summary>
        public static event EventHandler FontColorChanged = delegate { };

        /// <summary>
        /// Writes one "id;R;G;B" line per colour, each ending in "\n", in a fixed order. Every id
        /// written here has a matching case in SetColorByColorId, so the text can be read back by
        /// InitFromStream. Alpha is not written, so translucent colours come back opaque. Example
        /// line: "ColorSchema.GridColor;211;211;211".
        /// </summary>
        public static string ColorSchemaToText()
        {
            // The leading empty string only starts the concatenation; the result is a single
            // string with no header.
            return "" +
                   "ColorSchema.FormBackColor;" + ColorToStringNoAlpha(FormBackColor) + "\n" +
                   "ColorSchema.FontColor;" + ColorToStringNoAlpha(FontColor) + "\n" +
                   "ColorSchema.FontSecondaryColor;" + ColorToStringNoAlpha(FontSecondaryColor) + "\n" +
                   "ColorSchema.ContextMenuBackground;" + ColorToStringNoAlpha(ContextMenuBackground) + "\n" +
                   "ColorSchema.ContextMenuBorder;" + ColorToStringNoAlpha(ContextMenuBorder) + "\n" +
                   "ColorSchema.HeaderSeparatorColor;" + ColorToStringNoAlpha(HeaderSeparatorColor) + "\n" +
                   "ColorSchema.ActiveControlColor;" + ColorToStringNoAlpha(ActiveControlColor) + "\n" +
                   "ColorSchema.InActiveTextColor;" + ColorToStringNoAlpha(InActiveTextColor) + "\n" +
                   "ColorSchema.ControlBackColor;" + ColorToStringNoAlpha(ControlBackColor) + "\n" +
                   "ColorSchema.ControlDarkShadeColor;" + ColorToStringNoAlpha(ControlDarkShadeColor) + "\n" +
                   "ColorSchema.PanelBackgroundColor;" + ColorToStringNoAlpha(PanelBackgroundColor) + "\n" +
                   "ColorSchema.ButtonBackColor;" + ColorToStringNoAlpha(ButtonBackColor) + "\n" +
                   "ColorSchema.ButtonCheckedColor;" + ColorToStringNoAlpha(ButtonCheckedColor) + "\n" +
                   "ColorSchema.ButtonHoverColor;" + ColorToStringNoAlpha(ButtonHoverColor) + "\n" +
                   "ColorSchema.GroupBoxBackColor;" + ColorToStringNoAlpha(GroupBoxBackColor) + "\n" +
                   "ColorSchema.TabButtonBackColor;" + ColorToStringNoAlpha(TabButtonBackColor) + "\n" +
                   "ColorSchema.TabHoverUp;" + ColorToStringNoAlpha(TabHoverUp) + "\n" +
                   "ColorSchema.TabHoverDown;" + ColorToStringNoAlpha(TabHoverDown) + "\n" +
                   "ColorSchema.TabButtonSelectedBackColor;" + ColorToStringNoAlpha(TabButtonSelectedBackColor) + "\n" +
                   "ColorSchema.SplitterBackColor;" + ColorToStringNoAlpha(SplitterBackColor) + "\n" +
                   "ColorSchema.BackgroundColor;" + ColorToStringNoAlpha(BackgroundColor) + "\n" +
                   "ColorSchema.GridColor;" + ColorToStringNoAlpha(GridColor) + "\n" +
                   "ColorSchema.GridAxisColor;" + ColorToStringNoAlpha(GridAxisColor) + "\n" +
                   "ColorSchema.GridStepColor;" + ColorToStringNoAlpha(GridStepColor) + "\n" +
                   "ColorSchema.LevelGraphic.WallBorderColor;" + ColorToStringNoAlpha(LevelGraphic.WallBorderColor) + "\n" +
                   "ColorSchema.AdvancedRadiobuttonCheckMarkColor;" + ColorToStringNoAlpha(AdvancedRadiobuttonCheckMarkColor) + "\n" +
                   "ColorSchema.TextBoxBorder;" + ColorToStringNoAlpha(TextBoxBorder) + "\n" +
                   "ColorSchema.AdvancedPictureBoxBackcolor;" + ColorToStringNoAlpha(AdvancedPictureBoxBackcolor) + "\n" +
                   "ColorSchema.InActiveNumericBackcolor;" + ColorToStringNoAlpha(InActiveNumericBackcolor) + "\n" +
                   "ColorSchema.PanelGradientColor;" + ColorToStringNoAlpha(PanelGradientColor) + "\n" +
                   "ColorSchema.GroupBoxGradientColor;" + ColorToStringNoAlpha(GroupBoxGradientColor) + "\n" +
                   "ColorSchema.TabButtonSelectedGradientColor;" + ColorToStringNoAlpha(TabButtonSelectedGradientColor) + "\n" +
                   "ColorSchema.ToolTipFormColor;" + ColorToStringNoAlpha(ToolTipFormColor) + "\n" +
                   "ColorSchema.LevelGraphic.RoomObjectColor;" + ColorToStringNoAlpha(LevelGraphic.RoomObjectColor) + "\n" +
                   /*_________________Color entities_________________*/
                   "ColorSchema.ListViewBackColor;" + ColorToStringNoAlpha(ListViewBackColor) + "\n" +
                   "ColorSchema.TreeViewBackColor;" + ColorToStringNoAlpha(TreeViewBackColor) + "\n" +
                   "ColorSchema.WelcomeScreenBackColor;" + ColorToStringNoAlpha(WelcomeScreenBackColor) + "\n" +
                   "ColorSchema.UpdateManagerListBackColor;" + ColorToStringNoAlpha(UpdateManagerListBackColor) + "\n" +
                   "ColorSchema.UpdateManagerFilterBackColor;" + ColorToStringNoAlpha(UpdateManagerFilterBackColor) + "\n" +
                   "ColorSchema.UpdateManagerButtonBackColor;" + ColorToStringNoAlpha(UpdateManagerButtonBackColor) + "\n" +
                   "ColorSchema.UpdateManagerBorderBackColor;" + ColorToStringNoAlpha(UpdateManagerBorderBackColor) + "\n" +
                   "ColorSchema.UpdateManagerCountIndicatorBackColor;" + ColorToStringNoAlpha(UpdateManagerCountIndicatorBackColor) + "\n" +
                   "ColorSchema.ScrollBarThumbColor;" + ColorToStringNoAlpha(ScrollBarThumbColor) + "\n" +
                   "ColorSchema.ScrollBarThumbDownColor;" + ColorToStringNoAlpha(ScrollBarThumbDownColor) + "\n";
        }

        /// <summary>
        /// Maps an id from a scheme line to its property or field. Brush-backed colours go through
        /// their setters, so brushes and events update as for direct assignment. An unknown id
        /// matches no case and is ignored without error.
        /// </summary>
        public static void SetColorByColorId(string colorId, Color color)
        {
            switch (colorId)
            {
                case "ColorSchema.ControlBackColor":
                    ControlBackColor = color;
                    break;
                case "ColorSchema.FontColor":
                    FontColor = color;
                    break;
                case "ColorSchema.FontSecondaryColor":
                    FontSecondaryColor = color;
                    break;
                case "ColorSchema.HeaderSeparatorColor":
                    HeaderSeparatorColor = color;
                    break;
                // Loading a scheme with this id also writes the colour to the current user
                // settings, through the ActiveControlColor setter.
                case "ColorSchema.ActiveControlColor":
                    ActiveControlColor = color;
                    break;
                // Plain auto-property: only the stored colour changes, with no brush or event.
                case "ColorSchema.InActiveTextColor":
                    InActiveTextColor = color;
                    break;
                case "ColorSchema.FormBackColor":
                    FormBackColor = color;
                    break;
                case "ColorSchema.ControlDarkShadeColor":
                    ControlDarkShadeColor = color;
                    break;
                case "ColorSchema.PanelBackgroundColor":
                    PanelBackgroundColor = color;
                    break;
                case "ColorSchema.PanelGradientColor":
                    PanelGradientColor = color;
                    break;
                case "ColorSchema.ButtonBackColor":
                    ButtonBackColor = color;
                    break;
                case "ColorSchema.ButtonCheckedColor":
                    ButtonCheckedColor = color;
                    break;
                case "ColorSchema.ButtonHoverColor":
                    ButtonHoverColor = color;
                    break;
                case "ColorSchema.GroupBoxBackColor":
                    GroupBoxBackColor = color;
                    break;
                case "ColorSchema.GroupBoxGradientColor":
                    GroupBoxGradientColor = color;
                    break;
                case "ColorSchema.TabButtonBackColor":
                    TabButtonBackColor = color;
                    break;
                case "ColorSchema.TabHoverUp":
                    TabHoverUp = color;
                    break;
                case "ColorSchema.TabHoverDown":
                    TabHoverDown = color;
                    break;
                case "ColorSchema.TabButtonSelectedBackColor":
                    TabButtonSelectedBackColor = color;
                    break;
                case "ColorSchema.TabButtonSelectedGradientColor":
                    TabButtonSelectedGradientColor = color;
                    break;
                case "ColorSchema.SplitterBackColor":
                    SplitterBackColor = color;
                    break;
                case "ColorSchema.ContextMenuBorder":
                    ContextMenuBorder = color;
                    break;
                case "ColorSchema.ContextMenuBackground":
                    ContextMenuBackground = color;
                    break;
                case "ColorSchema.BackgroundColor":
                    BackgroundColor = color;
                    break;
                case "ColorSchema.GridColor":
                    GridColor = color;
                    break;
                case "ColorSchema.GridAxisColor":
                    GridAxisColor = color;
                    break;
                case "ColorSchema.GridStepColor":
                    GridStepColor = color;
                    break;
                case "ColorSchema.ToolTipFormColor":
                    ToolTipFormColor = color;
                    break;
                // Ids for nested classes keep the nested path, so they must be written exactly
                // like this in the file.
                case "ColorSchema.LevelGraphic.WallBorderColor":
                    LevelGraphic.WallBorderColor = color;
                    break;
                case "ColorSchema.LevelGraphic.RoomObjectColor":
                    LevelGraphic.RoomObjectColor = color;
                    break;
                case "ColorSchema.AdvancedRadiobuttonCheckMarkColor":
                    AdvancedRadiobuttonCheckMarkColor = color;
                    break;
                // Assigns the public fields directly; no setter logic runs.
                case "ColorSchema.TextBoxBorder":
                    TextBoxBorder = color;
                    break;
                case "ColorSchema.AdvancedPictureBoxBackcolor":
                    AdvancedPictureBoxBackcolor = color;
                    break;
                case "ColorSchema.InActiveNumericBackcolor":
                    InActiveNumericBackcolor = color;
                    break;
                /*_________________ Color entities _________________*/
                case "ColorSchema.ListViewBackColor":
                    ListViewBackColor = color;
                    break;
                case "ColorSchema.TreeViewBackColor":
                    TreeViewBackColor = color;
                    break;
                case "ColorSchema.WelcomeScreenBackColor":
                    WelcomeScreenBackColor = color;
                    break;
                case "ColorSchema.UpdateManagerListBackColor":
                    UpdateManagerListBackColor = color;
                    break;
                case "ColorSchema.UpdateManagerFilterBackColor":
                    UpdateManagerFilterBackColor = color;
                    break;
                case "ColorSchema.UpdateManagerButtonBackColor":
                    UpdateManagerButtonBackColor = color;
                    break;
                case "ColorSchema.UpdateManagerBorderBackColor":
                    UpdateManagerBorderBackColor = color;
                    break;
                case "ColorSchema.UpdateManagerCountIndicatorBackColor":
                    UpdateManagerCountIndicatorBackColor = color;
                    break;
                case "ColorSchema.ScrollBarThumbColor":
                    ScrollBarThumbColor = color;
                    break;
                case "ColorSchema.ScrollBarThumbDownColor":
                    ScrollBarThumbDownColor = color;
                    break;
            }
        }

        /// <summary>
        /// Opens the file by path and passes the reader's underlying stream on; disposing the
        /// reader at the end of the using block closes the file.
        /// </summary>
        public static void InitFromFile(string filename)
        {
            using (StreamReader reader = new StreamReader(filename))
            {
                // The reader itself reads nothing; InitFromStream wraps BaseStream in its own
                // reader.
                InitFromStream(reader.BaseStream);
            }
        }

        /// <summary>
        /// Despite its name this overload takes an already open stream and only forwards it.
        /// </summary>
        public static void InitFromFile(Stream fileStream)
        {
            InitFromStream(fileStream);
        }

        /// <summary>
        /// Applies each line in order, so a later line with the same id overwrites an earlier one.
        /// Lines without a ';' or with a bad colour are skipped quietly. An exception stops
        /// reading; lines applied before it stay applied, and the error goes to
        /// ErrorManager.Report.
        /// </summary>
        public static void InitFromStream(Stream stream)
        {
            try
            {
                // This reader is never disposed, so the stream is not closed here; closing it is
                // left to the caller.
                StreamReader reader = new StreamReader(stream);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Reads until ReadLine returns null at the end of the stream; an empty stream
                    // changes nothing.
                    ParseNConfigureScheme(line);
                }
            }
            catch (Exception exc)
            {
                // The report label names InitFromFile even when the stream overload was called.
                ErrorManager.Report("ColorScheme::InitFromFile", "Error reading scheme", exc, "", true);
            }
        } //InitFromFile

        /// <summary>
        /// Flattens a translucent colour onto a background by alpha compositing and returns an
        /// opaque colour; the background's own alpha is ignored. Example: (51,200,100,50) over
        /// black gives (255,40,20,10).
        /// </summary>
        public static Color RemoveAlpha(this Color foreground, Color background)
        {
            // An already opaque colour is returned unchanged.
            if (foreground.A == 255) return foreground;

            // alpha weights the foreground and beta the background; the two add up to 1, so each
            // channel stays within 0..255.
            var alpha = foreground.A / 255.0;
            var beta = 1 - alpha;

            // The byte casts truncate rather than round.
            var color = Color.FromArgb(
              255,
              (byte)(foreground.R * alpha + background.R * beta),
              (byte)(foreground.G * alpha + background.G * beta),
              (byte)(foreground.B * alpha + background.B * beta)
            );

            return color;
        }

        /// <summary>
        /// Raises ActiveColorChanged to tell subscribers to redraw; the ActiveControlColor setter
        /// does not do this itself.
        /// </summary>
        public static void Update()
        {
            // Handlers get a null sender and null event arguments, so they must not read either.
            ActiveColorChanged?.Invoke(null, null);
        }

        //Private methods...............

        private static string ColorToStringNoAlpha(Color color)
        {
            // Produces the "R;G;B" part of a scheme line, the form StrToColor parses back; alpha
            // is left out.
            return color.R + ";" + color.G + ";" + color.B;
        }

        /// <summary>
        /// Parses a scheme file into id-to-colour pairs without applying any of them. A missing
        /// file or read error is reported and yields whatever pairs were read so far, possibly an
        /// empty dictionary.
        /// </summary>
        public static Dictionary<string, Color> GetSchemaColorsFromFile(string path)
        {
            var colors = new Dictionary<string, Color>();
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (LineToKeyNColor(line, out var nr))
                        {
                            // Dictionary.Add throws on a duplicate id; the catch below then
                            // reports it and the method returns the pairs read before the
                            // duplicate.
                            colors.Add(nr.Key, nr.Value);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Uses the same report text as InitFromStream, so this label also names
                // InitFromFile.
                ErrorManager.Report("ColorScheme::InitFromFile", "Error reading scheme", exc, "", true);
            }
            // Never returns null; on failure the partly filled dictionary is returned.
            return colors;
        }

        /// <summary>
        /// Splits a line at its first ';': the text before it is the id and the rest must be three
        /// channel values. Example: "ColorSchema.GridColor;211;211;211" gives the id
        /// "ColorSchema.GridColor" and colour (211,211,211). The id is not checked against known
        /// ids.
        /// </summary>
        private static bool LineToKeyNColor(string line, out KeyValuePair<string, Color> nr)
        {
            // A line with no separator, such as an empty line, is rejected here.
            int index = line.IndexOf(';');
            if (index < 0)
            {
                nr = default(KeyValuePair<string, Color>);
                return false;
            }
            var str = line.Substring(0, index);
            // Everything after the first ';' goes to StrToColor, so any extra field makes the
            // colour invalid.
            var color = StrToColor(line.Substring(index + 1));
            // StrToColor signals failure with Color.Empty; a parsed colour built by FromArgb, even
            // black, never equals Color.Empty, so valid lines pass.
            if (color == Color.Empty)
            {
                nr = default(KeyValuePair<string, Color>);
                return false;
            }
            nr = new KeyValuePair<string, Color>(str, color);
            return true;
        }

        /// <summary>
        /// Applies one scheme line; invalid lines return without changing anything.
        /// </summary>
        private static void ParseNConfigureScheme(string line)
        {
            if (!LineToKeyNColor(line, out var nr))
            {
                return;
            }
            SetColorByColorId(nr.Key, nr.Value);
        }

        /// <summary>
        /// Parses "R;G;B" into an opaque colour, or returns Color.Empty on failure.
        /// </summary>
        private static Color StrToColor(string strRgb)
        {
            // Exactly three parts are required; "10;20" or a four-part "255;10;20;30" both fail.
            var rgb = strRgb.Split(';');
            if (rgb.Length != 3)
                return Color.Empty;

            // Each channel must parse as an integer from 0 to 255; "10;20;300" fails on the third
            // channel.
            if (!int.TryParse(rgb[0], out var red) || red < 0 || red > 255)
                return Color.Empty;
            if (!int.TryParse(rgb[1], out var green) || green < 0 || green > 255)
                return Color.Empty;
            if (!int.TryParse(rgb[2], out var blue) || blue < 0 || blue > 255)
                return Color.Empty;

            // The three-argument FromArgb sets alpha to 255.
            return Color.FromArgb(red, green, blue);
        }
    }
}
