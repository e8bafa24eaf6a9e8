/*
 * Renders a 2D rectangle primitive as a single scene entity whose parameters carry type tags,
 * z-order, position, size, color and blending mode. AddToScene fills in the entity and adds it,
 * RemovesFromScene takes it out, and Update does both in that order, so every change rebuilds all
 * parameters. Both scene operations open an edit session only when none is open and close it in a
 * finally block, so they can run inside a caller's session without ending it.
 */
namespace VeltaZa.Exporter.EvdaNor.Gui;

using Priteza.Datamodel.Priteza.Geom3D.GUI;
using Priteza.Geom3D.Gui;
using Priteza.JALRILIO.Scene;
using System;

public class Rectangle2DPrimitiveUpdater : GuiPrimitiveUpdater
{
    private readonly Rectangle2DPrimitive primitive;

    private readonly Scene scene;

    /// <summary>
    /// The same entity instance is reused across adds and removes; the contains check and the hit
    /// test both compare against it.
    /// </summary>
    private readonly SceneEntity entity = new SceneEntity();

    public Rectangle2DPrimitiveUpdater(Rectangle2DPrimitive rectangle2DPrimitive, Scene scene)
        : base(rectangle2DPrimitive)
    {
        this.primitive = rectangle2DPrimitive;
        this.scene = scene;
    }

    public override void AddToScene()
    {
        // Adding twice throws, so callers must remove first, as Update does.
        if (this.scene.Entities.Contains(this.entity))
        {
            throw new InvalidOperationException("Primitive is already added to scene.");
        }
        // A disabled primitive adds nothing and raises no error, so after Update it stays out of
        // the scene.
        if (base.Primitive.IsEnabled)
        {
            bool isEditing = this.scene.IsEditing;
            try
            {
                if (!isEditing)
                {
                    this.scene.BeginEdit();
                }
                this.entity.Parameters.SetParameter("SE_TYPE", "SE_GUI");
                this.entity.Parameters.SetParameter("GUI_TYPE", "GUI_RECTANGLE2D");
                this.entity.Parameters.SetParameter("ZOrder", base.Primitive.ZOrder);
                this.entity.Parameters.SetParameter("X", this.primitive.X);
                this.entity.Parameters.SetParameter("Y", this.primitive.Y);
                this.entity.Parameters.SetParameter("Width", this.primitive.Width);
                this.entity.Parameters.SetParameter("Height", this.primitive.Height);
                this.entity.Parameters.SetParameter("Color", this.primitive.Color);
                // An unlisted blending mode throws before the entity is added. The finally block
                // still ends any session this method opened.
                switch (base.Primitive.BlendingMode)
                {
                case GuiBlendingMode.Overlap:
                    this.entity.Parameters.SetParameter("BlendingMode", "BM_Overlap");
                    break;
                case GuiBlendingMode.AlphaBlend:
                    this.entity.Parameters.SetParameter("BlendingMode", "BM_AlphaBlend");
                    break;
                case GuiBlendingMode.AlphaAdd:
                    this.entity.Parameters.SetParameter("BlendingMode", "BM_AlpahAdd");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                }
                this.entity.IsEnabled = true;
                this.scene.Entities.Add(this.entity);
            }
            finally
            {
                if (!isEditing)
                {
                    this.scene.EndEdit(false);
                }
            }
        }
    }

    public override void Update()
    {
        // Removing first keeps the contains check at the start of AddToScene from throwing.
        this.RemovesFromScene();
        this.AddToScene();
    }

    public override void RemovesFromScene()
    {
        bool isEditing = this.scene.IsEditing;
        try
        {
            if (!isEditing)
            {
                this.scene.BeginEdit();
            }
            this.scene.Entities.Remove(this.entity);
        }
        finally
        {
            if (!isEditing)
            {
                this.scene.EndEdit(false);
            }
        }
    }

    public override bool BelongToPrimitive(IntersectHit hit)
    {
        ExporterLights.SceneEntityIntersectHit sceneHit = hit as ExporterLights.SceneEntityIntersectHit;
        // A hit belongs here only if it is a scene-entity hit on this exact entity; any other kind
        // of hit yields false.
        return sceneHit != null && sceneHit.Entity == this.entity;
    }
}
