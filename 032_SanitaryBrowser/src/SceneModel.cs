/*
 * Holds the shared scene state in one lazily created instance: the loaded 3D model, the selected
 * sanitary object, point collections, the face set and section list, a modified flag and a clip
 * object. Instance creates the object on first access. ModelBounds computes the model's bounding
 * box on first read and keeps it for later reads.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Drametro.Geo;
using Priteza.Geom3D.Objects3d;

namespace SanitaryBrowser
{
	public class SceneModel
	{
		private static SceneModel instance;
		private Priteza.Geom3D.Objects3d.Object3D model;
		public Priteza.Geom3D.Objects3d.Object3D Model
		{
			get{return model;}
		}
		private Priteza.Datamodel.Architect.SanitaryObjects.ISanitary sanitary;
		public Priteza.Datamodel.Architect.SanitaryObjects.ISanitary Sanitary
		{
			get{return sanitary;}
			set{sanitary = value;}
		}
		private Priteza.Datamodel.Drametro.Geo.Punkt currentPunkt;
		public Priteza.Datamodel.Drametro.Geo.Punkt CurrentPunkt
		{
			get{return currentPunkt;}
		}
		private Priteza.Datamodel.Drametro.Geo.PunktCollection punkts = new Priteza.Datamodel.Drametro.Geo.PunktCollection();
		public Priteza.Datamodel.Drametro.Geo.PunktCollection Punkts
		{
			get{return punkts;}
			set{punkts = value;}
		}
		/// <summary>
		/// Null means the box is not yet computed; the ModelBounds getter fills it on demand.
		/// </summary>
		private Priteza.Geom3D.Objects3d.BoundingBox modelBounds = null;
		public Priteza.Geom3D.Objects3d.BoundingBox ModelBounds
		{
			get
			{
				// ReferenceEquals tests for null without going through any == overload BoundingBox
				// may define. Model must be set before the first read, because
				// CalculateModelBounds calls into it.
				if (object.ReferenceEquals(this.modelBounds, null))
				{
					this.CalculateModelBounds();
				}
				return this.modelBounds;
			}
		}
		private Priteza.Geom3D.Objects3d.IndexedFaceSet faceSet = new Priteza.Geom3D.Objects3d.IndexedFaceSet();
		public Priteza.Geom3D.Objects3d.IndexedFaceSet FaceSet
		{
			get{return faceSet;}
			set{faceSet = value;}
		}
		private ArrayList sections = new System.Collections.ArrayList();
		public System.Collections.ArrayList Sections
		{
			get{return sections;}
			set{sections = value;}
		}
		private bool modified = false;
		public bool Modified
		{
			get{return modified;}
			set{modified = value;}
		}
		
		#region Event handling
		public delegate void ObjectChangedHandler(object topView, System.EventArgs args);

		public delegate void PunktChangedHandler(object topView, System.EventArgs args);

		public event ObjectChangedHandler OnChangeObject3D;
		#endregion
		public event PunktChangedHandler OnChangeCurrentPunkt;
		public PunktCollection AllPunkts{get; internal set;}
		private Object3D clipObject;
		public Object3D ClipObject
		{
			get{return clipObject;}
			set{clipObject = value;}
		}

		/// <summary>
		/// Private so every caller goes through Instance.
		/// </summary>
		private SceneModel()
		{
		}
		private void CalculateModelBounds()
		{
			this.modelBounds = model.CalculateBoundingBox();
		}
		public static SceneModel Instance
		{
			get
			{
				// The instance is made on the first read and the same one is returned afterwards.
				if (instance == null)
				{
					instance = new SceneModel();
				}
				return instance;
			}
		}
	}
}
