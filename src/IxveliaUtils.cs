/*
 * Static helpers used across the application: string cutting and padding, Greek text
 * normalisation, DataRow copying and selection, text file reading and writing, WMI date conversion
 * and setting the system clock, MD5 hashing and hex conversion. The hash and hex helpers work
 * together. GetMd5Hash hashes through GetMd5HashBytes and renders the bytes with
 * ByteArrayToString, TryParseHexString and ParseHexString turn such text back into bytes, and
 * ByteArrayEquals compares the results. File and WMI failures are rethrown as IxveliaException
 * carrying the failing method.
 */
using System.Data;

namespace NorbeVel {
	using System;
	using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;

	/// <summary>
	/// Helper functions IxveliaRetail projects.
	/// </summary>
    public static class IxveliaUtils {

      /// <summary>
      /// Cached converter delegates shared by the two ToCommaSeparatedString overloads instead of
      /// building a delegate per call. Both format with the parameterless ToString, so the current
      /// culture applies.
      /// </summary>
      private static Converter<int, string> intToString = (value) => { return value.ToString(); };
      private static Converter<byte, string> byteToString = (value) => { return value.ToString(); };
		/// <summary>
		/// Gets the left characters of the specified string. Like the Left function of VB.NET
		/// </summary>
		/// <param name="text">String to extract the characters from.</param>
		/// <param name="length">Number of characters to extract.</param>
		/// <returns>The left characters of the string.</returns>
		public static string Left(string text, int length) {
			// A null text, or one no longer than length, comes back as the same instance. A
			// negative length makes Substring throw ArgumentOutOfRangeException.
			if (text == null || text.Length <= length) return text;
			return text.Substring(0, length);
		}

		/// <summary>
		/// Converts an array of integers to a comma-separated string.
		/// </summary>
		/// <param name="array">Array to convert.</param>
		/// <returns>The comma-separated string.</returns>
		public static string ToCommaSeparatedString(int[] array) {
			// {1, 2, 3} becomes "1, 2, 3" and an empty array becomes an empty string. A null array
			// throws from the List constructor.
			var list = new List<int>(array);
			var stringList = list.ConvertAll<string>(intToString);
			return string.Join(", ", stringList.ToArray());
		}
		
		/// <summary>
		/// Converts an array of bytes to a comma-separated string.
		/// </summary>
		/// <param name="array">Array to convert.</param>
		/// <returns>The comma-separated string.</returns>
		public static string ToCommaSeparatedString(byte[] array) {
		  // Same steps as the int overload. Bytes print in decimal, so {10, 255} becomes "10,
		  // 255".
		  var list = new List<byte>(array);
		  var stringList = list.ConvertAll<string>(byteToString);
	   return string.Join(", ", stringList.ToArray());
		}

		/// <summary>
		/// Copies the values of fields with the same name from source DataRow to the target DataRow.
		/// </summary>
		/// <param name="sourceRow">Source row for copying data.</param>
		/// <param name="targetRow">Target row to copy to.</param>
		public static void CopyDataRowValues(DataRow sourceRow, DataRow targetRow) {
			// The loop is driven by the target table's columns. Columns that exist only in the
			// source are ignored, and target columns missing from the source keep their current
			// values.
			foreach (DataColumn targetColumn in targetRow.Table.Columns) {
				// Columns with expression are calculated automatically -if copied, they throw an exception.
				if (!string.IsNullOrEmpty(targetColumn.Expression)) continue;
				if (sourceRow.Table.Columns.IndexOf(targetColumn.ColumnName) > -1) {
					// Assigns by column object on the target side and by name on the source side,
					// so the two tables may order their columns differently.
					targetRow[targetColumn] = sourceRow[targetColumn.ColumnName];
				}
			}
		}
		
		/// <summary>
		/// Writes a text file using a StreamWriter.
		/// </summary>
		/// <param name="path">Path of the file to write.</param>
		/// <param name="text">Text to write.</param>
		/// <exception cref="IxveliaException">Thrown in case of error while writing the file or opening it.</exception>
		public static void WriteTextFile(string path, string text) {
			TextWriter writer = null;
			try {
				// The false argument overwrites an existing file instead of appending to it.
				writer = new StreamWriter(path, false);
				writer.Write(text);
			} catch (Exception ex) {
				// Any failure, from a bad path to a write error, is rethrown as IxveliaException
				// with the original as the inner exception.
				throw new IxveliaException(string.Format("Λάθος κατά την εγγραφή του αρχείου: {0}", path), ex, MethodInfo.GetCurrentMethod());
			} finally {
				// Closing in finally flushes the written text and releases the file even when
				// Write throws.
				if (writer != null) writer.Close();
			}
		}

		/// <summary>
		/// Writes a text file using a StreamWriter.
		/// </summary>
		/// <param name="path">Path of the file to write.</param>
		/// <param name="text">Text to write.</param>
		/// <param name="aEncoding">The character encoding to use.</param>
		/// <exception cref="IxveliaException">Thrown in case of error while writing the file or opening it.</exception>
		public static void WriteTextFile(string path, string text, Encoding aEncoding) {
			TextWriter writer = null;
			try {
				// Same as the overload above but with the given encoding. A null encoding fails in
				// the StreamWriter constructor and is wrapped like any other error.
				writer = new StreamWriter(path, false, aEncoding);
				writer.Write(text);
			} catch(Exception ex) {
				throw new IxveliaException(string.Format("Λάθος κατά την εγγραφή του αρχείου: {0}", path), ex, MethodInfo.GetCurrentMethod());
			} finally {
				if(writer != null) writer.Close();
			}
		}

		/// <summary>
		/// Reads a text file completely using a StreamReader.
		/// </summary>
		/// <param name="path">Path of the file to read.</param>
		/// <returns>File contents as text.</returns>
		/// <exception cref="IxveliaException">Thrown in case of error while reading the file or opening it.</exception>
		public static string ReadTextFile(string path) {
			StreamReader reader = null;
			string data = string.Empty;
			try {
				// File.OpenText decodes as UTF-8 and honours a byte order mark.
				reader = File.OpenText(path);
				data = reader.ReadToEnd();
				reader.Close();
				return data;
			} catch (Exception ex) {
				throw new IxveliaException(string.Format("Λάθος κατά την ανάγνωση του αρχείου: {0}", path), ex, MethodInfo.GetCurrentMethod());
			} finally {
				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Replaces greek characters with accents with their accentless counterparts.
		/// </summary>
		/// <param name="text">Text where to replace accented greek characters.</param>
		/// <returns>Text with accentless greek characters.</returns>
		public static string ClearGreekAccentAndToUpper(string text) {
			string result;
			result = text;
			// These two lowercase letters carry both diaeresis and tonos. They are mapped to plain
			// lowercase letters before ToUpper, which then uppercases them with the rest. A null
			// text throws here.
			result = result.Replace("ΐ", "ι");
			result = result.Replace("ΰ", "υ");
			// ToUpper uses the current culture; the replacements below then strip the marks from
			// the resulting capitals, so "καφές" ends as "ΚΑΦΕΣ".
			result = result.ToUpper();
			result = result.Replace("Ϊ", "Ι");
			result = result.Replace("Ϋ", "Υ");
			result = result.Replace("Ά", "Α");
			result = result.Replace("Έ", "Ε");
			result = result.Replace("Ύ", "Υ");
			result = result.Replace("Ί", "Ι");
			result = result.Replace("Ό", "Ο");
			result = result.Replace("Ή", "Η");
			result = result.Replace("Ώ", "Ω");
			return result;
		}

		/// <summary>
		/// Selects a single DataRow. If more than one rows are returned, return the first.
		/// </summary>
		/// <param name="dataTable">DataTable where to perform the select.</param>
		/// <param name="filterExpression">The select filter.</param>
		/// <returns>A DataRow object if something's found, otherwise, null.</returns>
		public static DataRow SelectSingleRow(DataTable dataTable, string filterExpression) {
			// A null or empty filter matches all rows, so the table's first row comes back. An
			// invalid expression throws from Select.
			var foundRows = dataTable.Select(filterExpression);
			if (foundRows.Length <= 0) return null;
			else return foundRows[0];
		}

		/// <summary>
		/// Centers a text.
		/// </summary>
		/// <param name="LineSize">Line size.</param>
		/// <param name="s">Text to center.</param>
		public static string PadCenter(int LineSize, string s) {
			// Integer division drops an odd leftover space. For LineSize 10 and "abc", PadSize is
			// 3 and the result is "   abc", seven characters long; no padding is added on the
			// right.
			int PadSize = (LineSize - s.Length) / 2;
			// When s is longer than a non-negative LineSize, PadSize is negative and the total
			// width falls below s.Length, so PadLeft returns s unchanged. A null s throws above.
			return s.PadLeft(PadSize + s.Length,' ');
		}

		/// <summary>
		/// Selects a substring.
		/// </summary>
		/// <param name="s">Text which contains the substring.</param>
		/// <param name="StartIndex">Starting Index.</param>
		/// <param name="Len">Length of the substring.</param>
		/// <returns>The substring.</returns>
		public static string SubStr(string s, int StartIndex, int Len) {
			string SubStr = string.Empty;
			if (s != null) {
				//1 Char is added for escape (Suppose For FLine)
				if (s.Length > Len) {
					// Takes Len - 1 characters from StartIndex: "abcdef" with StartIndex 0 and Len
					// 4 gives "abc". If StartIndex + Len - 1 goes past the end of the string,
					// Substring throws ArgumentOutOfRangeException.
					SubStr = s.Substring(StartIndex, Len - 1);
				} else {
					// A string of at most Len characters is returned whole, whatever StartIndex
					// is.
					SubStr = s;
				}
			}
			// A null s yields an empty string.
			return SubStr;
		}

		/// <summary>
		///  Converts a WMI DateTime String to DateTime value
		/// </summary>
		public static DateTime WMIDateStringToDate(string WMIDate) {
			// Reads fixed positions of a DMTF string: characters 0-3 are the year, 4-5 the month,
			// 6-7 the day, 8-9 the hour, 10-11 the minute and 12-13 the second. Fractions and the
			// UTC offset after them are ignored, and the result has DateTimeKind.Unspecified. A
			// string shorter than 14 characters makes Substring throw.
			int iMonth = Int32.Parse(WMIDate.Substring(4, 2));
			int iDay = Int32.Parse(WMIDate.Substring(6, 2));
			int iYear = Int32.Parse(WMIDate.Substring(0, 4));
			int iHour = Int32.Parse(WMIDate.Substring(8, 2));
			int iMinute = Int32.Parse(WMIDate.Substring(10, 2));
			int iSecond = Int32.Parse(WMIDate.Substring(12, 2));
			return new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);
		}

		/// <summary>
		///  Sets the current time of the operating system
		/// </summary>
		public static int WMISetDateTime(DateTime LocalDateTime) {
			// Stays 1 if the query returns no instance; otherwise it holds the ReturnValue of the
			// last SetDateTime call.
			int returnValue = 1;
			ManagementBaseObject outParams = null;
			// Each SetDateTime invocation waits at most 10 seconds.
			InvokeMethodOptions invokeMethodOpts = new InvokeMethodOptions() { Timeout = new TimeSpan(0, 0, 10) };
			try {
				ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
				// Enabling privileges lets the WMI call use the system-time privilege held by the
				// process token.
				searcher.Scope.Options.EnablePrivileges = true;
				foreach (ManagementObject obj in searcher.Get()) {
					try {
						ManagementBaseObject inParams = obj.GetMethodParameters("SetDateTime");
						// The local DateTime is converted to the DMTF text form that the
						// LocalDateTime parameter takes.
						inParams["LocalDateTime"] = ManagementDateTimeConverter.ToDmtfDateTime(LocalDateTime);
						outParams = obj.InvokeMethod("SetDateTime", inParams, invokeMethodOpts);
						returnValue = Convert.ToInt32(outParams["ReturnValue"]);
					} catch (Exception ex) {
						// This exception is itself caught by the outer catch below, so callers
						// receive it wrapped inside a second IxveliaException.
						throw new IxveliaException("Σφάλμα στην WMISetDateTime (InvokeMethod)", ex, MethodInfo.GetCurrentMethod());
					}
				}
				return returnValue;
			} catch (Exception ex) {
				throw new IxveliaException("Σφάλμα στην WMISetDateTime", ex, MethodInfo.GetCurrentMethod());
			}
		}
		
		/// <summary>
		/// Calculates MD5 hash value as byte array, converted to lower case, and encoded in UTF-8.
		/// </summary>
		/// <param name="text">Text to calculate md5 hash.</param>
		/// <returns>Md5 hash value in byte array.</returns>
		public static byte[] GetMd5HashBytes(string text) {
			// Always convert text to lower because the hash is case sensitive.
			text = (text ?? "").ToLower();
			// Use input string to calculate MD5 hash
			byte[] inputBytes = Encoding.UTF8.GetBytes(text);
			// MD5 always yields 16 bytes. Because the text is lowercased first, "Abc" and "abc"
			// hash alike, and a null text hashes like an empty string.
			return MD5.Create().ComputeHash(inputBytes);
		}

		/// <summary>
		/// Calculates MD5 hash value, converted to lower case, and encoded in UTF-8.
		/// </summary>
		/// <param name="text">Text to calculate md5 hash.</param>
		/// <returns>Md5 hash value in byte array, converted to hex string.</returns>
		public static string GetMd5Hash(string text) {
			// The result is 32 lowercase hex characters, so it can be compared as plain text with
			// other results of this method.
			return ByteArrayToString(GetMd5HashBytes(text));
		}

		/// <summary>
		/// Compares two byte arrays.
		/// </summary>
		/// <param name="a">First byte array.</param>
		/// <param name="b">Second byte array.</param>
		/// <returns>True if equal, false otherwise.</returns>
		public static bool ByteArrayEquals(byte[] a, byte[] b) {
			// The same reference, including both arrays null, counts as equal. The loop then
			// compares byte by byte and stops at the first difference.
			if (a == b) return true;
			if (a == null || b == null) return false;
			if (a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++) {
				if (a[i] != b[i]) return false;
			}
			return true;
		}
		
		/// <summary>
		/// Converts a byte array to a string of lowercase hexadecimal numbers. Example: "0A F3 52" will become "0af352"
		/// </summary>
		/// <param name="bytes">Byte array to convert to string.</param>
		/// <returns>A string with lowercase hexadecimal numbers</returns>
		public static string ByteArrayToString(byte[] bytes) {
			if (bytes == null) return null;
			// Two characters per byte, so {10, 243, 82} becomes "0af352".
			var builder = new StringBuilder(bytes.Length * 2);
			foreach (var aByte in bytes) {
				// Always use lowercase, to make string comparison easier.
				builder.Append(aByte.ToString("x2"));
			}
			return builder.ToString().ToLowerInvariant();
		}
		
		/// <summary>
		/// Tries to parse a string of hexadecimal numbers to a byte array. Example: "0AF352" will become a byteArray with the three bytes 10, 243 and 82
		/// </summary>
		/// <param name="hexString">Input string</param>
		/// <param name="bytes">Output resulting byte array, or null of function returns false.</param>
		/// <returns>True if the input string is valid, false otherwise.</returns>
		public static bool TryParseHexString(string hexString, out byte[] bytes) {
			// An odd length such as "ABC" fails at once. An empty string passes and yields an
			// empty array with true.
			if (hexString == null || hexString.Length % 2 != 0) {
				bytes = null;
				return false;
			}
			bytes = new byte[hexString.Length / 2];
			for (int i = 0; i < bytes.Length; i++) {
				// Each pair is parsed on its own, in upper or lower case. A non-hex pair such as
				// "G1" sets bytes to null and returns false, so callers never see a partly filled
				// array.
				string hex = hexString.Substring(i * 2, 2);
				byte b;
				if (!byte.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b)) {
					bytes = null;
					return false;
				}
				bytes[i] = b;
			}
			return true;
		}

		/// <summary>
		/// Tries to parse a string of hexadecimal numbers to a byte array. Example: "0AF352" will become a byteArray with the three bytes 10, 243 and 82
		/// </summary>
		/// <param name="hexString">Input string</param>
		/// <returns>A byte array if the input string is valid, null otherwise.</returns>
		public static byte[] ParseHexString(string hexString) {
			byte[] bytes;
			// Failure becomes a null result, which callers cannot tell apart from the result for a
			// null input.
			return TryParseHexString(hexString, out bytes) ? bytes : null;
		}
		
	}
}
