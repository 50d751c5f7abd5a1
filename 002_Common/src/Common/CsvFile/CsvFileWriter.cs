/*
 * Turns each CsvRow into one comma-separated line, records that text on the row, and writes it
 * through the inherited StreamWriter.
 */
using System.IO;
using System.Text;

namespace Common.CsvFile{
	public class CsvFileWriter: StreamWriter {
		public CsvFileWriter(Stream stream): base(stream) { }
		public CsvFileWriter(string filename, bool append = true): base(filename, append) { }
		public CsvFileWriter(string filename): base(filename) { }
		public void WriteRow(CsvRow row) {
			StringBuilder builder = new StringBuilder();
			bool firstColumn = true;
			for (int i = 0; i < row.Count; i++) {
				string value = row[i];
				if (!firstColumn) { builder.Append(','); }
				// A field holding a quote or comma is wrapped in quotes, with inner quotes
				// doubled, so a,"b becomes "a,""b".
				if (value.IndexOfAny(new char[] { '"', ',', '\r', '\n' }) != -1) {
					builder.AppendFormat("\"{0}\"", value.Replace("\"", "\"\""));
				} else {
					builder.Append(value);
				}
				firstColumn = false;
			}
			row.LineText = builder.ToString();
			WriteLine(row.LineText);
		}
	}
}
