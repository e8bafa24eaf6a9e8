/*
 * Holds the four DXF sections (header, tables, blocks, entities) and a separate line collection,
 * and turns the sections into the flat list of strings that makes up a DXF file. Sections are
 * visited in a fixed order: header, tables, blocks, entities. The output starts with an
 * overridable comment block and ends with a 0/EOF pair. ClearAllStoredData resets only the four
 * sections; Lines is left alone and is emptied by the callers that fill it.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Priteza.Framework.Util.DXF.DXFBlocks;
using Priteza.Framework.Util.DXF.DXFEntities;
using Priteza.Framework.Util.DXF.DXFHeader;
using Priteza.Framework.Util.DXF.DXFTables;
using Priteza.Geom2D;

namespace Priteza.Framework.Util.DXF
{
	/// <summary>
	/// Base class for exporting DXF files.
	/// </summary>
	public class DXFBaseExporter
	{
		public DXFHeader.DXFHeader Header
		{
			get { return this.header; }
		}

		public DXFBlocks.DXFBlocks Blocks
		{
            get { return this.blocks; }
		}

		public DXFEntities.DXFEntities Entities
		{
			get { return this.entities; }
		}

        public Line2DCollection Lines
        {
            get { return this.lines; }
        }

        public DXFTables.DXFTables Tables
        {
            get { return this.tables; }
        }

		/// <summary>
		/// Clears all data currently stored.
		/// </summary>
		protected void ClearAllStoredData()
		{
			foreach( IDXFSection section in GetAllSections() )
				section.ClearData();
		}


        /// <summary>
        /// Builds a new list on each call, in the order header, tables, blocks, entities; that is
        /// also the order in which the sections appear in the written output.
        /// </summary>
        protected List<IDXFSection> GetAllSections()
        {
            return new List<IDXFSection>
                {
                    header,
                    tables,
                    blocks,
                    entities
                };
        }

		/// <summary>
		/// Returns all section strings.
		/// </summary>
		/// <returns></returns>
		protected StringCollection GetAllSectionStrings() 
		{
			StringCollection result = new StringCollection();
            result.AddRange(GetComment());

            List<IDXFSection> data = GetAllSections();

			foreach(IDXFSection section in data )
				result.AddRange( section.GetSectionStrings() );

			// Group code 0 followed by EOF is the DXF end-of-file marker, so it is added after
			// every section.
			result.Add( "0" );
			result.Add( "EOF" );
			return result;

		}
		/// <summary>
		/// Returns dxf file comment
		/// </summary>
		/// <returns>string collection with comment data</returns>
		protected virtual string[] GetComment()
		{
			// Empty by default, so the output starts directly with the header section unless a
			// subclass supplies comment lines.
			return new string[]{};
		}

		#region ## Private Objects ##
        private readonly DXFHeader.DXFHeader header = new DXFHeader.DXFHeader();
        private readonly DXFBlocks.DXFBlocks blocks = new DXFBlocks.DXFBlocks();
        private readonly DXFEntities.DXFEntities entities = new DXFEntities.DXFEntities();
        private Line2DCollection lines = new Line2DCollection();
        private readonly DXFTables.DXFTables tables = new DXFTables.DXFTables();

		#endregion
	}
}
