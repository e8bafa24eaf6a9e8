/*
 * Draws a coloured circle or arc from line segments on one of two paths. A circle that is
 * camera-faced or pickable gets its own Line3DEffect registered in the scene graph, which gives
 * these features at extra rendering cost. Any other circle adds its segments to a shared Line3D
 * store under its ZOrder and depth flag. Update removes and re-adds; RemovesFromScene undoes
 * whichever path is active. ConvertPairsToLines turns the builder's point pairs into segments.
 */
using System.Collections.Generic;
using System.Linq;
using SceneExport;
using VeltaZa.Rendering.DrawingEffects;
using Priteza.Geom3D.Gui;
using Priteza.Wrapper3D;
using VeltaZa.Scene;
using GalmeRel;

namespace VeltaZa.Exporter.PritezaEngine1.Gui
{
    public class ColoredCircle3DPrimitiveUpdater : GuiPrimitiveUpdater
    {
        #region Fields

        private readonly ColoredCircle3DPrimitive _coloredCircle3DPrimitive;
        private readonly SceneGraph _sceneGraph;
        private readonly Line3DSharedData _sharedData;
        /// <summary>
        /// Non-null only while the dedicated-effect path is in the scene.
        /// </summary>
        private Line3DEffect _coloredLinesEffect;
        /// <summary>
        /// Segments placed in the shared store on the shared path; empty otherwise.
        /// </summary>
        private readonly List<Line3D> _circle3DList = new List<Line3D>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ColoredCircle3DPrimitiveUpdater"/> class.
        /// </summary>
        /// <param name="coloredCircle3DPrimitive">The colored circle3D primitive.</param>
        /// <param name="sceneGraph">The scene graph.</param>
        public ColoredCircle3DPrimitiveUpdater(ColoredCircle3DPrimitive coloredCircle3DPrimitive,
                                               SceneGraph sceneGraph, Line3DSharedData sharedData) :
            base(coloredCircle3DPrimitive)
        {
            _coloredCircle3DPrimitive = coloredCircle3DPrimitive;
            _sceneGraph = sceneGraph;
            _sharedData = sharedData;
        }

        #endregion

        #region IGuiElementView Members

        /// <summary>
        /// Adds this instance to the scene.
        /// </summary>
        public override void AddToScene()
        {
            // A disabled circle adds nothing to either path.
            if (_coloredCircle3DPrimitive.IsEnabled)
            {
                // A camera-faced circle is built around the origin, and its real centre is passed
                // to the effect as FaceToCameraRotationPoint.
                var circleCenterPoint = _coloredCircle3DPrimitive.IsCameraFaced
                                     ? Float3.Zero
                                     : _coloredCircle3DPrimitive.Center.ToGalmeRelFloat3RightUpForward();
                
                // keep design time behavior
                Float3[] lines;
                // An ArcLenght of zero or less gives a full circle.
                if( _coloredCircle3DPrimitive.ArcLenght > 0 )
                {
                    lines = LinesBuilder.CreateArc(circleCenterPoint,
                                                            _coloredCircle3DPrimitive.Normal.ToGalmeRelFloat3RightUpForward(),
                                                            _coloredCircle3DPrimitive.Radius,
                                                            _coloredCircle3DPrimitive.NumberSegments,
                                                            _coloredCircle3DPrimitive.ArcCenter.ToGalmeRelFloat3RightUpForward(),
                                                            _coloredCircle3DPrimitive.ArcLenght );
                }
                else
                {
                    lines = LinesBuilder.CreateCircle(circleCenterPoint,
                                                            _coloredCircle3DPrimitive.Normal.ToGalmeRelFloat3RightUpForward(),
                                                            _coloredCircle3DPrimitive.Radius,
                                                            _coloredCircle3DPrimitive.NumberSegments);
                }

                // The builders return a flat point array that is read two points at a time.
                var circle = ConvertPairsToLines(lines, _coloredCircle3DPrimitive.Color.ToGalmeRelFloat4());

                // Dedicated effect; its depth test is on when IsVisibleBehindObjectsInSpace is
                // false.
                if (_coloredCircle3DPrimitive.IsCameraFaced
                    || _coloredCircle3DPrimitive.IsPickable)
                {
                    // ... also easy to use, but with a too cost of the rendering time.
                    _coloredLinesEffect = new Line3DEffect(_sceneGraph)
                                              {
                                                  IsEnabled = _coloredCircle3DPrimitive.IsEnabled,
                                                  IsZBufferEnabled = _coloredCircle3DPrimitive.IsVisibleBehindObjectsInSpace == false,
                                                  ZOrder = _coloredCircle3DPrimitive.ZOrder,
                                                  IsCameraFaced = _coloredCircle3DPrimitive.IsCameraFaced,
                                                  FaceToCameraRotationPoint = _coloredCircle3DPrimitive.Center.ToGalmeRelFloat3RightUpForward(),
                                                  IsPickable = _coloredCircle3DPrimitive.IsPickable
                                              };

                    _coloredLinesEffect.AddLines(circle);

                    _sceneGraph.DrawingEffects.Add(_coloredLinesEffect);
                }
                else
                {
                    // The list is empty here because Update calls RemovesFromScene first.
                    _circle3DList.AddRange( circle );

                    _sharedData.AddToScene(_circle3DList, _coloredCircle3DPrimitive.ZOrder,
                                           _coloredCircle3DPrimitive.IsVisibleBehindObjectsInSpace == false);
                }
            }
            
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        public override void Update()
        {
            RemovesFromScene();
            AddToScene();
        }


        /// <summary>
        /// Removes this instance from scene.
        /// </summary>
        public override void RemovesFromScene()
        {
            // The shared store is called only if this circle put segments there.
            if ( _circle3DList.Count > 0)
            {
                _sharedData.RemoveFromScene(_circle3DList, _coloredCircle3DPrimitive.ZOrder,
                        _coloredCircle3DPrimitive.IsVisibleBehindObjectsInSpace == false);
                _circle3DList.Clear();
            }

            // The dedicated effect is disposed as well as unregistered, and it is rebuilt on the
            // next AddToScene.
            if (_coloredLinesEffect != null)
            {
                _sceneGraph.DrawingEffects.Remove(_coloredLinesEffect);
                _coloredLinesEffect.Dispose();
                _coloredLinesEffect = null;
            }
        }

        public override bool BelongToPrimitive(IntersectHit hit)
        {
            // Only the dedicated effect can be hit; shared-line circles never match.
            return _coloredLinesEffect != null && ((SceneIntersectHit)hit).Effect == _coloredLinesEffect;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Points 0-1 form the first segment, 2-3 the second, and so on; 8 points give 4 segments.
        /// An odd length makes lines[i + 1] run past the end and throw.
        /// </summary>
        private IEnumerable<Line3D> ConvertPairsToLines(Float3[] lines, Float4 color)
        {
            var list = new List<Line3D>();
            for (int i = 0; i < lines.Length; i += 2)
            {
                list.Add(new Line3D(lines[i], lines[i + 1], color));
            }
            return list;
        }

        #endregion
    }
}
