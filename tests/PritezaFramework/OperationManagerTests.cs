/*
 * Checks OperationManager.Instance, the shared registry that maps a signature string to a
 * delegate. A registered operation is found and run with the arguments passed to Execute. An
 * unknown signature throws OperationNotFoundException, and registering the same signature again
 * replaces the earlier delegate. The registry is a singleton, so signatures registered here remain
 * for later tests.
 */
using System;
using Priteza.Framework.Module.Operations;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	public class OperationManagerTests
	{
		[Fact]
		public void RegisteredSignatureIsCalledWithItsArguments()
		{
			OperationManager operations = OperationManager.Instance;
			// The arguments arrive as an object array and are unboxed to int, so Execute(…, 2, 3)
			// gives 5.
			operations.Register(new Operation("int Tests::Add(int,int)", args => (int)args[0] + (int)args[1], ""));

			Assert.True(operations.Exist("int Tests::Add(int,int)"));
			Assert.Equal(5, operations.Execute("int Tests::Add(int,int)", 2, 3));
		}

		[Fact]
		public void UnknownSignatureIsReportedAndLaterRegistrationReplaces()
		{
			OperationManager operations = OperationManager.Instance;
			Assert.False(operations.Exist("void Tests::Missing(void)"));
			Assert.Throws<OperationNotFoundException>(() => operations.Execute("void Tests::Missing(void)"));

			operations.Register(new Operation("string Tests::Name(void)", args => "first", ""));
			operations.Register(new Operation("string Tests::Name(void)", args => "second", ""));
			Assert.Equal("second", operations.Execute("string Tests::Name(void)"));
		}
	}
}
