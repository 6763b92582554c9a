using System;
using System.IO;

using General;

namespace Example
{
	/// <summary>
	/// compresses the text given on the command line into a zip file, reads it back and prints it
	/// </summary>
	public class Program
	{
		public static void Main(string[] args)
		{
			string zipFile = Path.Combine(Path.GetTempPath(), "example.zip") ;

			GeneralFunctions.CompressStringToFile(String.Join(" ", args), zipFile) ;
			Console.WriteLine(GeneralFunctions.DecompressFileToString(zipFile)) ;
			File.Delete(zipFile) ;

			Console.WriteLine("HasInternet: " + GeneralFunctions.HasInternet()) ;
		}
	}
}
