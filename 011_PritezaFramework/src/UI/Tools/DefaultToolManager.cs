/*
 * Tool manager whose select and edit tools are handed in by the caller. Each supplied tool is
 * rebound to this manager, returned from the select/edit lookups and disposed together with the
 * manager. The select mode is activated as the last constructor step.
 */
namespace Priteza.Framework.UI.Tools
{
	/// <summary>
	/// Менеджер инструментов по умолчанию.
	/// </summary>
	public class DefaultToolManager : ToolManager
	{
		/// <summary>
		/// Конструктор класса
		/// </summary>
		/// <param name="view">Активный вид</param>
		/// <param name="defaultSelectTool">Инструмент режима выделения объектов чертежа</param>
		/// <param name="defaultEditTool">Инструмент режима редактирования объектов чертежа</param>
		public DefaultToolManager( View view, Tool defaultSelectTool, Tool defaultEditTool )
			: base( view )
		{
			// A null tool is skipped, leaving its field null, so the matching lookup returns null.
			if( defaultSelectTool != null )
			{
				defaultSelectTool.SetManager( this );
				this.m_defaultSelectTool = defaultSelectTool;
			}
			if( defaultEditTool != null )
			{
				defaultEditTool.SetManager( this );
				this.m_defaultEditTool = defaultEditTool;
			}
			// Runs after both fields are assigned, so the tools are already bound to this manager
			// when select mode is activated.
			this.SetActiveTool( ToolTypes.Select );
		}

		private Tool DefaultSelectTool
		{
			get
			{
				return this.m_defaultSelectTool;
			}
		}

		private Tool DefaultEditTool
		{
			get
			{
				return this.m_defaultEditTool;
			}
		}

		protected override Tool GetSelectTool()
		{
			return this.DefaultSelectTool;
		}

		protected override Tool GetEditTool()
		{
			return this.DefaultEditTool;
		}

		/// <summary>
		/// The manager owns both supplied tools: after the base is disposed, each non-null tool is
		/// disposed here as well.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			if( this.m_defaultEditTool != null )
			{
				this.m_defaultEditTool.Dispose();
			}
			if( this.m_defaultSelectTool != null )
			{
				this.m_defaultSelectTool.Dispose();
			}
		}

		private Tool m_defaultSelectTool;
		private Tool m_defaultEditTool;
	}
}
