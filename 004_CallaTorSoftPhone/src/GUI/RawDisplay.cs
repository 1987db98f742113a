/*
 * Holds display text as six rows of exactly 16 characters, starting as spaces. Write overlays text
 * onto one row from a given column and drops anything past column 15; readers get each whole row
 * as a string.
 */
using System;
using System.Text;

namespace CallaTor.SoftPhone.GUI {

	/// <summary>
	/// Every row keeps exactly 16 characters; SetNewContent rejects any other length.
	/// </summary>
	public class RawRow {
		protected string text;

		public void SetNewContent(string sixteenCharString) {
			if (sixteenCharString.Length == 16)
				this.text = sixteenCharString;
			else
				throw new ArgumentOutOfRangeException("RawRow", sixteenCharString.Length, "Length must be 16.");
		}

		public static implicit operator string(RawRow r) {
			return r.text;
		}

		public RawRow( ) {
			this.text = new string(' ', 16);
		}

		public RawRow(string s) {
			this.SetNewContent(s);
		}

		public override string ToString() {
			return this.text;
		}
	}

	public class RawDisplay {
		protected RawRow[] allRows;

		public string Row0 {
			get {
				return this.allRows[0];
			}
		}

		public string Row1 {
			get {
				return this.allRows[1];
			}
		}

		public string Row2 {
			get {
				return this.allRows[2];
			}
		}

		public string Row3 {
			get {
				return this.allRows[3];
			}
		}

		public string Row4 {
			get {
				return this.allRows[4];
			}
		}

		public string Row5 {
			get {
				return this.allRows[5];
			}
		}

		public RawDisplay() {
			this.allRows = new RawRow[6] {
				new RawRow( ), new RawRow( ), new RawRow( ), new RawRow( ), new RawRow( ), new RawRow( ) };
		}

		public void Write(string text, int rowNum, int colNum) {
			if (rowNum<0 || rowNum>5) {
				throw new ArgumentOutOfRangeException("rowNum", rowNum, "Allowed Range: 0 through 5.");
			}
			if (colNum<0 || colNum>15) {
				throw new ArgumentOutOfRangeException("colNum", colNum, "Allowed Range: 0 through 15.");
			}

			// The implicit conversion turns the row into its 16-character string to copy from.
			StringBuilder workingcopy = new StringBuilder( this.allRows[rowNum] );

			// Text beyond column 15 is dropped: "HELLO" at column 13 writes only "HEL". Empty text
			// leaves the row unchanged.
			for (int i=0; i<text.Length && i+colNum<16; i++)
				workingcopy[i+colNum] = text[i];
			
			this.allRows[rowNum].SetNewContent( workingcopy.ToString() );
		}

		/// <summary>
		/// Replaces each row with a fresh row of 16 spaces.
		/// </summary>
		public void Clear() {
			for (int i=0; i<allRows.Length; i++)
				allRows[i] = new RawRow();
		}
	}
}
