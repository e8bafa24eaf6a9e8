/*
 * Holds the current parquet, skirting and tiling schema, and raises a parameterless event when any
 * of them is assigned a different value. RebuildCurrentTilingSchema fits the schema to the current
 * parquet and then raises the schema event.
 */
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;

namespace Priteza.Framework.Document.Selectors
{
    public class ParquetSelector
    {
        public delegate void ParquetChangeHandler();
        
        public event ParquetChangeHandler CurrentParquetChangedEvent;
        public event ParquetChangeHandler CurrentTilingSchemaChangedEvent;
        public event ParquetChangeHandler CurrentSkirtingChangedEvent;

        private Parquet currentParquet;
        public Parquet CurrentParquet
        {
            get { return currentParquet; }
            set
            {
                if (currentParquet != value)
                {
                    currentParquet = value;
                    if (CurrentParquetChangedEvent != null){
                        CurrentParquetChangedEvent.Invoke();
                    }
                }
            }
        }

        private Parquet currentSkirting;
        public Parquet CurrentSkirting
        {
            get { return currentSkirting; }
            set
            {
                if (currentSkirting != value)
                {
                    currentSkirting = value;
                    if (CurrentSkirtingChangedEvent != null)
                    {
                        CurrentSkirtingChangedEvent.Invoke();
                    }
                }
            }
        }

        private TilingSchema currentTilingSchema;
        public TilingSchema CurrentTilingSchema
        {
            get { return currentTilingSchema; }
            set
            {
                if (currentTilingSchema != value)
                {
                    currentTilingSchema = value;
                    onCurrentTilingSchemaChanged();
                }
            }
        }

        private void onCurrentTilingSchemaChanged()
        {
            if (CurrentTilingSchemaChangedEvent != null)
            {
                CurrentTilingSchemaChangedEvent.Invoke();
            }
        }

        /// <summary>
        /// CurrentParquet must be non-null when the last branch runs, because it is cloned there.
        /// </summary>
        public void RebuildCurrentTilingSchema()
        {
            if (CurrentTilingSchema == null)
            {
                // The setter already raises the schema event here, and the final call raises it
                // again.
                CurrentTilingSchema = new WildBracingScheme(CurrentParquet);
            }

            // A module schema with no tiles skips this branch and is handled by the later
            // branches.
            if (CurrentTilingSchema is ModuleSchema && CurrentTilingSchema.Tiles.Count > 0) 
            {
                ((ModuleSchema)CurrentTilingSchema).ChangeMainTile(CurrentParquet);
            }
            else if (CurrentTilingSchema is PatternSchema)
            {
                // A pattern schema is replaced by a simple schema, so the pattern is dropped.
                CurrentTilingSchema = new SimpleSchema(CurrentParquet);
            }
            else
            {
                // Any other schema keeps its type, but its tiles are reset to a single clone of
                // the parquet.
                CurrentTilingSchema.Tiles.Clear();
                CurrentTilingSchema.Tiles.Add(CurrentParquet.Clone());
                SimpleSchema schema = CurrentTilingSchema as SimpleSchema;
                if (schema != null && schema.MainTile != null)
                {
                    // The cut size is reset to the full tile size, for example a 60x30 tile gives
                    // 60 and 30.
                    schema.CuttedWidth = schema.MainTile.Width;
                    schema.CuttedHeight = schema.MainTile.Height;
                    schema.InsertedTile = null;
                }
            }

            // Raised in every branch, including after ChangeMainTile, where the setter is never
            // called.
            onCurrentTilingSchemaChanged();
        }
        public ParquetSelector()
        {

        }
    }
}
