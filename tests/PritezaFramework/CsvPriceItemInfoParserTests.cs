/*
 * Checks that CsvPriceItemInfoParser reads a semicolon-separated file whose prices use either a
 * comma or a dot as thousands separator, both giving 1234.56.
 */
using System.IO;
using Priteza.Framework.DB.Price;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	public class CsvPriceItemInfoParserTests
	{
		[Fact]
		public void PricesWithEitherThousandsSeparatorAreReadInFull()
		{
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
			File.WriteAllText(file, "ID;OrderNumber;Price\n7;A1;1,234.56\n8;A2;1.234,56\n");
			try
			{
				var items = CsvPriceItemInfoParser.ParseFile(file);
				Assert.Equal(new[] { 1234.56, 1234.56 }, new[] { items[0].Price, items[1].Price });
			}
			finally
			{
				// The temporary file is removed even when parsing or the assertion fails.
				File.Delete(file);
			}
		}
	}
}
