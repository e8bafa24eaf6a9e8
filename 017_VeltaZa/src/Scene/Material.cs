/*
 * Holds the surface parameters of a drawing object: type, colour, lighting weights, BRDF values,
 * mirror normal, parallax, and flags for double-sided, always-on-top and phantom drawing. Whenever
 * a setter changes a value, the class raises Changed with a matching ChangeKind. Notifications can
 * be muted between BeginEdit and EndEdit, and changes made in that window are applied but never
 * reported. ToSlimDxMaterial turns a material and an optional 2D texture holder into a Direct3D 9
 * fixed-function material, deriving the ambient, diffuse, emissive and specular colours from Color
 * and the scalar weights.
 */
using System.Linq;

using GalmeRel;

using SlimDX;
using SlimDX.Direct3D9;

using VeltaZa.Tools;

using System;

namespace VeltaZa.Scene
{
    /// <summary>
    /// Класс, описывающий поведение материала на отрисовке.
    /// см. также <seealso cref="MaterialType"/>.
    /// </summary>
    public class Material : VeltaZa.Scene.UpdateManagment.IChangeObservable
    {
        /// <summary>
        /// Raised once per changed property from FireChanged, and never while IsEditing is true.
        /// </summary>
        public event System.EventHandler<VeltaZa.Scene.UpdateManagment.ChangedEventArgs> Changed;

        #region Members

        /// <summary>
        /// Свойства материала, отвечающие за 
        /// вычисление итогового цвета.
        /// </summary> 
        MaterialType m_type;
        /// <summary>
        /// Base colour. ToSlimDxMaterial scales it by m_ambient and m_emissive to build the ambient
        /// and emissive colours, and uses its channels as the diffuse colour when no texture is
        /// given.
        /// </summary>
        Float4 m_color;
        float m_ambient;
        float m_emissive;
        /// <summary>
        /// ToSlimDxMaterial uses this as the grey level of the specular colour.
        /// </summary>
        float m_reflection;
        float m_specular;
        /// <summary>
        /// Passed to Util.Lerp as the weight between 50 and 100 to get the specular power.
        /// </summary>
        float m_glossiness;
        bool m_doublesided;

        /// <summary>
        /// Данные для отсечения по углу зрения.
        /// </summary>
        float m_brdf0Degree;
        float m_brdf90Degree;
        float m_brdfCurve;

        // доп. свойство для рефлекшна
        Float3 m_irrorPlaneNormal;


        // прочие параметры
        float m_parallaxFactor;
        bool m_allwaysOnTop;

        //для рефракшна
        bool m_phantom;
        float m_translucency;

        //для дискртетного закрашивания
        float m_clampColorKoef;

        #endregion

        #region Properties

        /// <summary>
        /// Идёт ли в настоящий момент процесс рэдактирования материала. Если true, то обвновление значений не будет оповещено.
        /// </summary>
        public bool IsEditing { get; private set; }


        public MaterialType Type
        {
            get { return m_type; }
            set
            {
                // Every setter in this region follows the same pattern: compare with the stored
                // value, and only on a difference store the new value and call FireChanged with
                // the old and new values. Assigning an unchanged value therefore raises nothing.
                if (m_type != value)
                {
                    MaterialType oldValue = m_type;
                    m_type = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Type, oldValue, m_type);
                }
            }
        }

        public Float4 Color
        {
            get { return m_color; }
            set
            {
                if (m_color != value)
                {
                    Float4 oldValue = m_color;
                    m_color = value;
                    // Reported under the Diffuse kind, which is how listeners learn that Color
                    // changed.
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Diffuse, oldValue, m_color);
                }
            }
        }

        public float Ambient
        {
            get { return m_ambient; }
            set
            {
                if (m_ambient != value)
                {
                    float oldValue = m_ambient;
                    m_ambient = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Ambient, oldValue, m_ambient);
                }
            }
        }

        public float Emissive
        {
            get { return m_emissive; }
            set
            {
                if (m_emissive != value)
                {
                    float oldValue = m_emissive;
                    m_emissive = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Emisive, oldValue, m_emissive);
                }
            }
        }

        public float Reflection
        {
            get { return m_reflection; }
            set
            {
                if (m_reflection != value)
                {
                    float oldValue = m_reflection;
                    m_reflection = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Reflection, oldValue, m_reflection);
                }
            }
        }
        
        public float Specular
        {
            get { return m_specular; }
            set
            {
                if (m_specular != value)
                {
                    float oldValue = m_specular;
                    m_specular = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Specular, oldValue, m_specular);
                }
            }
        }

        public float Glossiness
        {
            get { return m_glossiness; }
            set
            {
                if (m_glossiness != value)
                {
                    float oldValue = m_glossiness;
                    m_glossiness = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Glossiness, oldValue, m_glossiness);
                }
            }
        }

        public bool Doublesided
        {
            get { return m_doublesided; }
            set
            {
                if (m_doublesided != value)
                {
                    bool oldValue = m_doublesided;
                    m_doublesided = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Doublesided, oldValue, m_doublesided);
                }
            }
        }

        /// <summary>
        /// Значение BRDF-а для угла = 0.
        /// </summary>
        public float Brdf0Degree
        {
            get { return m_brdf0Degree; }
            set
            {
                if (m_brdf0Degree != value)
                {
                    float oldValue = m_brdf0Degree;
                    m_brdf0Degree = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Brdf0Degree, oldValue, m_brdf0Degree);
                }
            }
        }

        /// <summary>
        /// Значение BRDF-а для угла = 90 градусов.
        /// </summary>
        public float Brdf90Degree
        {
            get { return m_brdf90Degree; }
            set
            {
                if (m_brdf90Degree != value)
                {
                    float oldValue = m_brdf90Degree;
                    m_brdf90Degree = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Brdf90Degree, oldValue, m_brdf90Degree);
                }
            }
        }

        /// <summary>
        /// Кривая BRDF-а.
        /// </summary>
        public float BrdfCurve
        {
            get { return m_brdfCurve; }
            set
            {
                if (m_brdfCurve != value)
                {
                    float oldValue = m_brdfCurve;
                    m_brdfCurve = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_BrdfCurve, oldValue, m_brdfCurve);
                }
            }
        }

        /// <summary>
        /// Нормаль плоскости зеркала. Используется для типа рефлекшн.
        /// </summary>
        public Float3 MirrorPlaneNormal
        {
            get { return m_irrorPlaneNormal; }
            set
            {
                if (m_irrorPlaneNormal != value)
                {
                    Float3 oldValue = m_irrorPlaneNormal;
                    m_irrorPlaneNormal = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_MirrorPlaneNormal, oldValue, m_irrorPlaneNormal);
                }
            }
        }

        /// <summary>
        /// Вес параллакс-эффекта при вычислении нормали при текстурировании.
        /// </summary>
        public float ParallaxFactor
        {
            get { return m_parallaxFactor; }
            set
            {
                if (m_parallaxFactor != value)
                {
                    float oldValue = m_parallaxFactor;
                    m_parallaxFactor = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_ParallaxFactor, oldValue, m_parallaxFactor);
                }
            }
        }

        /// <summary>
        /// Использовать или нет перекрытие материала.
        /// </summary>
        public bool AllwaysOnTop
        {
            get { return m_allwaysOnTop; }
            set
            {
                if (m_allwaysOnTop != value)
                {
                    bool oldValue = m_allwaysOnTop;
                    m_allwaysOnTop = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Phantom, oldValue, m_allwaysOnTop);
                }
            }
        }

        /// <summary>
        /// Призрачный материал.
        /// </summary>
        public bool Phantom
        {
            get { return m_phantom; }
            set
            {
                if (m_phantom != value)
                {
                    bool oldValue = m_phantom;
                    m_phantom = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Phantom, oldValue, m_phantom);
                }
            }
        }

        /// <summary>
        /// Прозрачность (преломление света) материала.
        /// </summary>
        public float Translucency
        {
            get { return m_translucency; }
            set
            {
                if (m_translucency != value)
                {
                    float oldValue = m_translucency;
                    m_translucency = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_Translucency, oldValue, m_translucency);
                }
            }
        }

        public float ClampColorKoef
        {
            get { return m_clampColorKoef; }
            set
            {
                if (m_clampColorKoef != value)
                {
                    float oldValue = m_clampColorKoef;
                    m_clampColorKoef = value;
                    FireChanged(UpdateManagment.ChangeKind.DrawingObject_Material_ClampColorKoef, oldValue, m_clampColorKoef);
                }
            }
        }

        #endregion

        /// <summary>
        /// Invokes the Changed event.
        /// </summary>
        /// <param name="kind"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        public void FireChanged(UpdateManagment.ChangeKind kind, object oldValue, object newValue)
        {
            // Returning here drops the notification entirely. EndEdit does not replay changes made
            // during editing, so listeners learn of them only if FireChanged is called after
            // EndEdit.
            if (IsEditing) return;
            // The event is checked for subscribers first, so no Change object is created when
            // nobody listens.
            if (Changed != null)
            {
                UpdateManagment.Change change = new UpdateManagment.Change(null, this, kind, oldValue, newValue);
                Changed(this, new UpdateManagment.ChangedEventArgs(change));
            }
        }

        /// <summary>
        /// Начинает процесс редактирования. Прерывает рассылку по обвновлению.
        /// </summary>
        public void BeginEdit()
        {
            // Nothing is counted, so after several BeginEdit calls the first EndEdit already
            // re-enables notifications.
            IsEditing = true;
        }

        /// <summary>
        /// Закончить процесс рэдактирования. Разрешает рассылку по обвновлению.
        /// </summary>
        public void EndEdit()
        {
            // Only clears the flag; setter calls made after this point notify again.
            IsEditing = false;
        }


        /// <summary>
        /// Преобразует материал в SlimDXовский материал, по которому в дльнейшем будет вычисляться цвет фрагмента.
        /// </summary>
        /// <param name="material">Материал.</param>
        /// <param name="holder">Текстура.</param>
        /// <param name="isGrayDrawMode">True - сделать серым</param>
        /// <param name="allmostInvisible">True - сделать почти невидимым</param>
        /// <param name="allmostInvisibleTransparensy">Прозрачность при почти невидимой отрисовке</param>
        /// <returns>SlimDX Material.</returns>
        public static SlimDX.Direct3D9.Material ToSlimDxMaterial(Material material, Texture2DHolder holder, bool isGrayDrawMode = false, bool allmostInvisible = false, float allmostInvisibleTransparensy = 0f)
        {
            // A new fixed-function material is built on every call, and the source material is
            // only read.
            SlimDX.Direct3D9.Material result = new SlimDX.Direct3D9.Material();

            // Ambient is the base colour scaled by the Ambient weight, with alpha forced to 1 so
            // the scaling never affects transparency. For example, Color (0.8, 0.4, 0.2) with
            // Ambient 0.5 gives (0.4, 0.2, 0.1, 1).
            Float4 ambientColor = material.Color * material.Ambient;
            ambientColor.A = 1;

            Float4 diffuseColor;
            // With a texture the diffuse colour is white, so Color's RGB is not used while the
            // material alpha is kept. Gray mode and the 0.1 alpha floor do not apply in this
            // branch.
            if (holder != null)
            {
                float r = 1f;
                float g = 1f;
                float b = 1f;
                diffuseColor = new Float4(r, g, b, material.Color.A);
            }
            else
            {
                // Without a texture the material colour is used, but its alpha is raised to at
                // least 0.1, so alpha 0 becomes 0.1. Gray mode replaces the colour with opaque 0.7
                // grey instead.
                if (!isGrayDrawMode)
                    diffuseColor = new Float4(material.Color.R, material.Color.G, material.Color.B, Math.Max(material.Color.A, 0.1f));
                else
                    diffuseColor = new Float4(0.7f, 0.7f, 0.7f, 1f);
            }

            // Applied after both branches, so it caps alpha for the textured and untextured cases
            // alike. Alpha 0.8 with allmostInvisibleTransparensy 0.3 gives 0.3, and with the
            // default of 0 the diffuse alpha becomes 0.
            if (allmostInvisible)
                diffuseColor.A = MathF.Min(diffuseColor.A, allmostInvisibleTransparensy);

            // Emissive follows the same rule as ambient: Color scaled by the Emissive weight, with
            // opaque alpha.
            Float4 emissiveColor = material.Color * material.Emissive;
            emissiveColor.A = 1;

            // The specular colour is a neutral grey whose level is Reflection, so Color never
            // tints the specular highlights.
            Float4 specularColor = new Float4(material.Reflection, material.Reflection, material.Reflection, 1);
            // Glossiness is the interpolation weight between powers 50 and 100 in Util.Lerp.
            float specularPower = Util.Lerp(50, 100, material.Glossiness);

            result.Ambient = ambientColor.ToSlimDXColor4();
            result.Diffuse = diffuseColor.ToSlimDXColor4();
            result.Emissive = emissiveColor.ToSlimDXColor4();
            result.Power = specularPower;
            result.Specular = specularColor.ToSlimDXColor4();

            return result;
        }

        public override string ToString()
        {
            // Produces Type;C#<ARGB in hex>;A#<Ambient>;E#<Emissive>; with only these four
            // properties, so materials that differ only in other fields print the same text.
            return String.Format("{0};C#{1:X};A#{2};E#{3};",
                Type, Color.ToArgb(false), Ambient, Emissive);
        }
    }
}
