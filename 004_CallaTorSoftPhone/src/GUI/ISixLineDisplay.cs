/*
 * Splits a six-line display into a read-only view and a writable interface. The view exposes two
 * text lines and four choices per side; the writable interface adds screen clearing and positioned
 * writes.
 */
using System;

namespace CallaTor.SoftPhone.GUI
{
    /// <summary>
    /// Summary description for ISixLineDisplay.
    /// </summary>
    public interface ISixLineDisplay : ISixLineDisplayView
    {
        void ClearScreen();
        // use rows 1 - 6.
        // colNum is a 0-indexed column number within the row.
        void Write(string text, int rowNum, int colNum);
    }

    /// <summary>
    /// Summary description for ISixLineDisplayView.
    /// </summary>
    public interface ISixLineDisplayView
    {
        string Line1 { get; }
        string Line2 { get; }
        string LHSChoice1 { get; }
        string LHSChoice2 { get; }
        string LHSChoice3 { get; }
        string LHSChoice4 { get; }
        string RHSChoice1 { get; }
        string RHSChoice2 { get; }
        string RHSChoice3 { get; }
        string RHSChoice4 { get; }

        /// <summary>
        /// Only the two lines raise change events; the choice strings have none, so readers must
        /// poll them.
        /// </summary>
        event EventHandler Line1Changed;
        event EventHandler Line2Changed;
    }
}
