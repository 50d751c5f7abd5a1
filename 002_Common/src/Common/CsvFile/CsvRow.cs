/*
 * A row of field strings; LineText keeps the line WriteRow last produced.
 */
using System.Collections.Generic;

namespace Common.CsvFile {
	public class CsvRow: List<string>
    {
        public CsvRow() : base() { }
		public CsvRow(int capacity) : base(capacity) { }
        public string LineText { get; set; }
    }
}
