/*
 * Mirrors a billboard GUI primitive into a BillboardEffect in the scene graph. AddToScene creates
 * the effect, fills it through Update and registers it. After that, Update copies the primitive's
 * properties onto the effect whenever it is called, and it does nothing while no effect exists.
 * RemovesFromScene unregisters and disposes the effect. Between calls, the updater keeps the
 * background texture holder and the font it used last, so it can release them when the primitive's
 * texture filename or font changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SceneExport;
using Priteza;
using Priteza.Datamodel.Priteza.Geom3D.GUI;
using Priteza.Framework.Diagnostics;
using VeltaZa.Rendering.DrawingEffects;
using Priteza.Geom3D.Gui;
using VeltaZa.Scene;
using Priteza.Wrapper3D;
using VeltaZa.Mediate;
using GalmeRel;

namespace VeltaZa.Exporter.PritezaEngine1.Gui
{
    public class BillboardPrimitiveUpdater : GuiPrimitiveUpdater
    {
        #region Fields

        private readonly SceneGraph _sceneGraph;

        private readonly BillboardPrimitive _billboardPrimitive;
        /// <summary>
        /// Non-null only between AddToScene and RemovesFromScene; it serves as the "in scene" flag.
        /// </summary>
        private BillboardEffect _effect;
        /// <summary>
        /// Texture holder currently shown; its Name is compared with the primitive's export
        /// filename.
        /// </summary>
        private Texture2DHolder _texture;

        /// <summary>
        /// Font for which a holder was created last.
        /// </summary>
        private Font _font;

        #endregion



        /// <summary>
        /// Initializes a new instance of the <see cref="BillboardPrimitiveUpdater"/> class.
        /// </summary>
        /// <param name="billboardPrimitive">The billboard primitive.</param>
        /// <param name="sceneGraph">The scene graph.</param>
        public BillboardPrimitiveUpdater(BillboardPrimitive billboardPrimitive, SceneGraph sceneGraph) :
            base(billboardPrimitive)
        {
            _billboardPrimitive = billboardPrimitive;
            _sceneGraph = sceneGraph;
        }

        #region IGuiElementView Members


        /// <summary>
        /// Adds this instance to the scene.
        /// </summary>
        public override void AddToScene()
        {
            // A second AddToScene without removal throws.
            if( _effect != null )
                throw new InvalidOperationException( "GUI element already added to 3D scene." );

            _effect = new BillboardEffect( _sceneGraph, true );
            // Update runs before registration, so the effect is fully set up the first time it is
            // in DrawingEffects.
            Update();

            _sceneGraph.DrawingEffects.Add( _effect );
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        public override void Update()
        {
            if( _effect != null )
            {
                _effect.IsEnabled = _billboardPrimitive.IsEnabled;
                _effect.Text = _billboardPrimitive.Text;
                _effect.QuadWidth = _billboardPrimitive.Width;
                _effect.QuadHeight = _billboardPrimitive.Height;
                _effect.QuadPosition = _billboardPrimitive.Position.ToGalmeRelFloat3RightUpForward();
                _effect.ForegroundColor = _billboardPrimitive.ForegroundColor.ToGalmeRelFloat4();
                _effect.BackgroundColor = _billboardPrimitive.BackgroundColor.ToGalmeRelFloat4();

                // Without a background texture the filename is an empty string.
                string filename = _billboardPrimitive.BackgroundTexture == null
                                      ? string.Empty
                                      : _billboardPrimitive.BackgroundTexture.GetPreferredExportFilename();

                // The old holder is released only when its name differs from the current filename.
                if (_texture != null
                    && _texture.Name != filename
                    )
                {
                    _sceneGraph.TextureManager.RemoveTexture(_texture);
                    _texture = null;
                    _effect.BackgroundTexture = null;
                }

                if (_billboardPrimitive.BackgroundTexture != null)
                {
                    try
                    {
                        // If loading throws, the error is reported and _texture keeps what it
                        // held: null if it was just released, otherwise the holder with the same
                        // name.
                        _texture = PritezaEngine.Instance.TextureManager.GetTexture(filename,
                                                                                   _billboardPrimitive.
                                                                                       BackgroundTexture.GetStream(),
                                                                                   -2,
                                                                                   -2);
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report("BillboardPrimitiveUpdater::Update()", "Unable to load texture.", ex, "",
                                            true);
                    }

                    _effect.BackgroundTexture = _texture;
                }


                // Static Equals also handles either font being null.
                if( ! Equals( _font, _billboardPrimitive.Font ) )
                {
                    if( _font != null )
                    {
                        PritezaEngine.Instance.FontManager.RemoveFont( _font );
                        _effect.FontHolder = null;
                    }

                    // If the new font is null, _font still holds the old font and is not cleared.
                    if( _billboardPrimitive.Font != null )
                    {
                        _font = _billboardPrimitive.Font;
                        _effect.FontHolder = PritezaEngine.Instance.FontManager.CreateFont( _font );
                    }
                }

                // After RemovesFromScene and a new AddToScene, the fresh effect has no holder
                // while _font is unchanged, so the block above is skipped; this recreates the
                // holder.
                if( _effect.FontHolder == null &&
                    _font != null )
                {
                    _effect.FontHolder = PritezaEngine.Instance.FontManager.CreateFont( _font );
                }

                // Only the AlphaBlend mode turns on alpha blending.
                _effect.IsAlphaBlendUsed = _billboardPrimitive.BlendingMode == GuiBlendingMode.AlphaBlend;
                _effect.RotationAxis = _billboardPrimitive.RotationAxis.ToGalmeRelFloat3RightUpForward();
                _effect.KeepTextRightOrder = _billboardPrimitive.KeepTextRightOrder;
                _effect.IsPickable = _billboardPrimitive.IsPickable;
                _effect.ZOrder = _billboardPrimitive.ZOrder;
                _effect.QuadScale = _billboardPrimitive.Scale;
            }
        }


        /// <summary>
        /// Removes this instance from scene.
        /// </summary>
        public override void RemovesFromScene()
        {
            // Removing an element that is not in the scene throws.
            if (_effect == null)
                throw new InvalidOperationException("GUI element was not added to 3D scene.");

            _sceneGraph.DrawingEffects.Remove(_effect);
            _effect.Dispose();
            _effect = null;
        }

        /// <summary>
        /// Belongs to primitive.
        /// </summary>
        /// <param name="hit">The hit.</param>
        /// <returns></returns>
        public override bool BelongToPrimitive(IntersectHit hit)
        {
            // The cast throws InvalidCastException for a hit that is not a SceneIntersectHit;
            // before AddToScene no hit matches.
            return _effect != null
                   &&
                   _effect == ((SceneIntersectHit)hit).Effect;
        }

        #endregion
    }
}
