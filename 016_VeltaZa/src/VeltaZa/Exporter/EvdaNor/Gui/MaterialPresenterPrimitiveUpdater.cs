/*
 * Shows a coloured overlay for a material as a GUI entity in the scene, built from the mesh of one
 * scene entity tied to that material. AddToScene searches the scene for an entity whose name
 * parses as an id in the associated list and whose cullable is a TriangleMesh. It copies and
 * inflates that mesh, allocates it as a render asset and adds the GUI entity pointing at the asset
 * key. RemovesFromScene takes the entity out and frees the asset, and Update runs the two in turn.
 * meshAssetKey is the shared state: a removal must clear it before the next add.
 */
using System;
using System.Collections.Generic;
using ExporterLights;
using RenderingStyleSupport;
using Priteza.Datamodel.Priteza.Geom3D.GUI;
using Priteza.Geom3D.Gui;
using Priteza.JALRILIO.Core;
using Priteza.JALRILIO.Scene;
using Priteza.Wrapper3D;
using GalmeRel;

namespace VeltaZa.Exporter.EvdaNor.Gui
{
	public class MaterialPresenterPrimitiveUpdater: GuiPrimitiveUpdater
	{
    /// <summary>
    /// The one entity this updater adds and removes; BelongToPrimitive compares hits against this
    /// instance.
    /// </summary>
    protected readonly SceneEntity primitiveEntity= new SceneEntity();

    private readonly Priteza.JALRILIO.Scene.Scene scene;
    private readonly IList<int> associatedObjectIds;
    private readonly MaterialPresenterPrimitive materialPrimitive;
    private string meshAssetKey;
    public MaterialPresenterPrimitiveUpdater( MaterialPresenterPrimitive primitive, Priteza.JALRILIO.Scene.Scene scene, IList<int> associated3DObjectsIDs ): base( primitive )
    {
      materialPrimitive= primitive;
      this.scene = scene;
      associatedObjectIds= associated3DObjectsIDs;
    }


    public override void AddToScene()
    {
      // Together these guards make AddToScene valid only on a fresh updater or after
      // RemovesFromScene.
      if( scene.Entities.Contains( primitiveEntity ) )
        throw new InvalidOperationException( "Primitive is already added to scene." );
      if( !String.IsNullOrWhiteSpace( meshAssetKey ) )
        throw new InvalidOperationException( "Lines asset wasn't free before." );

      foreach( var se in scene.Entities )
      {
        int associatedObjId;
        if( Int32.TryParse( se.Name, out associatedObjId ) && associatedObjectIds.Contains( associatedObjId ) && se.Cullable is TriangleMesh )
        {
          // An edit the caller already opened is left to the caller; only an edit opened here is
          // closed in the finally.
          bool shouldNotDoEditing= scene.IsEditing;
          try
          {
            if( !shouldNotDoEditing )
              scene.BeginEdit();

            // The material colour passes through its packed ARGB integer into a Float4.
            Float4 color= Float4.FromArgb( materialPrimitive.Color.ToArgb() );
            primitiveEntity.Parameters.SetParameter( "SE_TYPE", "SE_GUI" );
            primitiveEntity.Parameters.SetParameter( "GUI_TYPE", "GUI_COLOREDMESH" );
            primitiveEntity.Parameters.SetParameter( "ZOrder", base.Primitive.ZOrder );
            primitiveEntity.Parameters.SetParameter( "Color", color );
            primitiveEntity.Parameters.SetParameter( "ZEnabled", true );
            switch( base.Primitive.Pool )
            {
              case GuiRenderPool.AntiAliasing:
                primitiveEntity.Parameters.SetParameter( "Pool", "Pool AA" );
                break;
              case GuiRenderPool.PostAntialising:
                primitiveEntity.Parameters.SetParameter( "Pool", "Pool Post AA" );
                break;
              default:
                // Thrown inside the try, so the finally still ends an edit begun here, and the
                // entity is not added.
                throw new ArgumentOutOfRangeException();
            }
            switch( base.Primitive.BlendingMode )
            {
              case GuiBlendingMode.Overlap:
                primitiveEntity.Parameters.SetParameter( "BlendingMode", "BM_Overlap" );
                break;
              case GuiBlendingMode.AlphaBlend:
                primitiveEntity.Parameters.SetParameter( "BlendingMode", "BM_AlphaBlend" );
                break;
              case GuiBlendingMode.AlphaAdd:
                primitiveEntity.Parameters.SetParameter( "BlendingMode", "BM_AlpahAdd" );
                break;
              default:
                throw new ArgumentOutOfRangeException();
            }
            primitiveEntity.IsEnabled= true;

            TriangleMesh mesh= (TriangleMesh)se.Cullable;
            // A copy of the mesh is inflated along its normals by 1.0 so the overlay sits just
            // outside the original surface, which stays as it is.
            mesh= new TriangleMesh( (Float3[])mesh.Points.Clone(), mesh.Normals, mesh.TextureCoordinates, mesh.Indices );
            Priteza.Geom3D.Objects3d.BaseTool3D.EnlagreByNormals( mesh, 1.0f );
            // The source entity's transform is applied to the inflated copy.
            mesh= mesh.Transform( se.Transform );
            Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.AllocateMesh( mesh.Indices, mesh.Points, mesh.Normals, null, out meshAssetKey );
          
            primitiveEntity.Parameters.SetParameterResourceKey( "Mesh Asset Key", meshAssetKey );
            scene.Entities.Add( primitiveEntity );
          }
          finally
          {
            if( !shouldNotDoEditing )
              scene.EndEdit( false );
          }
          // Only the first matching entity is used; if none matches, nothing is added and
          // meshAssetKey stays empty.
          break;
        }
      }
    }
    
    public override void Update()
    {
      RemovesFromScene();
      AddToScene();
    }

    public override void RemovesFromScene()
    {
      bool shoundNotDoEditing= scene.IsEditing;
      try
      {
        if( !shoundNotDoEditing )
          scene.BeginEdit();

        scene.Entities.Remove( primitiveEntity );
        // Clearing the key lets the next AddToScene pass its guard; when nothing was allocated,
        // the free is skipped.
        if( !String.IsNullOrWhiteSpace( meshAssetKey ) )
        {
          Priteza.JALRILIO.Core.Evdanor.Instance.RenderSystem.AssetManager.Free( meshAssetKey, false );
          primitiveEntity.Parameters.SetParameterResourceKey( "Lines 3D Asset Key", null );
          meshAssetKey= null;
        }
      }
      finally
      {
        if( !shoundNotDoEditing )
          scene.EndEdit( false );
      }
    }


    public override bool BelongToPrimitive( IntersectHit hit )
    {
      SceneEntityIntersectHit sceneHit= hit as SceneEntityIntersectHit;
      // Only hits on this updater's own GUI entity count, not hits on the source mesh it was built
      // from.
      return sceneHit!= null && sceneHit.Entity == primitiveEntity;
    }
	}
}
