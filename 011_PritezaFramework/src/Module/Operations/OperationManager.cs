using System;
using System.Collections.Generic;

namespace Priteza.Framework.Module.Operations
{
	/// <summary>
	/// Registry of the operations that modules offer to each other, keyed by their signature
	/// string such as "void LevelEditor::CenterLights(void)".
	/// </summary>
	public class OperationManager
	{
		private static readonly OperationManager instance = new OperationManager();

		private readonly Dictionary<string, Operation> operations = new Dictionary<string, Operation>();

		public static OperationManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// A later registration under the same signature replaces the earlier one.
		/// </summary>
		public void Register(Operation operation)
		{
			if (operation == null)
				throw new ArgumentNullException("operation");
			lock (operations)
			{
				operations[operation.ID] = operation;
			}
		}

		public bool Exist(string operationID)
		{
			if (operationID == null)
				return false;
			lock (operations)
			{
				return operations.ContainsKey(operationID);
			}
		}

		/// <summary>
		/// Calls the operation registered under the signature and returns its result. An unknown
		/// signature throws OperationNotFoundException.
		/// </summary>
		public object Execute(string operationID, params object[] parameters)
		{
			Operation operation;
			lock (operations)
			{
				if (operationID == null || !operations.TryGetValue(operationID, out operation))
					throw new OperationNotFoundException(operationID);
			}
			return operation.Handler(parameters);
		}
	}

	public class OperationNotFoundException : Exception
	{
		public OperationNotFoundException(string operationID)
			: base("Operation is not registered: " + operationID)
		{
		}
	}
}
