/*
 * Tests the static helpers of GeneralFunctions through xunit, which builds a fresh instance for
 * each test. The constructor makes a uniquely named temp folder and makes it the process's current
 * directory, so the relative paths the tests pass, such as "string.zip", land there. Dispose
 * undoes both steps. The log file in PublishesErrorsToTheLog lives outside that folder, beside the
 * host executable, so it is not cleaned up.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using General;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace General.Tests
{
	/// <summary>
	/// one test a job of ../shared/JOBS.md, then the branches the jobs rest on
	/// </summary>
	public class GeneralFunctionsTests : IDisposable
	{
		/// <summary>
		/// unique per instance because the "N" Guid format gives 32 hex digits with no hyphens
		/// </summary>
		private readonly string folder ;
		private readonly string previousFolder ;

		public GeneralFunctionsTests()
		{
			folder = Path.Combine(Path.GetTempPath(), "GeneralTests" + Guid.NewGuid().ToString("N")) ;
			Directory.CreateDirectory(folder) ;
			// kept so Dispose can put the process back where it was
			previousFolder = Directory.GetCurrentDirectory() ;
			Directory.SetCurrentDirectory(folder) ;
		}

		public void Dispose()
		{
			// restored before the delete, because ZipsAndUnzips leaves the current directory
			// inside the folder being removed
			Directory.SetCurrentDirectory(previousFolder) ;
			Directory.Delete(folder, true) ;
		}

		[Fact]
		public void ChecksValues()
		{
			Assert.True(GeneralFunctions.IsNumeric("12.5")) ;
			// an empty string is expected to count as numeric
			Assert.True(GeneralFunctions.IsNumeric("")) ;
			Assert.False(GeneralFunctions.IsNumeric("abc")) ;
			Assert.True(GeneralFunctions.IsNumeric((object)7)) ;
			Assert.False(GeneralFunctions.IsNumeric((object)"abc")) ;
			Assert.True(GeneralFunctions.IsDate("2026-12-13")) ;
			// February 30 does not exist, so the string is rejected
			Assert.False(GeneralFunctions.IsDate("2026-02-30")) ;
			Assert.True(GeneralFunctions.IsDate((object)new DateTime(2026, 12, 13))) ;
			// a null object gives false rather than an exception
			Assert.False(GeneralFunctions.IsDate((object)null)) ;
			Assert.False(GeneralFunctions.IsDate((object)"not a date")) ;
			Assert.True(GeneralFunctions.IsBool("true")) ;
			Assert.False(GeneralFunctions.IsBool("maybe")) ;
		}

		[Fact]
		public void ComputesDates()
		{
			DateTime reference = new DateTime(2026, 12, 13) ;
			// 30 years back from 2026-12-13 gives 1996-12-13
			DateTime birth = GeneralFunctions.GetDOBByAge(reference, 30) ;

			Assert.Equal(new DateTime(1996, 12, 13), birth) ;
			Assert.Equal(30, GeneralFunctions.GetAge(birth, reference)) ;
			// one day short of the birthday gives 29, so age counts completed years only
			Assert.Equal(29, GeneralFunctions.GetAge(birth, reference.AddDays(-1))) ;
			// born 2019-03-01 and measured on 2020-02-29, one day short of a year, so age 0
			Assert.Equal(0, GeneralFunctions.GetAge(new DateTime(2019, 3, 1), new DateTime(2020, 2, 29))) ;
			// a reference date before the birth date gives -1
			Assert.Equal(-1, GeneralFunctions.GetAge(reference, reference.AddDays(-1))) ;
			// 23 hours later is still the same calendar date, while one day later is not
			Assert.True(GeneralFunctions.IsSameday(reference, reference.AddHours(23))) ;
			Assert.False(GeneralFunctions.IsSameday(reference, reference.AddDays(1))) ;
		}

		[Fact]
		public void PublishesErrorsToTheLog()
		{
			// the log path is the host executable's path plus ".log", so earlier runs may have
			// left lines; only the last line is checked
			string log = Application.ExecutablePath + ".log" ;
			Exception caught = null ;
			// throwing the exception gives it a stack trace, which the Method field of the log
			// line is expected to name
			try
			{
				throw new InvalidOperationException("first") ;
			}
			catch(Exception ex)
			{
				caught = ex ;
			}

			GeneralFunctions.PublishError(caught) ;
			string[] lines = File.ReadAllLines(log) ;
			Assert.Contains("Message = first  Type = InvalidOperationException", lines.Last()) ;
			Assert.Contains("Method = PublishesErrorsToTheLog", lines.Last()) ;

			using(Form owner = new Form())
			{
				GeneralFunctions.PublishError(owner, caught) ;
			}
			// the form overload is expected to add exactly one line
			Assert.Equal(lines.Length + 1, File.ReadAllLines(log).Length) ;
		}

		[Fact]
		public void ConnectsToInternet()
		{
			bool ran = false ;
			bool connected = GeneralFunctions.ConnectToInternet(delegate { ran = true ; }) ;

			// the callback must run exactly when the connection succeeds, so the test passes
			// offline as well
			Assert.Equal(connected, ran) ;
			Assert.Equal(connected, GeneralFunctions.ConnectToInternet()) ;
			// HasInternet is only asserted when a connection is present
			if(GeneralFunctions.IsCurrentlyConnected())
				Assert.True(GeneralFunctions.HasInternet()) ;
		}

		[Fact]
		public void ZipsAndUnzips()
		{
			string text = "zipped text\nsecond line" ;

			GeneralFunctions.CompressStringToFile(text, "string.zip") ;
			Assert.Equal(text, GeneralFunctions.DecompressFileToString("string.zip")) ;

			GeneralFunctions.CompressStreamToFile(new MemoryStream(GeneralFunctions.ConvertStringToByteArray(text)), "stream.zip") ;
			Assert.Equal(text, GeneralFunctions.ConvertStreamToString(GeneralFunctions.DecompressFileToStream("stream.zip"))) ;

			Directory.CreateDirectory("in") ;
			File.WriteAllText("in/source.txt", text) ;
			GeneralFunctions.CompressFile("in/source.txt", "file.zip") ;
			GeneralFunctions.DecompressFileToFile("file.zip", "target.txt") ;
			Assert.Equal(text, File.ReadAllText("target.txt")) ;

			Directory.Delete("in", true) ;
			// the one-argument overload restores the entry under its stored name "in/source.txt",
			// which recreates the folder deleted just above
			GeneralFunctions.DecompressFileToFile("file.zip") ;
			Assert.Equal(text, File.ReadAllText("in/source.txt")) ;

			// a hand-built zip whose entry name climbs out of the extraction folder with "../"
			using(ZipOutputStream zipOut = new ZipOutputStream(File.Create("outside.zip")))
			{
				zipOut.PutNextEntry(new ZipEntry("../outside.txt")) ;
				zipOut.Write(new byte[] { 1 }, 0, 1) ;
			}
			// from inside "in", "../outside.zip" is the zip just built, and extraction must throw
			// instead of writing outside.txt into the test folder
			Directory.SetCurrentDirectory("in") ;
			Assert.Throws<ZipException>(() => GeneralFunctions.DecompressFileToFile("../outside.zip")) ;
			Assert.False(File.Exists("../outside.txt")) ;
		}

		[Fact]
		public void ReadsAndWritesTextFiles()
		{
			GeneralFunctions.WriteStringToFile("plain.txt", "first") ;
			// the second write replaces the first instead of appending
			GeneralFunctions.WriteStringToFile("plain.txt", "second") ;
			Assert.Equal("second", GeneralFunctions.GetStringFromFile("plain.txt")) ;

			GeneralFunctions.WriteStringToFile("unicode.txt", "first", Encoding.Unicode) ;
			// the file is made read-only, yet the next write is still expected to replace its text
			File.SetAttributes("unicode.txt", FileAttributes.ReadOnly) ;
			GeneralFunctions.WriteStringToFile("unicode.txt", "שלום", Encoding.Unicode) ;
			Assert.Equal("שלום", GeneralFunctions.GetStringFromFile("unicode.txt", Encoding.Unicode)) ;

			// both backslash and forward slash count as separators
			Assert.Equal("a.txt", GeneralFunctions.FileName("C:\\dir\\a.txt")) ;
			Assert.Equal("b.txt", GeneralFunctions.FileName("/tmp/b.txt")) ;
			Assert.Equal("é", GeneralFunctions.ConvertByteArrayToString(GeneralFunctions.ConvertStringToByteArray("é"))) ;
		}

		[Fact]
		public void SearchesText()
		{
			string text = "alpha one\nBeta two\ngamma one two" ;

			// false makes the search case-insensitive and true makes it case-sensitive
			Assert.True(GeneralFunctions.StringContains(text, "BETA", false)) ;
			Assert.False(GeneralFunctions.StringContains(text, "BETA", true)) ;
			// every term must appear, so the missing "three" gives false
			Assert.True(GeneralFunctions.StringContainsList(true, text, "alpha", "two")) ;
			Assert.False(GeneralFunctions.StringContainsList(true, text, "alpha", "three")) ;
			// "alpha one" lacks "two", so the third line is the first that has both terms; it
			// comes back without its newline
			Assert.Equal("gamma one two", GeneralFunctions.FindLine(true, text, "one", "two")) ;
			Assert.Null(GeneralFunctions.FindLine(true, text, "delta")) ;
			// both lines with "one" are dropped and the kept line keeps its trailing newline
			Assert.Equal("Beta two\n", GeneralFunctions.RemoveAllLinesContaining(true, text, "one")) ;
		}

		[Fact]
		public void ReplacesText()
		{
			// case-sensitive, so only "X" is replaced and "x" stays
			Assert.Equal("a-bxA", GeneralFunctions.Replace("aXbxA", "X", "-", true)) ;
			// case-insensitive, so " AND " and " and " are both replaced
			Assert.Equal("one, two, three", GeneralFunctions.Replace("one AND two and three", " and ", ", ", false)) ;
			Assert.Equal("unchanged", GeneralFunctions.Replace("unchanged", "zz", "y", false)) ;
		}

		[Fact]
		public void OpensFilesInNotePad()
		{
			string path = Path.Combine(folder, "with space.txt") ;
			File.WriteAllText(path, "notes") ;
			GeneralFunctions.OpenFileInNotePad(path) ;

			string missing = Path.Combine(folder, "missing.txt") ;
			// the exception must carry the full missing path
			FileNotFoundException ex = Assert.Throws<FileNotFoundException>(() => GeneralFunctions.OpenFileInNotePad(missing)) ;
			Assert.Equal(missing, ex.FileName) ;
		}

		[Fact]
		public void TellsListMembership()
		{
			// the first argument is the value sought and the rest are the candidates
			Assert.True(GeneralFunctions.In(2, 1, 2, 3)) ;
			Assert.False(GeneralFunctions.In("d", "a", "b")) ;
		}

		[Fact]
		public void NamesEnumItems()
		{
			Assert.Equal("Friday", GeneralFunctions.GetEnumItemName(DayOfWeek.Friday)) ;
			Assert.Equal(DayOfWeek.Friday, GeneralFunctions.GetEnumItemFromName("Friday", typeof(DayOfWeek))) ;
			// an unknown name gives null rather than an exception
			Assert.Null(GeneralFunctions.GetEnumItemFromName("Someday", typeof(DayOfWeek))) ;
		}

		[Fact]
		public void FixesDataGridColumnWidths()
		{
			DataTable table = new DataTable("People") ;
			table.Columns.Add("Short") ;
			table.Columns.Add("Long") ;
			table.Rows.Add("a", "a much longer piece of text") ;

			using(Form form = new Form())
			{
				DataGrid grid = new DataGrid() ;
				form.Controls.Add(grid) ;
				grid.DataSource = table ;

				// the returned style is mapped to the table's name, and the column with longer
				// text is expected to be wider
				DataGridTableStyle style = GeneralFunctions.FixDataGridColumnWidths(grid) ;
				Assert.Equal("People", style.MappingName) ;
				Assert.True(style.GridColumnStyles[1].Width > style.GridColumnStyles[0].Width) ;
			}
		}
	}
}
