/*
 * Wraps one parameter of a Direct3D9 effect, which may be a member of a struct parameter, and
 * keeps a local copy of its value. Initialize resolves the effect handle and reads the
 * description, UI annotations and current value from the effect. The Set methods store a new value
 * and mark it dirty, and UpdateValue writes a dirty value back through RefreshValue, which then
 * cascades to Members. OnUnloadContent releases the handle and OnLoadContent resolves it again, so
 * the two bracket a content reload while the cached value is kept.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;

using SlimDX.Direct3D9;
using GalmeRel;

using VeltaZa.Core.Components;
using VeltaZa.Core.Rendering;

namespace VeltaZa.Rendering.Sas.Parameters
{
    public class SasParameter : IResource
    {
        /// <summary>
        /// Index of the enclosing struct parameter, negative when the parameter is top level.
        /// Together with m_parameterIndex it is all that is needed to resolve Handle again after
        /// the handle has been released.
        /// </summary>
        private readonly int m_structIndex;
        private readonly int m_parameterIndex;

        public ParameterDescription Description { get; private set; }
        public string Name { get { return Description.Name; } }
        public string Semantic { get { return Description.Semantic; } }

        public const string UIWIDGET_ANNOTATION_NAME = "UIWidget";
        public const string UINAME_ANNOTATION_NAME = "UIName";
        public const string UISTEP_ANNOTATION_NAME = "UIStep";
        public const string UIMAX_ANNOTATION_NAME = "UIMax";
        public const string UIMIN_ANNOTATION_NAME = "UIMin";
        /// <summary>
        /// These UI fields are filled from the annotations in Initialize, and they keep their
        /// default values when no handle was found.
        /// </summary>
        private UIWidget m_uiWidget;
        public UIWidget UIWidget { get { return m_uiWidget; } }
        private string m_uiName;
        public string UIName { get { return m_uiName; } }
        private float m_uiStep;
        public float UIStep { get { return m_uiStep; } }
        private float m_uiMin;
        public float UIMin { get { return m_uiMin; } }
        private float m_uiMax;
        public float UIMax { get { return m_uiMax; } }
        protected GraphicsDeviceManager m_graphicsDeviceManager;

        public Collection<SasParameter> Members { get; private set; }
        public SasEffect SasEffect { get; private set; }
        public EffectHandle Handle { get; protected set; }

        public int Columns { get { return Description.Columns; } }

        /// <summary>
        /// Holds a boxed scalar, vector or matrix. Its runtime type must match what RefreshValue
        /// casts to for the Description, so a Float parameter with one row and three columns needs
        /// a Float3 here.
        /// </summary>
        protected System.ValueType m_value;
        protected BaseTexture m_texture;
        protected string m_string;

        /// <summary>
        /// Starts true, so the first UpdateValue writes the value even if no setter was ever
        /// called.
        /// </summary>
        protected bool m_needUpdateValue = true;

        public SasParameter(SasEffect sasEffect, int structIndex, int parameterIndex)
        {
            this.SasEffect = sasEffect;
            this.m_structIndex = structIndex;
            this.m_parameterIndex = parameterIndex;
            Members = new Collection<SasParameter>();
        }

        /// <summary>
        /// T is not checked against Description here, so the type only has to match when the casts
        /// in RefreshValue run.
        /// </summary>
        public virtual void SetValue<T>(T value) where T : struct
        {
            m_value = value;
            InvalidateValue();
        }

        public void SetTexture(Texture value)
        {
            m_texture = value;
            InvalidateValue();
        }

        public void SetString(string value)
        {
            m_string = value;
            InvalidateValue();
        }

        public T GetValue<T>() where T : struct
        {
            // Throws when nothing is stored yet (null) or when the boxed type differs. No
            // conversion is done, so a stored float read with GetValue<int> throws.
            if (!(m_value is T)) throw new InvalidOperationException();
            return (T)m_value;
        }

        private void InvalidateValue()
        {
            m_needUpdateValue = true;
            // While the effect is rendering the value is written at once; otherwise it waits for
            // the next UpdateValue.
            if (SasEffect.IsRendering)
            {
                RefreshValue();
            }
        }

        public virtual void UpdateValue()
        {
            if (m_needUpdateValue)
            {
                RefreshValue();
            }
        }

        protected virtual void RefreshValue()
        {
            // Writes the cached value with the effect setter that matches the parameter type. The
            // casts unbox m_value, so its boxed type must match exactly, for example a float and
            // not a double.
            switch (Description.Type)
            {
                case ParameterType.Texture:
                case ParameterType.Texture1D:
                case ParameterType.Texture2D:
                case ParameterType.Texture3D:
                case ParameterType.TextureCube:
                    SasEffect.Effect.SetTexture(Handle, m_texture);
                    break;
                case ParameterType.Bool:
                    SasEffect.Effect.SetValue(Handle, (bool)m_value);
                    break;
                case ParameterType.Float:
                    // Only 1xN vectors (N from 1 to 4) and 4x4 matrices are written. Other float
                    // shapes fall through without a write, but the dirty flag is still cleared
                    // below.
                    switch (Description.Rows)
                    {
                        case 1:
                            switch (Description.Columns)
                            {
                                case 1:
                                    SasEffect.Effect.SetValue(Handle, (float)m_value);
                                    break;
                                case 2:
                                    SasEffect.Effect.SetValue(Handle, (Float2)m_value);
                                    break;
                                case 3:
                                    SasEffect.Effect.SetValue(Handle, (Float3)m_value);
                                    break;
                                case 4:
                                    SasEffect.Effect.SetValue(Handle, (Float4)m_value);
                                    break;

                            }
                            break;
                        case 4:
                            if (Description.Columns == 4)
                            {
                                SasEffect.Effect.SetValue(Handle, (Float4x4)m_value);
                            }
                            break;
                    }
                    break;
                case ParameterType.Int:
                    SasEffect.Effect.SetValue(Handle, (int)m_value);
                    break;
                case ParameterType.String:
                    SasEffect.Effect.SetString(Handle, m_string);
                    break;
            }

            // Members refresh through their own UpdateValue, so only dirty members, or overrides
            // that ignore the flag, write anything.
            foreach (var m in Members)
            {
                m.UpdateValue();
            }
            m_needUpdateValue = false;
        }

        private void ReleaseEffectHandles()
        {
            // The null check turns a second release, such as Dispose after OnUnloadContent, into a
            // no-op.
            if (Handle != null)
            {
                Handle.Dispose();
                Handle = null;
            }
        }

        public override string ToString()
        {
            // Returns "Name: Semantic", or just Name when the semantic is empty.
            if (string.IsNullOrEmpty(Semantic))
            {
                return Name;
            }
            return string.Format("{0}: {1}", Name, Semantic);
        }

        public virtual void Initialize(GraphicsDeviceManager graphicsDeviceManager)
        {
            m_graphicsDeviceManager = graphicsDeviceManager;
            // A negative struct index means a top-level parameter with a null parent. Otherwise
            // the struct's handle is fetched only to locate the member, and it is disposed when
            // the using block ends.
            using (EffectHandle structHandle = ((m_structIndex < 0) ? null : (SasEffect.Effect.GetParameter(null, m_structIndex))))
            {
                Handle = SasEffect.Effect.GetParameter(structHandle, m_parameterIndex);
                // When no handle is found, Description, the UI fields and the cached value all
                // keep their defaults.
                if (Handle != null)
                {
                    Description = SasEffect.Effect.GetParameterDescription(Handle);
                    SasParser.GetParameterUIAnnotationData(SasEffect, Handle, out m_uiWidget, out m_uiName, out m_uiStep, out m_uiMin, out m_uiMax);
                    ReadValue();
                }
            }
        }

        public virtual void OnLoadContent()
        {
            // Resolves again the handle that OnUnloadContent released, using the same indices as
            // Initialize. Description and the cached value are not read again, so the local value
            // survives the reload.
            if (Handle == null)
            {
                using (EffectHandle structHandle = ((m_structIndex < 0) ? null : (SasEffect.Effect.GetParameter(null, m_structIndex))))
                {
                    Handle = SasEffect.Effect.GetParameter(structHandle, m_parameterIndex);
                }
            }
            // Marks the retained value dirty so it is written into the effect again.
            InvalidateValue();
        }

        public virtual void OnUnloadContent()
        {
            ReleaseEffectHandles();
            // Keeps the value pending, so it is written again once OnLoadContent has restored a
            // handle.
            m_needUpdateValue = true;
        }

        protected virtual void ReadValue()
        {
            // Array parameters are rejected outright, since the cache holds only a single value.
            if (Description.Elements > 1)
            {
                throw new InvalidOperationException("Array is not supported");
            }
            switch (Description.Type)
            {
                case ParameterType.Texture:
                case ParameterType.Texture1D:
                case ParameterType.Texture2D:
                case ParameterType.Texture3D:
                case ParameterType.TextureCube:
                    m_texture = SasEffect.Effect.GetTexture(Handle);
                    break;
                case ParameterType.Bool:
                    // A Bool is read as a float and stored as a boxed bool, where nonzero means
                    // true; RefreshValue casts it back to bool.
                    m_value = SasEffect.Effect.GetValue<float>(Handle) != 0;
                    break;
                case ParameterType.Float:
                    // The shapes here mirror RefreshValue, and an unsupported float shape leaves
                    // m_value unchanged.
                    switch (Description.Rows)
                    {
                        case 1:
                            switch (Description.Columns)
                            {
                                case 1:
                                    m_value = SasEffect.Effect.GetValue<Single>(Handle);
                                    break;
                                case 2:
                                    m_value = SasEffect.Effect.GetValue<Float2>(Handle);
                                    break;
                                case 3:
                                    m_value = SasEffect.Effect.GetValue<Float3>(Handle);
                                    break;
                                case 4:
                                    m_value = SasEffect.Effect.GetValue<Float4>(Handle);
                                    break;
                            }
                            break;
                        case 4:
                            if (Description.Columns == 4)
                            {
                                m_value = SasEffect.Effect.GetValue<Float4x4>(Handle);
                            }
                            break;
                    }
                    break;
                case ParameterType.Int:
                    m_value = SasEffect.Effect.GetValue<int>(Handle);
                    break;
                case ParameterType.String:
                    m_string = SasEffect.Effect.GetString(Handle);
                    break;
            }
        }

        public virtual void Dispose()
        {
            // Only the effect handle is released here; subclasses that hold other resources extend
            // this method.
            ReleaseEffectHandles();
        }
    }
}
