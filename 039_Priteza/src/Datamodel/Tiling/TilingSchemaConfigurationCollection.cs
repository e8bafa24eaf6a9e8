using System;
using System.Linq;
using System.Runtime.Serialization;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;

namespace Priteza.Datamodel.Tiling
{
    /// <summary>
    /// Коллекция упаковок схем укладки для библиотеки.
    /// </summary>
    /// <remarks>
    /// <para>Коллекция упаковок схем укладки для библиотеки схем, которые поставляются с продуктом.</para>
    /// </remarks>
    [Serializable]
    public sealed class TilingSchemaConfigurationCollection : CollectionBaseEx<TilingSchemaConfiguration>
    {
        /// <summary>
        /// Создасет новый экземпляр класса <see cref="TilingSchemaConfigurationCollection"/>.
        /// </summary>
        public TilingSchemaConfigurationCollection()
        {

        }

        /// <summary>
        /// Поиск подходящей конфигурации по заданной схеме
        /// </summary>
        /// <param name="schema">Схема</param>
        /// <returns>Индекс подходящего элемента либо -1</returns>
        public int FindClosestConfigurationIndex(TilingSchema schema)
        {
            var simpleSchema = schema as SimpleSchema;
            if (simpleSchema != null)
            {
                // точное соответствие
                foreach (var p in this)
                {
                    var s = p.TilingSchema as SimpleSchema;
                    if (s == null)
                        continue;
                    // Tolerance 1e-5 absorbs rounding in stored angles and bandage values.
                    if (Math.Abs(s.TileAngle - simpleSchema.TileAngle) < 0.00001 && Math.Abs(s.Bandage - simpleSchema.Bandage) < 0.00001)
                        return IndexOf(p);
                }
                // расширенный поиск 
                foreach (var p in this)
                {
                    var s = p.TilingSchema as SimpleSchema;
                    if (s == null)
                        continue;
                    if (Math.Abs(s.TileAngle - simpleSchema.TileAngle) < 0.00001)
                        return IndexOf(p);
                }


                return -1;
            }
            else
            {
                TilingSchemaConfigurationCollection sconf = new TilingSchemaConfigurationCollection();
                // Every entry's TilingSchema is dereferenced, so each configuration must hold a
                // schema here.
                sconf.AddRange(this.Where((conf) => conf.TilingSchema.GetType() == schema.GetType()));
                if (sconf.Count > 0)
                    return IndexOf(sconf[0]);
                else
                    return -1;
            }
        }

        /// <summary>
        /// serialization constructor
        /// </summary>
        /// <param name="info">info</param>
        /// <param name="context">context</param>
        private TilingSchemaConfigurationCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
