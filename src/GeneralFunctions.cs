using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices ;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

using System.Data ;

namespace General

{
	public class GeneralFunctions
	{
		#region Private InternetConnectionState

		[Flags]
		private enum  InternetConnectionState : int
		{
			INTERNET_CONNECTION_MODEM = 0x1,
			INTERNET_CONNECTION_LAN = 0x2,
			INTERNET_CONNECTION_PROXY = 0x4,
			INTERNET_RAS_INSTALLED = 0x10,
			INTERNET_CONNECTION_OFFLINE = 0x20,
			INTERNET_CONNECTION_CONFIGURED = 0x40
		}

		#endregion // Private InternetConnectionState

		#region Imported DLLs Internet Functions

		[DllImport("wininet.dll", CharSet=CharSet.Auto )]
		private static extern bool InternetGetConnectedState(ref InternetConnectionState lpdwFlags, int dwReserved);

		#endregion // Imported DLLs Internet Functions
		#region Private InternetDialFlags

		[Flags]
		private enum  InternetDialFlags : int
		{
			INTERNET_DIAL_FORCE_PROMPT = 0x2000,
			INTERNET_DIAL_SHOW_OFFLINE = 0x4000,
			INTERNET_DIAL_UNATTENDED = 0x8000
		}

		#endregion // Private InternetDialFlags

		#region Imported DLLs Internet Functions
		[DllImport("wininet.dll", CharSet=CharSet.Auto )]
		private static extern int InternetDial(IntPtr hwndParent, [MarshalAs(UnmanagedType.LPStr )]string strConnection, [MarshalAs(UnmanagedType.U4 )] int dwFlags, ref int dwConnection, int dwReserved);

		[DllImport("wininet.dll", CharSet=CharSet.Auto )]
		private static extern int InternetHangup([MarshalAs(UnmanagedType.U4 )] int nConnection, [MarshalAs(UnmanagedType.U4 )] int dwReserved);
		#endregion // Imported DLLs Internet Functions

		private GeneralFunctions()
		{
		}

		public static bool IsNumeric(string str)
		{
			// An empty string counts as numeric. A null string throws, because Length is read
			// outside the try.
			if(str.Length == 0) return true ;

			try
			{
				Convert.ToDecimal (str.Trim()) ;
				return true ;
			}
			catch
			{
				return false ;
			}
		}

		public static bool IsNumeric(Object obj)
		{
			try
			{
				// Convert.ToDecimal returns 0 for null, so null counts as numeric.
				Convert.ToDecimal (obj) ;
				return true ;
			}
			catch
			{
				return false ;
			}
		}

		/// <summary>
		/// returns true if the object contains a valid date
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static bool IsDate(Object obj)
		{
			try
			{
				// DateTime.MinValue is treated as no date. Convert.ToDateTime returns it for null,
				// so null yields false.
				if(Convert.ToDateTime(obj).CompareTo(DateTime.MinValue) == 0)
					return false ;
				return true ;
			}
			catch
			{
				return false ;
			}
		}

		/// <summary>
		/// returns true if the string contains a valid date
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static bool IsDate(string str)
		{
			try
			{
				Convert.ToDateTime (str.Trim()) ;
				return true ;
			}
			catch
			{
				return false ;
			}
		}

		public static bool IsBool(object obj) 
		{
			try 
			{
				// Convert.ToBoolean returns false for null, so null counts as a bool.
				Convert.ToBoolean (obj) ;
				return true ;
			} 
			catch 
			{
				return false ;
			}
		}

		/// <summary>
		/// returns the age based on the date of the birth and the date of the reference
		/// </summary>
		/// <param name="dateOfbirth"></param>
		/// <param name="dateOfReference"></param>
		/// <returns></returns>
		public static int GetAge(DateTime dateOfbirth, DateTime dateOfReference)
		{
			int age = dateOfReference.Year - dateOfbirth.Year ;
			// The age is reduced by one if this year's birthday is after the reference day. For
			// example, born 15 June and measured on 14 June twenty years later gives 20 - 1 = 19.
			// AddYears moves a 29 February birthday to 28 February in non-leap years.
			if(dateOfbirth.AddYears(age) > dateOfReference) age-- ;
			return age ;
		}

		public static DateTime GetDOBByAge(DateTime dateOfReference, int age)
		{
			// Drops the time of day. A 29 February reference date becomes 28 February when the
			// result falls in a non-leap year.
			DateTime date = new DateTime(dateOfReference.Year, dateOfReference.Month, dateOfReference.Day) ;
			date = date.AddYears(-age) ;
			return date ;
		}

		/// <summary>
		/// returns true if the first date is the same day as the second date
		/// </summary>  
		public static bool IsSameday(DateTime firstDate, DateTime secondDate)
		{
			bool ret = false ;
			// Compares calendar fields only, ignoring time of day and DateTimeKind.
			if(firstDate.Year == secondDate.Year && firstDate.Month == secondDate.Month && firstDate.Day == secondDate.Day)
			{
				ret = true ;
			}

			return ret ;
		}
		#region class PublishError
	
		/// <summary>
		/// over loaded method that writes an error to the executable path + .log
		/// with the current date and current time
		/// </summary>
		/// <param name="ex"></param>
		public static void PublishError(Exception ex)
		{
			StringBuilder sb = new StringBuilder() ;
		
			sb.Append("Message = ") ;
			sb.Append(ex.Message) ;
			sb.Append("\n") ;
			sb.Append("Type = ") ;
			sb.Append(ex.GetType().Name) ;
			sb.Append("\n") ;
			sb.Append("Source = ") ;
			sb.Append(ex.Source) ;
			sb.Append("\n") ;
			sb.Append("Method = ") ;
			// ex must have been thrown, because TargetSite is null otherwise and reading Name
			// throws.
			sb.Append(ex.TargetSite.Name) ;
			sb.Append("\n") ;
			sb.Append("StackTrace = ") ;
			sb.Append(ex.StackTrace) ;
			sb.Append("\n") ;

			StreamWriter errorLog = new StreamWriter(Application.ExecutablePath + ".log", true) ;
			// Line breaks are replaced so each error occupies one line of the log, which is
			// appended to.
			errorLog.WriteLine(System.DateTime.Now.ToString() + ":  " +sb.Replace("\n","  ")) ;
			errorLog.Flush() ;
			errorLog.Close() ;
		}

		/// <summary>
		/// over loaded method that writes an error to the executable path + .log
		/// with the current date and current time
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="ex"></param>
		public static void PublishError(Form owner, Exception ex)
		{
			StringBuilder sb = new StringBuilder() ;
		
			sb.Append("Message = ") ;
			sb.Append(ex.Message) ;
			sb.Append("\n") ;
			sb.Append("Type = ") ;
			sb.Append(ex.GetType().Name) ;
			sb.Append("\n") ;
			sb.Append("Source = ") ;
			sb.Append(ex.Source) ;
			sb.Append("\n") ;
			sb.Append("Method = ") ;
			sb.Append(ex.TargetSite.Name) ;
			sb.Append("\n") ;
			sb.Append("StackTrace = ") ;
			sb.Append(ex.StackTrace) ;
			sb.Append("\n") ;

			StreamWriter errorLog = new StreamWriter(Application.ExecutablePath + ".log", true) ;
			errorLog.WriteLine(System.DateTime.Now.ToString() + ":  " +sb.Replace("\n","  ")) ;
			errorLog.Flush() ;
			errorLog.Close() ;
		}
		#endregion // class PublishError	

		/// <summary>
		/// returns true if it has internet
		/// </summary>
		/// <returns></returns>
		public static bool HasInternet()
		{
			InternetConnectionState state = 0 ;
			bool currentState = false ;

			currentState = InternetGetConnectedState(ref state, 0) ;
			// True also when the call reports not connected but sets any state flag, for example a
			// configured connection that is offline.
			return (currentState || state != 0) ;
		}

		/// <summary>
		/// Returns true if the machine is currently connected to internet
		/// </summary>
		/// <returns></returns>
		public static bool IsCurrentlyConnected()
		{
			InternetConnectionState state = 0 ;
			return InternetGetConnectedState(ref state, 0) ;
		}

		/// <summary>
		/// tries to connect to internet, returns true if successes.
		/// </summary>
		/// <returns></returns>
		public static bool ConnectToInternet()
		{
			bool ret = true ;
			InternetConnectionState state = 0 ;
			int conn = 0 ;
			
			bool currentState = InternetGetConnectedState(ref state, 0) ;
			
			if(!currentState)
			{
				ret = false ;

				// No state flags means nothing is configured to dial, so no dial prompt is shown.
				if(state == 0)
					return false ;
				
				//Try to connect, always prompting the user
				int result = InternetDial(IntPtr.Zero, "", (int)(InternetDialFlags.INTERNET_DIAL_FORCE_PROMPT),ref conn, 0);
				// Zero means the dial succeeded. The connection number in conn is not kept.
				if (result == 0)
				{
					ret = true ;
				}
			}
			return ret ;
		}

		/// <summary>
		/// connects to internet then executes a void delegate.
		/// returns true if success.
		/// </summary>
		/// <param name="generalVoidDelegate">a general void delegate</param>
		/// <returns></returns>
		public static bool ConnectToInternet(GeneralFunctions.GeneralVoidDelegate generalVoidDelegate)
		{
			bool ret = ConnectToInternet() ;
			// The delegate runs only after a connection is reported, and its exceptions reach the
			// caller.
			if(ret) generalVoidDelegate() ;

			return ret ;
		}

		/// <summary>
		/// given: the path + filename of the file,
		/// creates the target file zipped
		/// </summary>
		/// <param name="SourceFile"></param>
		/// <param name="TargetFile"></param>
		public static void CompressFile(string SourceFile, string TargetFile)
		{			
			Crc32 crc = new Crc32();
			using(ZipOutputStream zipOut = new ZipOutputStream(File.Create(TargetFile)))
			{
				zipOut.SetLevel(6);
				FileStream fileStreamIn = File.OpenRead(SourceFile);
				// The whole source file is held in memory, so file size is limited by available
				// memory.
				byte[] buffer = new byte[fileStreamIn.Length];
				fileStreamIn.Read(buffer, 0, buffer.Length);
				// The entry name is SourceFile exactly as passed, including any folder part.
				ZipEntry entry = new ZipEntry(SourceFile);
				entry.DateTime = DateTime.Now;
				entry.Size = fileStreamIn.Length;
				fileStreamIn.Close();
				// Size and CRC are set before PutNextEntry so the entry header carries them.
				crc.Reset();
				crc.Update(buffer);
				entry.Crc = crc.Value;
				zipOut.PutNextEntry(entry);
				zipOut.Write(buffer, 0, buffer.Length);
				// Finish writes the zip central directory; without it the archive cannot be read.
				zipOut.Finish();
			}
		}


		/// <summary>
		/// given: a MemoryStream, and the targeted file's path + filename ,
		/// compresses the stream into the file
		/// </summary>
		/// <param name="source"></param>
		/// <param name="targetFile"></param>
		public static void CompressStreamToFile(MemoryStream source, string targetFile)
		{			
			Crc32 crc = new Crc32();
			ZipOutputStream zipOut = new ZipOutputStream(File.Create(targetFile));
			zipOut.SetLevel(6);
			byte[] buffer = source.ToArray() ;
			ZipEntry entry = new ZipEntry("CompressedGemachDataBaseFile");
			entry.DateTime = DateTime.Now;
			entry.Size = buffer.LongLength;
			crc.Reset();
			crc.Update(buffer);
			entry.Crc = crc.Value;
			zipOut.PutNextEntry(entry);
			zipOut.Write(buffer, 0, buffer.Length);
			zipOut.Finish();
			zipOut.Close();
			source.Close() ;
		}

		/// <summary>
		/// given: a string, and the targeted file's path + filename ,
		/// compresses the string into the file
		/// </summary>
		/// <param name="source"></param>
		/// <param name="targetFile"></param>
		public static void CompressStringToFile(string source, string targetFile)
		{			
			Crc32 crc = new Crc32();
			ZipOutputStream zipOut = new ZipOutputStream(File.Create(targetFile));
			zipOut.SetLevel(6);
			byte[] buffer = ConvertStringToByteArray(source) ;
			ZipEntry entry = new ZipEntry("CompressedGemachDataBaseFile");
			entry.DateTime = DateTime.Now;
			entry.Size = buffer.LongLength;
			crc.Reset();
			crc.Update(buffer);
			entry.Crc = crc.Value;
			zipOut.PutNextEntry(entry);
			zipOut.Write(buffer, 0, buffer.Length);
			zipOut.Finish();
			zipOut.Close();
		}

		/// <summary>
		/// extracts the first entry of the zip file to stream
		/// </summary>
		/// <param name="sourceFile"></param>
		/// <returns></returns>
		public static MemoryStream DecompressFileToStream(string sourceFile)
		{
			MemoryStream mStream = new MemoryStream() ;
			using(ZipInputStream zipIn = new ZipInputStream(File.OpenRead(sourceFile)))
			{
				// Only the first entry is read; later entries are ignored.
				ZipEntry theEntry = zipIn.GetNextEntry();
				int size = 2048;
				byte[] data = new byte[2048];
			
				size = zipIn.Read(data, 0, data.Length);
				while (size > 0) 
				{
					mStream.Write(data, 0, size);
					size = zipIn.Read(data, 0, data.Length);
				}
			}
			// Rewound so callers read the data from the start.
			mStream.Position = 0 ;


			return mStream ;
		}

		/// <summary>
		/// extracts the first entry of the zip file to an inner string
		/// </summary>
		/// <param name="sourceFile"></param>
		/// <returns></returns>
		public static string DecompressFileToString(string sourceFile)
		{
			MemoryStream ms = DecompressFileToStream(sourceFile) ;
			
			// Decoded as UTF-8, matching CompressStringToFile.
			string ret = ConvertByteArrayToString(ms.ToArray()) ;
			
			ms.Close() ;

			return ret ;
		}

		/// <summary>
		/// extracts all files from the zip file to the paths stored in the entries,
		/// which must stay inside the current folder (else a ZipException is thrown)
		/// </summary>
		/// <param name="sourceFile"></param>
		public static void DecompressFileToFile(string sourceFile)
		{			
			string folder = Path.GetFullPath(".").TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar ;
			using(ZipInputStream zipIn = new ZipInputStream(File.OpenRead(sourceFile)))
			{
				ZipEntry theEntry;
				while ((theEntry = zipIn.GetNextEntry()) != null) 
				{
					string directoryName = Path.GetDirectoryName(theEntry.Name);
					string fileName = Path.GetFileName(theEntry.Name);

					// The folder prefix ends with a separator, so a sibling folder whose name
					// merely starts with the current folder's name fails the check. The check runs
					// before any directory or file is created for the entry.
					if(!Path.GetFullPath(theEntry.Name).StartsWith(folder))
						throw new ZipException("Entry outside the current folder: " + theEntry.Name) ;

					// Entry paths are relative to the current folder, and folders are created
					// before the file inside them.
					if(directoryName != null && directoryName.Length > 0)
						Directory.CreateDirectory(directoryName);

					// An entry with an empty file name is a folder entry, so no file is written
					// for it.
					if(fileName != String.Empty) 
					{
						using(FileStream streamWriter = File.Create(theEntry.Name))
						{
							int size = 2048;
							byte[] data = new byte[2048];
							size = zipIn.Read(data, 0, data.Length);
							while (size > 0) 
							{
								streamWriter.Write(data, 0, size);
								size = zipIn.Read(data, 0, data.Length);
							}
						}
					}
				}
			}
		}

		public static void DecompressFileToFile(string sourceFile, string targetfile)
		{
			MemoryStream source = DecompressFileToStream(sourceFile) ;
			
			StreamWriter targetStream = new StreamWriter(targetfile) ;
			
			targetStream.Write(GeneralFunctions.ConvertByteArrayToString(source.ToArray())) ;
			targetStream.Flush() ;
			
			targetStream.Close() ;
			source.Close() ;
		}

		public static string FileName(string path)
		{
			// Forward slashes are used only when no backslash is present. "a/b\c" gives "c", while
			// "a\b/c" gives "b/c".
			string[] parts = path.Split('\\') ;
			if(parts.Length == 1) parts = path.Split('/') ;

			string fileName = parts[parts.Length - 1] ;
		
			return fileName ;
		}

		/// <summary>
		/// converts a string to byte array 
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static byte[] ConvertStringToByteArray(string str)
		{
			UTF8Encoding utf8 = new UTF8Encoding() ;
			return utf8.GetBytes(str) ;
		}

		/// <summary>
		/// converts a string from byte array
		/// </summary>
		/// <param name="bArray"></param>
		/// <returns></returns>
		public static string ConvertByteArrayToString(byte[] bArray)
		{
			UTF8Encoding utf8 = new UTF8Encoding() ;
			return utf8.GetString(bArray);
		}

		/// <summary>
		/// returns string from Memory stream
		/// </summary>
		/// <param name="ms"></param>
		/// <returns></returns>
		public static string ConvertStreamToString(System.IO.MemoryStream ms)
		{
			return ConvertByteArrayToString(ms.ToArray()) ;
		}

		/// <summary>
		/// returns a text from file
		/// </summary>
		/// <param name="path"></param>
		/// <param name="encoding"></param>
		/// <returns></returns>
		public static string GetStringFromFile(string path, Encoding encoding)
		{
			StreamReader sr = new StreamReader(path, encoding) ;
			string ret = sr.ReadToEnd() ;
			sr.Close() ;

			return ret ;
		}


		public static void WriteStringToFile(string path, string fileText, Encoding encoding)
		{
			StreamWriter sw = null ;

			if(File.Exists(path))
			{
				GiveSecurityPermission(path) ;
				// Clears read-only and similar attributes so the existing file can be overwritten.
				File.SetAttributes(path, FileAttributes.Normal) ;
			}
			sw = new StreamWriter(path, false, encoding) ;
			sw.Write(fileText) ;//write fileText to file
			sw.Close() ;
		}

		public static string GetStringFromFile(string path)
		{
			StreamReader sr = new StreamReader(path) ;
			string ret = sr.ReadToEnd() ;
			sr.Close() ;

			return ret ;
		}


		public static void WriteStringToFile(string path, string fileText)
		{
			StreamWriter sw = null ;

			if(File.Exists(path))
			{
				GiveSecurityPermission(path) ;
				File.SetAttributes(path, FileAttributes.Normal) ;
			}
			sw = new StreamWriter(path, false) ;
			sw.Write(fileText) ;//write fileText to file
			sw.Close() ;
		}

		/// <summary>
		/// gives the process full security permission for the path provided
		/// </summary>
		/// <param name="path"></param>
		public static void GiveSecurityPermission(string path)
		{
			System.Security.Permissions.FileIOPermission f = new System.Security.Permissions.FileIOPermission(System.Security.Permissions.FileIOPermissionAccess.AllAccess,System.IO.Path.GetFullPath(path)) ;
			f.AllLocalFiles = System.Security.Permissions.FileIOPermissionAccess.AllAccess ;
		}

		/// <summary>
		/// returns true if textToSearch contains textToFind
		/// </summary>
		/// <param name="textToSearch"></param>
		/// <param name="textToFind"></param>
		/// <param name="caseSensitiveSearch"></param>
		/// <returns></returns>
		public static bool StringContains(string textToSearch, string textToFind, bool caseSensitiveSearch)
		{
			if(!caseSensitiveSearch)
			{
				return textToSearch.ToUpper().IndexOf(textToFind.ToUpper()) > -1 ;
			}
			return textToSearch.IndexOf(textToFind) > -1 ;
		}

		/// <summary>
		/// Returns true only when every term is found in textToSearch. An empty term list therefore
		/// matches any text.
		/// </summary>
		public static bool StringContainsList(bool caseSensitiveSearch, string textToSearch, params string[] textToFind)
		{
			bool result = false ;

			foreach(string s in textToFind)
			{
				if(!StringContains(textToSearch, s, caseSensitiveSearch))
				{
					result = true ;
					break ;
				}
			}
			return !result ;
		}

		public static string FindLine(bool caseSensitiveSearch, string textToSearch, params string[] textToFind)
		{
			string resultString = null ;
			string[] lines ;

			// Splits on '\r' and '\n' separately, so a two-character line break yields an empty
			// entry between lines.
			lines = textToSearch.Split(System.Environment.NewLine.ToCharArray()) ;

			foreach(string t in lines)
			{
				if(StringContainsList(caseSensitiveSearch, t, textToFind))
				{
					resultString = t ;
					break ;
				}
			}

			return resultString ;
		}

		public static string RemoveAllLinesContaining(bool caseSensitiveSearch, string textToSearch, params string[] textToFind)
		{
			// Searches again from the start after every removal and ends only when FindLine
			// returns null.
			for(string s = FindLine(caseSensitiveSearch,textToSearch,textToFind) ; s != null ; s = FindLine(caseSensitiveSearch,textToSearch,textToFind))
			{
				int start		= textToSearch.IndexOf(s) ;
				int length		= s.Length ;

				// Also removes the one character following the line, unless the line ends the
				// text.
				if(start + s.Length	!= textToSearch.Length) length++ ;

				textToSearch	= textToSearch.Remove(start, length) ;
			}

			return textToSearch ;
		}

		public static string Replace(string text, string oldValue , string newValue, bool caseSensitive) 
		{			
			// An empty oldValue returns the text unchanged, because searching for it would match
			// at every position.
			if(oldValue.Length < 1) return text ;
			if(caseSensitive)
			{
				return text.Replace(oldValue, newValue) ;
			}

			// Positions found in the upper-cased copy are used to index the original text, so this
			// branch relies on ToUpper keeping the length unchanged.
			string ucaseString = text.ToUpper() ;
			string UcaseValue = oldValue.ToUpper() ;

			if(ucaseString.IndexOf(UcaseValue) == -1) return text ; // Value not found !!!

			// At most text.Length / oldValue.Length matches fit, so this bounds the output size.
			// For example, "abcabc" with "bc" to "xyz" gives 3 * 1 = 3 extra, a buffer of 9 and a
			// result "axyzaxyz" of 8. A shorter newValue makes diffCount negative, and Max keeps
			// the buffer at text.Length.
			int diffs = text.Length / oldValue.Length;
			int diffVal = newValue.Length - oldValue.Length ;
			int diffCount = diffs * diffVal ; //The number of extra characters to be added into the new string
			int newCharCount = text.Length + System.Math.Max(0, diffCount) ; //The upper bound of new character count

			char[] newChars = new char[newCharCount];
			int newCounter = 0;
			int counter = 0;
			int pos = ucaseString.IndexOf(UcaseValue,counter);

			while (pos != -1) 
			{
				for (int k = counter; k < pos; k++)
				{
					newChars[newCounter++] = text[k];
				}
				for (int n = 0; n < newValue.Length; n++)
				{
					newChars[newCounter++] = newValue[n];
				}
				counter = pos + oldValue.Length; // hop over the old value
				pos = ucaseString.IndexOf(UcaseValue, counter);
			}

			for (int m = counter; m < text.Length; m++)
			{
				newChars[newCounter++] = text[m];
			}
      
			return new string(newChars, 0, newCounter); 			
		}


		/// <summary>
		/// opens the file for edit with notepad
		/// </summary>
		/// <param name="path"></param>
		public static void OpenFileInNotePad(string path)
		{
			if(File.Exists(path))
			{
				System.Diagnostics.Process p = new System.Diagnostics.Process() ;
				p.StartInfo = new System.Diagnostics.ProcessStartInfo("notepad.exe", path) ;
				p.Start() ;
			}
			else
				throw new FileNotFoundException("The file could not be found.", path) ;
		}

		/// <summary>
		/// tells if the first nav arg is in (true) or not (false) the seconed nav arg list
		/// </summary>
		/// <param name="test"></param>
		/// <param name="list"></param>
		/// <returns></returns>
		public static bool In(object test, params object[] list)
		{
			// Uses Equals, so a boxed 1 does not match a boxed 1L.
			return Array.IndexOf(list, test) > -1 ;
		}

		#region FixDataGridColumnWidths

		/// <summary>
		/// fixes the DataGrid columns' width to the width of the DataGrid value 
		/// </summary>
		public static DataGridTableStyle FixDataGridColumnWidths(DataGrid datagrid)
		{
			// DataSource must be a DataTable, or the cast throws.
			DataTable dataTable = (DataTable)datagrid.DataSource ;
	
			DataGridTableStyle tableStyle = new DataGridTableStyle() ;
			// The style applies only when MappingName equals the table name. Adding it to the grid
			// creates one column style per column, which the index loop below relies on.
			tableStyle.MappingName = dataTable.TableName ;

			datagrid.TableStyles.Clear();
			datagrid.TableStyles.Add(tableStyle);

			float[] widthArray = new float[dataTable.Columns.Count] ; //one slot for each column
			System.Drawing.Graphics g = tableStyle.DataGrid.CreateGraphics();

			System.Drawing.Font f = tableStyle.DataGrid.Font;

			foreach(DataRow row in dataTable.Rows)
			{
				for(int i = 0 ; i < widthArray.Length ; i++)
				{
					// Only cell text is measured, not column headers. A table with no rows leaves
					// every width at 0, giving columns 3 pixels wide.
					float width = g.MeasureString(row.ItemArray[i].ToString(), f).Width; 
					if (width > widthArray[i])
					{
						widthArray[i] = width;
					}
				}  
			}       
			g.Dispose() ;

			for(int i = 0 ; i < widthArray.Length ; i++)
			{  
				tableStyle.GridColumnStyles[i].Width = (int)Math.Ceiling(widthArray[i]) + 3;//3 is a margin
			}
			return tableStyle ;
		}
		#endregion // FixDataGridColumnWidths

		public static string GetEnumItemName(object o)
		{
			return Enum.GetName(o.GetType(), o) ;
		}

		public static object GetEnumItemFromName(string name, System.Type enumType)
		{
			object ret = null ;
			foreach(object o in Enum.GetValues(enumType))
			{
				// The comparison is case-sensitive, and null is returned when no name matches.
				if(GetEnumItemName(o) == name)
				{
					ret = o ;
					break ;
				}
			}

			return ret ;
		}

		#region delegates

		/// <summary>
		/// a general void delegate
		/// </summary>
		public delegate void GeneralVoidDelegate() ;

		#endregion
	}
}
