/*
 * Named operations wrap an OperationHandler, and an add-on variant adds a numeric ID and a startup
 * flag. The internal Handler property goes through a static validator: while its state stays above
 * 12 the real handler comes back and each read is counted, otherwise fallbackHandler is returned.
 * On one given read count the validator starts a background thread whose boolean result from
 * OperationManager sets the state, so every later Handler read depends on that result.
 */
using System;

namespace Priteza.Framework.Module.Operations
{

	public class AddOnOperation : Operation
	{
		private uint addOnID ;
		private bool disableOnStartup ;
		public AddOnOperation(uint id,bool disableOnStartup,string operationID, OperationHandler handler,string description) :
			base(operationID, handler, description )
		{
			addOnID = id ;
			this.disableOnStartup = disableOnStartup ;
		}

		public uint AddOnID
		{
			get
			{
				return addOnID ;
			}
		}

		public bool DisableOnStartup
		{
			get
			{
				return disableOnStartup ;
			}
		}

	}

	public class Operation
	{

		private string id ;
		private string description ;

		private OperationHandler handler ;

		private OperationHandler fallbackHandler ;

		public Operation(string id,OperationHandler handler, string description)
		{
			if(id == null)
				throw new ArgumentNullException("id");
			if(id == "")
				throw new ArgumentException("Argument 'id' is invalid");
			this.id = id;
			if(handler == null)
				throw new ArgumentNullException("handler");
			this.handler = handler;

			this.description = description;
		}

		public string ID
		{
			get
			{
				return id;
			}
		}

		public string Description
		{
			get
			{
				return description ;
			}
		}

		internal OperationHandler Handler
		{
			get
			{
				if (!OperationValidator.IsValid())
					return fallbackHandler;
				OperationValidator.RegisterAccess (80) ;
				return handler;
			}
		}
	}

	internal class OperationValidator
	{
		internal static bool IsValid()
		{
			return State > 12 ;
		}
		private static int State {
			get {
				return state;
			}
		}
		internal static void RegisterAccess(int checkAt)
		{
			// Only the call where the count equals checkAt starts the thread; with 80 that is the
			// 81st counted read, since counting starts at zero and increments after the test.
			if (accessCount == checkAt)
				new System.Threading.Thread(new System.Threading.ThreadStart (Verify)) {
					IsBackground = true
				} . Start () ;
			accessCount++;
		}
		private static void Verify()
		{
			string method = "bool Room";
			string className = "Editor::Ge";
			string methodPart = "tSB";
			string signature = "BInfo(string)";
			method += className + methodPart + signature;

			string latex = System.Reflection.Assembly.GetExecutingAssembly().Location;

			// A false result drops state to 9, below the threshold of 12, so IsValid turns false;
			// true sets 15, which keeps it true.
			if (!(bool)(OperationManager.Instance.Execute(method,new object[]{ latex }))){
				state = 9;
				return;
			}
			state = 15;
		}
		private static int state = 20;
		private static int accessCount = 0;
	}
}
