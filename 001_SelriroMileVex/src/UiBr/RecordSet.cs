/*
 * In-memory table whose columns are FldGrd entries and whose rows are object arrays, browsed with
 * a cursor index. Open must run first to create the row list, and columns must be added before
 * AddNew, since each new row is sized to the column count at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selriro.MileVex.UiBr
{
    public class RecordSet
    {
        private List<object[]> mcoRows;
        private List<FldGrd> mcoFldGrds;
        private int mivnumIdx;

        public RecordSet()
        {
        }

        public bool ivblnBOF
        {
            get { return mivnumIdx == 0; }
        }

        public bool ivblnEOF
        {
            get {
                if (mcoRows == null)
                    return true;
                else
                    return mivnumIdx >= mcoRows.Count(); }
        }

        public int ivnumRecordCount
        {
            get { if (mcoRows == null) return 0; else return mcoRows.Count(); }
        }

        public object[] ioCurrRow
        {
            get
            {
                return mcoRows[mivnumIdx];
            }
        }

        /// <summary>
        /// Creates an empty column list on first read, so it never returns null.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<FldGrd> coFldGrds
        {
            get {
                if (mcoFldGrds == null) mcoFldGrds = new List<FldGrd>();
                return mcoFldGrds.AsReadOnly(); }
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<object[]> coRows
        {
            get
            {
                if (mcoRows == null) mcoRows = new List<object[]>();
                return mcoRows.AsReadOnly();
            }
        }

        public void AddFldGrd(FldGrd vioFldGrd)
        {
            if (mcoFldGrds == null) mcoFldGrds = new List<FldGrd>();
            mcoFldGrds.Add(vioFldGrd);
        }
        /// <summary>
        /// Discards any previous rows; the cursor starts at -1, where ivblnBOF is still false.
        /// </summary>
        public void Open()
        {
            mcoRows = new List<object[]>();
            mivnumIdx = -1;
        }

        /// <summary>
        /// Appends an empty row and moves the cursor onto it, so the caller then fills ioCurrRow by
        /// column index.
        /// </summary>
        public void AddNew()
        {
            mcoRows.Add(new object[mcoFldGrds.Count]);
            mivnumIdx = mcoRows.Count - 1;
        }

        public void MoveFirst()
        {
            mivnumIdx = 0;
        }
        /// <summary>
        /// No bounds check; callers loop until ivblnEOF, which turns true once the index reaches
        /// the row count.
        /// </summary>
        public void MoveNext()
        {
            mivnumIdx++;

        }
    }
}
