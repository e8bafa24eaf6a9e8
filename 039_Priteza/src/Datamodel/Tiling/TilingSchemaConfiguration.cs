using System;
using System.Runtime.Serialization;

namespace Priteza.Datamodel.Tiling
{
    /// <summary>
    /// Упаковка схемы укладки для библиотеки. 
    /// Содержит <see cref="TilingSchema"/>, имя и иконку.
    /// </summary>
    /// <remarks>
    /// <para>Упаковка схемы укладки для библиотеки схем, которые поставляются с продуктом. 
    /// Содержит <see cref="TilingSchema"/>, имя и иконку.</para>
    /// </remarks>
    [Serializable]
    public class TilingSchemaConfiguration : ISerializable
    {
        #region Structures
        /// <summary>
        /// TilingSchema Category
        /// </summary>
        /// <remarks>Category of Tilings</remarks>
        [Serializable]
        public struct TSCategory
        {
            /// <summary>
            /// Name is produced on demand by a function; with no function it is empty. Equality
            /// compares both name and code, while the hash uses only the code.
            /// </summary>
            private readonly Func<string> f_getName;

            /// <summary>
            /// Construct TSCaregory with given name and code
            /// </summary>
            /// <param name="getNameFunc">Category name function</param>
            /// <param name="code">Code</param>
            public TSCategory(Func<string> getNameFunc, string code)
            {
                f_getName = getNameFunc;
                m_code = code;
            }

            /// <summary>
            /// Name of category
            /// </summary>
            public string Name
            {
                get
                {
                    // A default-constructed struct has no function, so Name must fall back to
                    // empty.
                    if (f_getName == null)
                        return string.Empty;
                    return f_getName();
                }
            }

            private string m_code;
            /// <summary>
            /// Custom code for category. For sorting purposes
            /// </summary>
            public string Code
            {
                get { return m_code; }
                set { m_code = value; }
            }

            /// <summary>
            /// Convert to name of this structure
            /// </summary>
            public override string ToString()
            {
                return Name;
            }

            /// <summary>
            /// Name is evaluated through the function each time, so equality can change if the
            /// function's output changes.
            /// </summary>
            public bool Equals(TSCategory other)
            {
                return Name == other.Name && Code == other.Code;
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                if (obj is TSCategory)
                {
                    TSCategory ts = (TSCategory)obj;
                    return Equals(ts);
                }
                return false;
            }
        
            public override int GetHashCode()
            {
                // Hash uses the code alone, which stays consistent with Equals because equal
                // values always share the code.
                return Code == null ? 0 : Code.GetHashCode();
            }
        }
        #endregion

        private TilingSchema m_tilingSchema;
        private double m_tileAngle;

        /// <summary>
        /// Category
        /// </summary>
        protected TSCategory m_category;

        private string m_imageFileName;
        private bool m_isComplex;

        #region Constructors
        /// <summary>
        /// Создасет новый экземпляр класса <see cref="TilingSchemaConfiguration"/>.
        /// </summary>
        public TilingSchemaConfiguration()
        {
        }
        #endregion Constructors
        #region Properties
        /// <summary>
        /// Схема укладки.
        /// </summary>
        public TilingSchema TilingSchema
        {
            get { return m_tilingSchema; }
            set { m_tilingSchema = value; }
        }

        /// <summary>
        /// Угол укладки плиток.
        /// </summary>
        public double TileAngle
        {
            get { return m_tileAngle; }
            set { m_tileAngle = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        protected string m_name = "";
        /// <summary>
        /// Имя укладки.
        /// </summary>
        public string Name
        {
            get
            {
                // When set, GetNameFunc overrides the stored name. Only m_name is serialized; the
                // function is not.
                if (GetNameFunc != null)
                    return GetNameFunc();
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Категория. 1-я и 2-й разделы каталога.
        /// </summary>
        public TSCategory Category
        {
            get { return m_category; }
            set { m_category = value; }
        }

        /// <summary>
        /// Имя файла иконки
        /// </summary>
        public string ImageFileName
        {
            get
            {
                return m_imageFileName;
            }
            set
            {
                m_imageFileName = value;
            }
        }

        /// <summary>
        /// Сложная схема. Заполняется не полностью. Неполные схемы требуют 
        /// какого то редактирования при выборе.
        /// </summary>
        public bool IsComplex
        {
            get { return m_isComplex; }
            set { m_isComplex = value; }
        }

        /// <summary>
        /// Function to recreate name.
        /// </summary>
        public Func<string> GetNameFunc { get; set; }
        #endregion Properties
        #region Serialization 

        #region ISerializable Members
        /// <summary>
        /// serialization constructor
        /// </summary>
        /// <param name="info">info</param>
        /// <param name="context">context</param>
        protected TilingSchemaConfiguration(SerializationInfo info, StreamingContext context)
        {
            // The name function is not restored here, so a deserialized entry returns its stored
            // m_name until GetNameFunc is set again.
            m_category = (TSCategory)info.GetValue("m_category", typeof(TSCategory));
            m_imageFileName = info.GetString("m_imageFileName");
            m_isComplex = info.GetBoolean("m_isComplex");
            m_name = info.GetString("m_name");
            m_tileAngle = info.GetDouble("m_tileAngle");
            m_tilingSchema = (TilingSchema)info.GetValue("m_tilingSchema", typeof(TilingSchema));
        }

        /// <inheritdoc/>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_category", m_category);
            info.AddValue("m_imageFileName", m_imageFileName);
            info.AddValue("m_isComplex", m_isComplex);
            info.AddValue("m_name", m_name);
            info.AddValue("m_tileAngle", m_tileAngle);
            info.AddValue("m_tilingSchema", m_tilingSchema);
        }
        #endregion

        #endregion Serialization 
    }
}
