/*
 * Exports tabular data to Excel workbooks with EPPlus and offers helpers for Excel column letters
 * and colours. Either ConstruirRst overload first turns a grid or a list of items into a
 * RecordSet, and the RecordSets go into GenerarXLS. GenerarXLS writes one worksheet per dictionary
 * entry, with a header block, a caption row and then the recordsets side by side, and returns the
 * path of the .xlsx file it saves in the temp folder. cvstrFltDataDeFlts builds the filter
 * dictionary that GenerarXLS prints in the header. The only state kept between calls is the cached
 * answer of ivblnXlsInstalado.
 */
using Selriro.ZalsaVik.Resources;
using Selriro.ZalsaVik.Wpf;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Selriro.ZalsaVik {
    public static class XlsUtil {

        /// <summary>
        /// Cache for ivblnXlsInstalado: null until the first read, then true or false for the rest
        /// of the process.
        /// </summary>
        private static Nullable<bool> sivblnXlsInstalado = null;
        /// <summary>
        /// Indica si en el Sistema Operativo esta instalado o no el componente XLS ()
        /// </summary>
        public static bool ivblnXlsInstalado {
            get {
                // The check runs once, and later reads return the cached answer even if Excel is
                // installed or removed meanwhile.
                if (sivblnXlsInstalado == null) {
                    try {

                        // With throwOnError set to true, a ProgID that is not registered throws
                        // instead of returning null, and the catch below turns that into false; no
                        // Excel instance is created, only the registration is looked up.
                        Type ExcelObj = Type.GetTypeFromProgID("Excel.Application", true); //Solving Error on VS 2010 when trying to get an instance of a com object not registered, using this instead of Type.GetTypeFromProgID("Excel.Application");
                        sivblnXlsInstalado = true;
                    } catch (Exception) {

                        sivblnXlsInstalado = false;
                    }
                }
                // The cast cannot fail here because both branches above assign a value before this
                // point.
                return (bool)sivblnXlsInstalado;
            }
        }

        /// <summary>
        /// Scans the sheet from row 1 for the first row whose search column (vivnroColBusqueda,
        /// counted from 0) text, trimmed, equals vivstrABuscar trimmed. It returns the trimmed text
        /// of the result column (vivnroColResultado, counted from 0) on that row. The scan stops at
        /// the first row where the search column is empty, and the method returns null if nothing
        /// matched before that. A missing file or worksheet throws instead.
        /// </summary>
        public static object ioCellValueDeTablaXls(string vivnomXlsFile, string vivnomWS, string vivstrABuscar, int vivnroColBusqueda, int vivnroColResultado) {
            /* NROS DE COL COMIENZAN EN 0, A=0, B=01 AZ=52, BA=53, ETC */
            if (!File.Exists(vivnomXlsFile)) { throw new Exception(string.Format("File [{0}] DOES NOT EXISTS!", vivnomXlsFile)); }
            // The package is opened read-only in practice: nothing is saved, and the using block
            // disposes it on every return path, including the early return from inside the loop.
            FileInfo fi = new FileInfo(vivnomXlsFile);
            using (ExcelPackage xlse = new ExcelPackage(fi)) {
                ExcelWorksheet xlsws = xlse.Workbook.Worksheets[vivnomWS];
                if (xlsws == null) { throw new Exception(string.Format("Worksheet [{0}] not found in file [{1}]", vivnomWS, vivnomXlsFile)); }

                // EPPlus rows and columns start at 1, so the 0-based column is shifted by one, for
                // example column 0 becomes column A (index 1), and data is read from row 1 with no
                // header skipped.
                for (int fila = 1; xlsws.GetValue(fila, vivnroColBusqueda + 1) != null; fila++) {
                    if (xlsws.GetValue(fila, vivnroColBusqueda + 1).ToString().Trim() == vivstrABuscar.Trim()) {
                        // The first match wins, so duplicate keys further down the sheet are never
                        // reached.
                        return xlsws.GetValue(fila, vivnroColResultado + 1).ToString().Trim();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A null Flts gives null; otherwise the filters are taken from GetFlts and handed to the
        /// List overload, which builds the result.
        /// </summary>
        public static Dictionary<string, string> cvstrFltDataDeFlts(Flts vcoFlts) {

            if (vcoFlts != null) {

                Dictionary<string, string> lcoOutput = new Dictionary<string, string>();
                List<IFlt> lcoFlts = vcoFlts.GetFlts();
                return XlsUtil.cvstrFltDataDeFlts(lcoFlts);
            }

            return null;
        }
        /// <summary>
        /// Builds a map from each filter's ivnom to its ivstrValorCargado text, the shape
        /// GenerarXLS expects for vcvstrFltData.
        /// </summary>
        public static Dictionary<string, string> cvstrFltDataDeFlts(List<IFlt> vcoFlts) {

            // A null list gives null, while an empty list gives an empty dictionary, which
            // GenerarXLS treats as "no filters".
            if (vcoFlts != null) {

                Dictionary<string, string> lcoOutput = new Dictionary<string, string>();
                if (vcoFlts.Count > 0) {
                    foreach (IFlt lcoFlt in vcoFlts) {
                        // Dictionary.Add throws ArgumentException if two filters share the same
                        // ivnom, so names must be unique.
                        lcoOutput.Add(lcoFlt.ivnom, lcoFlt.ivstrValorCargado);
                    }
                }

                return lcoOutput;
            }

            return null;
        }

        /// <summary>
        /// Copies the visible grid into a new RecordSet: one field per included column and one
        /// record per data row, with each value converted by the kind of column it comes from.
        /// </summary>
        public static RecordSet ConstruirRst(micgrd vicgrd, List<string> vcvstrColNamesAIncluir) {

            RecordSet lcoGrd = new RecordSet();

            // Four parallel flag lists, one entry per included column, record whether a column is
            // a check box, an image, a date or a number; every branch below adds exactly one entry
            // to each, so index i in all four refers to the same column.
            List<bool> lcvblnEsBln = new List<bool>();
            List<bool> lcvblnEsImg = new List<bool>();
            List<bool> lcvblnEsDTM = new List<bool>();
            List<bool> lcvblnEsVal = new List<bool>();
            // Maps each RecordSet field position to its grid column index; for example, grid
            // columns A, B, C filtered to [C, A] give [0, 2], because columns keep grid order and
            // the order of the name list is ignored.
            List<int> lcvnroColDeAIncl = new List<int>();
            // Starts at -1 and is incremented before any filtering, so it always holds the true
            // grid index even for skipped columns.
            int lnroCol = -1;
            foreach (DataGridViewColumn lcoCol in vicgrd.Columns) {
                lnroCol++;
                // A null or empty name list means every column is exported.
                if (vcvstrColNamesAIncluir != null) {
                    if (vcvstrColNamesAIncluir.Count > 0) {
                        if (!vcvstrColNamesAIncluir.Contains(lcoCol.Name)) continue;
                    }
                }


                lcvnroColDeAIncl.Add(lnroCol);
                string lnomColumn = lcoCol.Name;
                // Strips the "micgrc" prefix for the third FldGrd argument, so "micgrcTotal"
                // becomes "Total"; the first argument still gets the full column name.
                if (lnomColumn.StartsWith("micgrc")) lnomColumn = lnomColumn.Substring("micgrc".Length);

                // Check box columns are detected by value type before image columns are tested, so
                // a bool column is always treated as a check box.
                if (typeof(bool) == lcoCol.ValueType) {
                    lcvblnEsBln.Add(true);
                    lcvblnEsImg.Add(false);
                    lcvblnEsDTM.Add(false);
                    lcvblnEsVal.Add(false);
                    lcoGrd.AddFldGrd(new FldGrd(lcoCol.Name, lcoCol.HeaderText, lnomColumn, 80, HorizontalAlignment.Center, 0));
                } else if (lcoCol is DataGridViewImageColumn) {
                    lcvblnEsImg.Add(true);
                    lcvblnEsBln.Add(false);
                    lcvblnEsDTM.Add(false);
                    lcvblnEsVal.Add(false);
                    lcoGrd.AddFldGrd(new FldGrd(lcoCol.Name, lcoCol.HeaderText, lnomColumn, 80, HorizontalAlignment.Center, 0));

                } else {
                    lcvblnEsImg.Add(false);
                    lcvblnEsBln.Add(false);
                    // The code picked from the value type only selects the flags: DateTime becomes
                    // a date, while int, short and double all become numbers whose raw value is
                    // exported; any other type is exported as text.
                    string lcodDTFld = "ivstr";
                    if (lcoCol.ValueType == typeof(DateTime)) lcodDTFld = "ivdtm";
                    else if (lcoCol.ValueType == typeof(int)) lcodDTFld = "ivnum";
                    else if (lcoCol.ValueType == typeof(short)) lcodDTFld = "ivnro";
                    else if (lcoCol.ValueType == typeof(double)) lcodDTFld = "ivval";

                    if (lcodDTFld == "ivstr") {/* TEXTO */
                        lcoGrd.AddFldGrd(new FldGrd(lcoCol.Name, lcoCol.HeaderText, lnomColumn, 200, HorizontalAlignment.Center, 0));
                        lcvblnEsDTM.Add(false);
                        lcvblnEsVal.Add(false);
                    } else {

                        if (lcodDTFld == "ivdtm") {/* Fecha */
                            lcvblnEsDTM.Add(true);
                            lcvblnEsVal.Add(false);
                        } else {
                            lcvblnEsDTM.Add(false);
                            lcvblnEsVal.Add(true);
                        }

                        try {
                            // A failure while adding the field is rethrown with the column name
                            // added, so the caller can see which column caused it.
                            lcoGrd.AddFldGrd(new FldGrd(lcoCol.Name, lcoCol.HeaderText, lnomColumn, 100, HorizontalAlignment.Center, 0));
                        } catch (Exception Ex) {
                            throw new Exception(String.Format("Error {0} adding column {1}!", Ex.Message, lcoCol.Name));
                        }
                    }
                }
            }

            // Arrays of the flags are taken once, before the row loop, and indexed by record field
            // position.
            var lcvblnGrdEsBln = lcvblnEsBln.ToArray();
            var lcvblnGrdEsImg = lcvblnEsImg.ToArray();
            var lcvblnGrdEsDTM = lcvblnEsDTM.ToArray();
            var lcvblnGrdEsVal = lcvblnEsVal.ToArray();

            // Every field is added before Open, and records are added only after it.
            lcoGrd.Open();

            DataGridViewRow lcoRow;
            // Record field recCol always reads grid column lcvnroColDeAIncl[recCol], so the record
            // layout follows the filtered column order set up above.
            for (int fila = 0; fila < vicgrd.Rows.Count; fila++) {
                lcoRow = vicgrd.Rows[fila];
                // The grid's new-row line holds no data and is not exported.
                if (lcoRow.IsNewRow) continue;
                lcoGrd.AddNew();
                for (int recCol = 0; recCol < lcvnroColDeAIncl.Count; recCol++) {
                    // Image cells export their ToolTipText instead of the picture, and DBNull when
                    // there is no text.
                    if (lcvblnGrdEsImg[recCol]) {
                        if (!string.IsNullOrEmpty(lcoRow.Cells[lcvnroColDeAIncl[recCol]].ToolTipText))
                            ((object[])lcoGrd.ioCurrRow)[recCol] = lcoRow.Cells[lcvnroColDeAIncl[recCol]].ToolTipText;
                        else
                            ((object[])lcoGrd.ioCurrRow)[recCol] = DBNull.Value;
                        continue;
                    }

                    if (lcvblnGrdEsBln[recCol]) {
                        // An unset check box is exported as unchecked.
                        ((object[])lcoGrd.ioCurrRow)[recCol] = (lcoRow.Cells[lcvnroColDeAIncl[recCol]].Value as bool?) ?? false;
                        continue;
                    }

                    // Numeric cells keep their raw Value, so Excel receives numbers rather than
                    // display text.
                    if (lcvblnGrdEsVal[recCol]) {
                        ((object[])lcoGrd.ioCurrRow)[recCol] = lcoRow.Cells[lcvnroColDeAIncl[recCol]].Value;
                        continue;
                    }

                    if (lcvblnGrdEsDTM[recCol]) {
                        // An unset cell, MinValue and MaxValue are treated as "no date". For those,
                        // the slot is left as AddNew created it.
                        DateTime ldtmValue = (lcoRow.Cells[lcvnroColDeAIncl[recCol]].Value as DateTime?) ?? DateTime.MinValue;
                        if (ldtmValue != DateTime.MinValue && ldtmValue != DateTime.MaxValue) {
                            ((object[])lcoGrd.ioCurrRow)[recCol] = ldtmValue;
                        }
                        continue;
                    }
                    ((object[])lcoGrd.ioCurrRow)[recCol] = lcoRow.Cells[lcvnroColDeAIncl[recCol]].FormattedValue;
                }
            }

            //Mover Al primer registro
            if (!lcoGrd.ivblnBOF) lcoGrd.MoveFirst();
            // The recordset is returned positioned on its first record when it has any.
            return lcoGrd;
        }

        /// <summary>
        /// Builds a RecordSet from a list of items: the given FldGrds become its fields in list
        /// order, and each item becomes one record.
        /// </summary>
        public static RecordSet ConstruirRst(IEnumerable<IVSelItem> vcoVs, List<FldGrd> vcoFldGrds) {
            RecordSet lcoGrd = new RecordSet();
            List<string> lcoClvColsDeFldGrds = new List<string>();
            //Construyo los FldGrd en Función de los aciertos de Validación o de los criterios de busqueda

            for (int ijFldGrd = vcoFldGrds.Count, i = 0; i < ijFldGrd; i++) {
                lcoGrd.AddFldGrd(vcoFldGrds[i]);
            }

            // Fields are added before Open and records after it, the same order as the grid
            // overload.
            lcoGrd.Open();

            // Field i of each record is filled by indexing the item with the ivcodFldEnDV of the
            // i-th FldGrd, so values line up with the fields by position.
            foreach (IVSelItem ioVal in vcoVs) {
                lcoGrd.AddNew();
                int lcol = 0;
                foreach (FldGrd lcoFlg in vcoFldGrds) {
                    ((object[])lcoGrd.ioCurrRow)[lcol++] = ioVal[lcoFlg.ivcodFldEnDV];
                }
            }

            lcoGrd.MoveFirst();
            return lcoGrd;
        }

        /// <param name="vcvstrFltData">Diccionario key: nombre del Filtro o campo de bsc => value es el valor del filtro en string</param>

        public static string GenerarXLS(Dictionary<string, Tuple<RecordSet[], XlsUtilOpciones>> vcoRsts, Dictionary<string, string> vcvstrFltData, bool vivblnModoSilencioso) {

            // The temp file name is reused with ".xlsx" appended, which gives the workbook a
            // unique path in the temp folder; GetTempFileName itself also creates an empty file
            // under the name without the suffix.
            string lnomFileTemp = Path.GetTempFileName() + ".xlsx";
            try {
                // The user name is read from lcoPrincipal for the header and for comment authors,
                // so the thread principal must implement ICyladorPrincipal.
                ICyladorPrincipal lcoPrincipal = Thread.CurrentPrincipal as ICyladorPrincipal;

                // Every worksheet is built in this single in-memory package, and nothing reaches
                // disk until SaveAs below.
                using (ExcelPackage lcoEp = new ExcelPackage()) {

                    // The current thread's culture decides the date and time formats applied to
                    // date columns further down.
                    DateTimeFormatInfo ldtfmt = Thread.CurrentThread.CurrentCulture.DateTimeFormat;

                    // Each dictionary key becomes a worksheet name; the value pairs the recordsets
                    // shown side by side on that sheet (Item1) with its options (Item2).
                    foreach (var lcoKeyPaginaRsts in vcoRsts) {

                        //============================
                        //CREAR WS
                        //============================

                        ExcelWorksheet lcoXlsWs = lcoEp.Workbook.Worksheets.Add(lcoKeyPaginaRsts.Key);
                        XlsUtilOpciones lvarOpciones = lcoKeyPaginaRsts.Value.Item2;
                        List<RecordSet> lcorst = new List<RecordSet>(lcoKeyPaginaRsts.Value.Item1);

                        // Column 1 (A) is the left edge of everything on the sheet, and all column
                        // offsets below are added to it.
                        int lcol = 1;

                        //============================
                        //CONSTRUIR ENCABEZADO
                        //============================

                        ColorPattern lcoClrPtrn = ColorPattern.GetColorPattern();
                        Color lnomXlsRGBColorColumnasBG, lnomXlsRGBColorColumnasFG;

                        // With the colour pattern option, the whole sheet gets the pattern's form
                        // colours and the caption row uses the data panel colours; without it the
                        // caption row is white text on blue.
                        if (lvarOpciones.ivblnUsarColorPattern) {

                            lnomXlsRGBColorColumnasBG = lcoClrPtrn.ioClrBGDataPanel;
                            lnomXlsRGBColorColumnasFG = lcoClrPtrn.ioClrFGDataPanel;

                            lcoXlsWs.Cells.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            lcoXlsWs.Cells.Style.Fill.BackgroundColor.SetColor(lcoClrPtrn.ioClrBGFormYBGInputDataBox);
                            lcoXlsWs.Cells.Style.Font.Color.SetColor(lcoClrPtrn.ioClrFGTitleYInputDataBox);

                        } else {
                            lnomXlsRGBColorColumnasBG = Color.Blue;
                            lnomXlsRGBColorColumnasFG = Color.White;
                        }
                        lcoXlsWs.Cells.Style.Font.Name = "Segoe UI";


                        //Title
                        int lcoRing = 1;
                        Thread.Sleep(50);
                        ExcelRange lcoCell = lcoXlsWs.Cells[lcoRing, lcol];
                        lcoCell.Style.Font.Size = 24;
                        lcoCell.Style.Font.Bold = true;
                        lcoCell.Value = "SPAC: " + lvarOpciones.ivstrTitulo;
                        lcoRing++;

                        lcoCell = lcoXlsWs.Cells[lcoRing, lcol];
                        lcoCell.Style.Font.Size = 9;
                        lcoCell.Value = GlosarioToolsUi.UiBr_xls_SolicitadoPor;

                        lcoCell = lcoXlsWs.Cells[lcoRing, lcol + 1];
                        lcoCell.Style.Font.Size = 10;
                        lcoCell.Style.Font.Bold = true;
                        lcoCell.Value = lcoPrincipal.ivnomUsua;
                        lcoRing++;

                        lcoCell = lcoXlsWs.Cells[lcoRing, lcol];
                        lcoCell.Style.Font.Size = 9;
                        lcoCell.Value = GlosarioToolsUi.UiBr_xls_FechaEmision;

                        lcoCell = lcoXlsWs.Cells[lcoRing, lcol + 1];
                        lcoCell.Style.Font.Size = 10;
                        lcoCell.Style.Font.Bold = true;
                        // The date is written as text in the current culture's default format, not
                        // as an Excel date value.
                        lcoCell.Value = DateTime.Now.ToString();
                        lcoCell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;


                        // The note row is added only when ivobsAdicional has text, and it moves
                        // every later row down by one.
                        if (!string.IsNullOrEmpty(lvarOpciones.ivobsAdicional)) {
                            lcoRing++;

                            lcoCell = lcoXlsWs.Cells[lcoRing, lcol];
                            lcoCell.Style.Font.Size = 9;
                            lcoCell.Value = GlosarioToolsUi.UiBr_xls_Nota;

                            lcoCell = lcoXlsWs.Cells[lcoRing, lcol + 1];
                            lcoCell.Style.Font.Size = 10;
                            lcoCell.Style.Font.Bold = true;
                            lcoCell.Style.WrapText = true;
                            lcoCell.Value = lvarOpciones.ivobsAdicional;
                            lcoCell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;

                        }

                        //Añadir los  filtros
                        if (vcvstrFltData != null) {
                            if (vcvstrFltData.Count > 0) {
                                // The filter label sits on the first filter row, and each filter
                                // then takes one row in column B as "name: value".
                                lcoRing++;

                                lcoCell = lcoXlsWs.Cells[lcoRing, lcol];
                                lcoCell.Style.Font.Size = 9;
                                lcoCell.Value = GlosarioToolsUi.UiBr_xls_Filtros;

                                foreach (var Item in vcvstrFltData) {
                                    lcoCell = lcoXlsWs.Cells[lcoRing, lcol + 1];
                                    lcoCell.Style.Font.Size = 9;
                                    lcoCell.Style.Font.Bold = true;
                                    lcoCell.Value = Item.Key + ": " + Item.Value;
                                    lcoRing++;
                                }
                            }
                        }

                        // Leaves a gap after the header: without a note, two filters make the last
                        // filter row 5 and the cursor 6 after the loop, so the cursor becomes 10;
                        // captions then go on row 9 (lcoRing - 1) and data starts on row 10.
                        lcoRing += 4; //+ 4  para que empieze desp del encabezado

                        //============================
                        //CONSTRUIR CABECERA
                        //============================
                        //en el Primer Paso cálculo el ancho de la cabecera (vcol )                
                        int lnroColsRst1, lnroAncho;
                        string lcledData;

                        lnroColsRst1 = 0; lnroAncho = 0; lcledData = null;
                        // The fields of all recordsets on the sheet are joined in order, so sheet
                        // column i (counted from 0) always belongs to lFldGrds[i].
                        List<FldGrd> lFldGrds = new List<FldGrd>();
                        foreach (RecordSet rs in lcoKeyPaginaRsts.Value.Item1) {
                            lFldGrds.AddRange(rs.coFldGrds);
                        }
                        lnroColsRst1 = lFldGrds.Count;

                        for (int lcolWs = 0; lcolWs < lnroColsRst1; lcolWs++) {

                            ExcelColumn lcoFldWs = lcoXlsWs.Column(lcolWs + lcol);
                            FldGrd lcoFldGrd = lFldGrds[lcolWs];
                            lnroAncho = lcoFldGrd.ivnroAnchoEnPixels;
                            lcledData = lcoFldGrd.ivnomCaption;

                            //Columnas Ocultas
                            if (lnroAncho < 1) {
                                lcoFldWs.Hidden = true;
                            } else {
                                if ((lnroAncho / 5) > Convert.ToInt32(lcoFldWs.Width))
                                    lcoFldWs.Width = lnroAncho / 5; //1 Pixel = 1/5 unit of Excel 2002 XLS Width
                            }
                            lcoCell = lcoXlsWs.Cells[lcoRing - 1, lcolWs + lcol];

                            lcoCell.Style.Font.Bold = true;
                            lcoCell.Value = lcledData;

                        }

                        // Caption colours are either one band across all columns or one band per
                        // recordset, where the first recordset uses the base colours and recordset
                        // k (k of at least 1) uses aoClrAdicionals[k - 1] with a contrasting font;
                        // that list therefore needs at least one entry fewer than there are
                        // recordsets.
                        if (!lvarOpciones.ivblnColorDeTituloPorRS) {
                            lcoCell = lcoXlsWs.Cells[lcoRing - 1, lcol, lcoRing - 1, lcol + lnroColsRst1 - 1];
                            lcoCell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                            lcoCell.Style.Fill.BackgroundColor.SetColor(lnomXlsRGBColorColumnasBG);
                            lcoCell.Style.Font.Color.SetColor(lnomXlsRGBColorColumnasFG);
                            lcoCell.Style.Font.Size = 10;
                            lcoCell.Style.WrapText = true;
                            lcoCell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                            lcoCell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;


                        } else {

                            int lnumCol = lcol;

                            for (int lijRecordSet = 0; lijRecordSet < lcorst.Count; lijRecordSet++) {
                                RecordSet lRecordSet = lcorst[lijRecordSet];
                                // Each band spans exactly its recordset's field count, for example
                                // recordsets with 3 and 2 fields colour columns 1-3 and 4-5.
                                int lendCol = lnumCol + lRecordSet.coFldGrds.Count - 1;
                                lcoCell = lcoXlsWs.Cells[lcoRing - 1, lnumCol, lcoRing - 1, lendCol];
                                lcoCell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                if (lijRecordSet == 0) { //Sí es el primer RS uso los colores definidos
                                    lcoCell.Style.Fill.BackgroundColor.SetColor(lnomXlsRGBColorColumnasBG);
                                    lcoCell.Style.Font.Color.SetColor(lnomXlsRGBColorColumnasFG);
                                } else { /* si no uso los adicionales */

                                    System.Windows.Media.Color lBGClr = ColorSchema.Instancia.aoClrAdicionals[lijRecordSet - 1].ioClr;
                                    lnomXlsRGBColorColumnasBG = System.Drawing.Color.FromArgb(lBGClr.A, lBGClr.R, lBGClr.G, lBGClr.B);

                                    lBGClr = ColorSchema.Instancia.ioClrContrastandoCon(lBGClr, true);
                                    lnomXlsRGBColorColumnasFG = System.Drawing.Color.FromArgb(lBGClr.A, lBGClr.R, lBGClr.G, lBGClr.B);

                                    lcoCell.Style.Fill.BackgroundColor.SetColor(lnomXlsRGBColorColumnasBG);
                                    lcoCell.Style.Font.Color.SetColor(lnomXlsRGBColorColumnasFG);
                                }

                                lcoCell.Style.Font.Size = 10;
                                lcoCell.Style.WrapText = true;
                                lcoCell.Style.VerticalAlignment = ExcelVerticalAlignment.Center;
                                lcoCell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;

                                lnumCol = lendCol + 1;
                            }
                        }

                        //colores propios de la fila segun la info de el grid                       
                        for (int lcolWs = 0; lcolWs < lnroColsRst1; lcolWs++) {
                            if (lFldGrds != null) {
                                FldGrd lcoFldGrd = lFldGrds[lcolWs];
                                if (lcoFldGrd.ioClr != null) {
                                    lcoCell = lcoXlsWs.Cells[lcoRing - 1, lcol + lcolWs, lcoRing - 1, lcol + lcolWs];
                                    lcoCell.Style.Fill.PatternType = ExcelFillStyle.Solid;

                                    Color lBGClr;
                                    System.Windows.Media.Color lcoBGClr = lcoFldGrd.ioClr.Value;
                                    lBGClr = System.Drawing.Color.FromArgb(lcoBGClr.A, lcoBGClr.R, lcoBGClr.G, lcoBGClr.B);
                                    lcoBGClr = ColorSchema.Instancia.ioClrContrastandoCon(lcoBGClr, true);
                                    Color lFGClr = System.Drawing.Color.FromArgb(lcoBGClr.A, lcoBGClr.R, lcoBGClr.G, lcoBGClr.B);


                                    lcoCell.Style.Fill.BackgroundColor.SetColor(lBGClr);
                                    lcoCell.Style.Font.Color.SetColor(lFGClr);
                                }
                            }
                        }

                        //============================
                        //CONSTRUIR GRILLA
                        //============================
                        int lcolRstRecord = lcol;

                        int lnroColRojoFocus = lvarOpciones.ivnroColBlnFilaRoja;
                        // Without replicas, each record of each recordset goes on one sheet row
                        // starting at the first data row.
                        if (lvarOpciones.avnroReplicasPorFila == null) {
                            for (int lijRst = 0; lijRst < lcorst.Count; lijRst++) {


                                RecordSet lrsTemp = lcorst[lijRst];
                                int liniRing = lcoRing;

                                if (!lrsTemp.ivblnBOF) {
                                    lrsTemp.MoveFirst();
                                }

                                while (!lrsTemp.ivblnEOF) {
                                    int lnumColTemp = lcolRstRecord;
                                    int lnroFldInRst = 0;
                                    foreach (FldGrd fldGrd in lrsTemp.coFldGrds) { //* PBM con vb6::   .Fields!ivcodFldEnDV   -> así que reemplazé con foreach row.items as cell(i)

                                        // Stops writing the record when its value array is shorter
                                        // than the field list, so extra fields leave their cells
                                        // empty.
                                        if (!((lrsTemp.ioCurrRow as object[]).Length > lnroFldInRst)) break;

                                        lcoCell = lcoXlsWs.Cells[liniRing, lnumColTemp++];
                                        if ((lrsTemp.ioCurrRow as object[])[lnroFldInRst] != null) {
                                            try {
                                                // Booleans become CharSym.Char254 or Char168 text;
                                                // the formatting pass later sets such columns in
                                                // Wingdings when their field code has "bln" at
                                                // positions 2 to 4.
                                                if ((lrsTemp.ioCurrRow as object[])[lnroFldInRst] is bool) {
                                                    if ((bool)((object[])lrsTemp.ioCurrRow)[lnroFldInRst]) {
                                                        lcoCell.Value = CharSym.Char254.ToString();/* 'thick check */
                                                    } else {
                                                        lcoCell.Value = CharSym.Char168.ToString(); /* '¨ */
                                                    }
                                                } else if ((lrsTemp.ioCurrRow as object[])[lnroFldInRst] is DateTime) {
                                                    // For a field code with "dtu" at positions 2 to 4
                                                    // the value is converted with ToLocalTime before
                                                    // writing; other dates are written unchanged.
                                                    if (fldGrd.ivcodFldEnDV.Substring(2, 3) == "dtu") {
                                                        lcoCell.Value = ((DateTime)(lrsTemp.ioCurrRow as object[])[lnroFldInRst]).ToLocalTime();
                                                    } else
                                                        lcoCell.Value = (lrsTemp.ioCurrRow as object[])[lnroFldInRst];
                                                } else {
                                                    lcoCell.Value = (lrsTemp.ioCurrRow as object[])[lnroFldInRst];
                                                }

                                            } catch (Exception Ex) {
                                                // A failure on one cell is shown in a message box
                                                // and that cell stays empty, while the export
                                                // continues with the next field.
                                                MessageBox.Show(Ex.ToString());
                                            }
                                        }
                                        lnroFldInRst += 1;
                                    }

                                    //reignouar la fila entera si sí es 
                                    if (lvarOpciones.ivnroColBlnFilaRoja > -1 && lijRst == 0) {
                                        if ((bool)(lrsTemp.ioCurrRow as object[])[lvarOpciones.ivnroColBlnFilaRoja]) {
                                            lcoCell = lcoXlsWs.Cells[liniRing, lcol, liniRing, lcol + lnroColsRst1 - 1];
                                            lcoCell.Style.Font.Color.SetColor(Color.White);
                                            lcoCell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                            lcoCell.Style.Fill.BackgroundColor.SetColor(Color.Red);

                                        }
                                    }

                                    lrsTemp.MoveNext();
                                    liniRing += 1;
                                }
                                lcolRstRecord += lrsTemp.coFldGrds.Count;
                            }
                        } else {

                            // In replica mode each record is written avnroReplicasPorFila[i] times
                            // on consecutive rows, where i is the record index, except in the last
                            // recordset, which writes one row per record.
                            for (int lijRst = 0; lijRst < lcorst.Count; lijRst++) {

                                RecordSet lrsTemp = lcorst[lijRst];
                                int liniRing = lcoRing;
                                int liFilaEnWS = liniRing;

                                if (!lrsTemp.ivblnBOF) {
                                    lrsTemp.MoveFirst();
                                }

                                while (!lrsTemp.ivblnEOF) {

                                    int lreplicasDeFila = 1;

                                    if (lijRst != lcorst.Count -1) { //sí es el último RS no se replica, está solo para dar color, en teoría debería ser del mismo ancho que los RST anteriores
                                        // (liniRing - lcoRing) is the record index, because
                                        // liniRing moves by one per record while liFilaEnWS moves
                                        // by one per written row; for example replicas [2, 1, 3]
                                        // put record 0 on offsets 0-1, record 1 on offset 2 and
                                        // record 2 on offsets 3-5.
                                        lreplicasDeFila = lvarOpciones.avnroReplicasPorFila[(liniRing - lcoRing)];
                                    } 


                                    for (int nroReplica = 0; nroReplica < lreplicasDeFila; nroReplica++) {

                                        int lnumColTemp = lcolRstRecord;
                                        int lnroFldInRst = 0;
                                        foreach (FldGrd fldGrd in lrsTemp.coFldGrds) { //* PBM con vb6::   .Fields!ivcodFldEnDV   -> así que reemplazé con foreach row.items as cell(i)

                                            /* Lo ideal sería que Validaciones siempre preserve el Nombre del Campo de la GRD a la que hace REF
                                              PERO: En este Trabajo que es el caso de uso más rudimentario, estoy usando la posición de la columna 
                                             * enlugar del nombrede la columna para saber de cuál segmento de la RS pide el valor           
                                            */

                                            lcoCell = lcoXlsWs.Cells[liFilaEnWS, lnumColTemp++];
                                            if ((lrsTemp.ioCurrRow as object[])[lnroFldInRst] != null) {
                                                try {
                                                    // This branch handles booleans the same way but has
                                                    // no "dtu" case, so dates are written as stored.
                                                    if ((lrsTemp.ioCurrRow as object[])[lnroFldInRst] is bool) {
                                                        if ((bool)((object[])lrsTemp.ioCurrRow)[lnroFldInRst]) {
                                                            lcoCell.Value = CharSym.Char254.ToString();/* 'thick check */
                                                        } else {
                                                            lcoCell.Value = CharSym.Char168.ToString(); /* '¨ */
                                                        }
                                                    } else {
                                                        lcoCell.Value = (lrsTemp.ioCurrRow as object[])[lnroFldInRst];
                                                    }

                                                } catch (Exception Ex) {
                                                    MessageBox.Show(Ex.ToString());
                                                }
                                            }
                                            lnroFldInRst += 1;
                                        }

                                        //reignouar la fila entera si sí es 
                                        if (lvarOpciones.ivnroColBlnFilaRoja > -1 && lijRst == 0) {
                                            // Here the flag column is compared as text with
                                            // CharSym.Char254 rather than cast to bool, and each
                                            // replica row of a flagged record is highlighted.
                                            if ((lrsTemp.ioCurrRow as object[])[lvarOpciones.ivnroColBlnFilaRoja].ToString() == CharSym.Char254.ToString()) {
                                                lcoCell = lcoXlsWs.Cells[liFilaEnWS, lcol, liFilaEnWS, lcol + lnroColsRst1 - 1];
                                                lcoCell.Style.Font.Color.SetColor(Color.White);
                                                lcoCell.Style.Fill.PatternType = ExcelFillStyle.Solid;
                                                lcoCell.Style.Fill.BackgroundColor.SetColor(Color.Red);
                                            }
                                        }

                                        liFilaEnWS += 1;

                                    }

                                    lrsTemp.MoveNext();
                                    liniRing += 1;
                                }
                                lcolRstRecord += lrsTemp.coFldGrds.Count;
                            }
                        }

                        //Darles formato
                        lcoCell = lcoXlsWs.Cells[lcoRing - 1, lcol, (lcoRing + lcorst[lcorst.Count - 1].ivnumRecordCount - 1), lcol + lnroColsRst1 - 1];
                        lcoCell.Style.Border.BorderAround(ExcelBorderStyle.Thick);
                        for (int i = 0; i < lnroColsRst1; i++) {
                            // Per-column formats cover the same data rows, but at least one row
                            // even when the last recordset is empty.
                            lcoCell = lcoXlsWs.Cells[lcoRing, i + lcol, (lcoRing + (lcorst[lcorst.Count - 1].ivnumRecordCount > 0 ? lcorst[lcorst.Count - 1].ivnumRecordCount : 1) - 1), (i + lcol)];
                            FldGrd lcoFldGrd = lFldGrds[i];
                            // Only Left, Center and Right are mapped, and any other alignment
                            // keeps the sheet default.
                            switch (lcoFldGrd.ieAlignment) {
                                case HorizontalAlignment.Center:
                                    lcoCell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                                    break;
                                case HorizontalAlignment.Left:
                                    lcoCell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Left;
                                    break;
                                case HorizontalAlignment.Right:
                                    lcoCell.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                                    break;
                            }
                            // Field codes shorter than 5 characters get no format, because the
                            // type tag is read from characters 2 to 4.
                            if (lcoFldGrd.ivcodFldEnDV.Length >= 5) {
                                if (lcoFldGrd.ivcodFldEnDV.Substring(2, 3) == "bln") {
                                    lcoCell.Style.Font.Name = "Wingdings";
                                    lcoCell.Style.Font.Size = 12;
                                } else if (lcoFldGrd.ivcodFldEnDV.Substring(2, 3) == "dtm" || lcoFldGrd.ivcodFldEnDV.Substring(2, 3) == "dtu") {

                                    // Short date plus short time with "tt" replaced by Excel's
                                    // AM/PM token, for example "M/d/yyyy h:mm tt" becomes
                                    // "M/d/yyyy h:mm AM/PM".
                                    String lvblnCustomDTF = ldtfmt.ShortDatePattern + " " + ldtfmt.ShortTimePattern.Replace("tt", "AM/PM");
                                    try {
                                        lcoCell.Style.Numberformat.Format = lvblnCustomDTF;
                                    } catch (Exception Ex) {
                                        MessageBox.Show(string.Format(GlosarioToolsUi.BrSeProdujoError, string.Format("[dtm:{0}] {1}", lvblnCustomDTF, Ex.Message)));
                                    }

                                } else if (lcoFldGrd.ivcodFldEnDV.Substring(2, 3) == "tmd") {

                                    // "tmd" fields show the culture's short date only, without the
                                    // time.
                                    String lvblnCustomDTF = ldtfmt.ShortDatePattern;
                                    try {
                                        lcoCell.Style.Numberformat.Format = lvblnCustomDTF;
                                    } catch (Exception Ex) {
                                        MessageBox.Show(string.Format(GlosarioToolsUi.BrSeProdujoError, string.Format("[dtm:{0}] {1}", lvblnCustomDTF, Ex.Message)));
                                    }

                                } else if (lcoFldGrd.ivcodFldEnDV.Substring(2, 3) == "val") {
                                    // The decimal count builds the format: 3 gives "0.000", 0
                                    // gives "0", and any negative value falls back to two
                                    // decimals.
                                    int lnroDecs = lcoFldGrd.ivnroDecimales;
                                    if (lnroDecs > -1) {
                                        StringBuilder cargador = new StringBuilder();
                                        cargador.Append("0");
                                        if (lnroDecs > 0) cargador.Append(".");
                                        for (int j = 0; j < lnroDecs; j++) cargador.Append("0");
                                        lcoCell.Style.Numberformat.Format = cargador.ToString();
                                    } else {
                                        lcoCell.Style.Numberformat.Format = "0.00"; // Nro con 2 Dec Fijos!!!
                                    }
                                } else if (lcoFldGrd.ivcodFldEnDV.Substring(2, 3) == "num") {
                                    lcoCell.Style.Numberformat.Format = "0";
                                }

                            }
                        }

                        // Comment keys are "column-row", both counted from 0, relative to column A
                        // and the first data row, so "2-0" puts the comment in column C on the
                        // first data row, with the requesting user as author.
                        if (lvarOpciones.cvstrComments != null) {
                            Thread.Sleep(100);
                            foreach (KeyValuePair<string, string> ioKeyVal in lvarOpciones.cvstrComments) {
                                string[] lcodRefCelda = ioKeyVal.Key.Split('-');
                                
                                if (lvarOpciones.avnroReplicasPorFila == null) {
                                    lcoCell = lcoXlsWs.Cells[int.Parse(lcodRefCelda[1]) + lcoRing, int.Parse(lcodRefCelda[0]) + lcol];
                                    lcoCell.AddComment(ioKeyVal.Value, lcoPrincipal.ivnomUsua);
                                }else {

                                    // In replica mode the row number is a record index, so its
                                    // sheet offset is the sum of the replica counts of earlier
                                    // records; with [2, 1, 3], key "1-2" gives offset 3 and
                                    // comments rows +3 to +5 in column B.
                                    int lnroFila = int.Parse(lcodRefCelda[1]);

                                    int lff =0; //Calculo la cant de filas en ws a raíz del nro de fila
                                    for(int lnf=0;lnf<lnroFila;lnf++) lff = lff+ lvarOpciones.avnroReplicasPorFila[lnf];

                                    for (int lreplica = 0; lreplica < lvarOpciones.avnroReplicasPorFila[lnroFila]; lreplica++) {
                                        lcoCell = lcoXlsWs.Cells[lff + lcoRing + lreplica, int.Parse(lcodRefCelda[0]) + lcol];
                                        lcoCell.AddComment(ioKeyVal.Value, lcoPrincipal.ivnomUsua);
                                    }
                                }
                            }
                        }

                        // Custom values use the same "column-row" keys and overwrite whatever the
                        // data pass wrote there; in replica mode the NotSupportedException is
                        // caught by the outer catch, so the whole export shows a message and
                        // returns null.
                        if (lvarOpciones.coCustomValues != null) {
                            Thread.Sleep(100);
                            foreach (KeyValuePair<string, object> ioKeyVal in lvarOpciones.coCustomValues) {
                                string[] lcodRefCelda = ioKeyVal.Key.Split('-');
                                
                                if (lvarOpciones.avnroReplicasPorFila == null)
                                    lcoCell = lcoXlsWs.Cells[int.Parse(lcodRefCelda[1]) + lcoRing, int.Parse(lcodRefCelda[0]) + lcol];
                                else
                                    throw new NotSupportedException();

                                lcoCell.Value = ioKeyVal.Value;
                            }
                        }

                        // Bold cells use the same addressing and the same replica-mode exception
                        // as the custom values.
                        if (lvarOpciones.cvstrCeldasEnNegrita != null) {

                            foreach (string lcodRefCelda in lvarOpciones.cvstrCeldasEnNegrita) {
                                string[] lcoCoord = lcodRefCelda.Split('-');
                                if (lvarOpciones.avnroReplicasPorFila == null)
                                    lcoCell = lcoXlsWs.Cells[int.Parse(lcoCoord[1]) + lcoRing, int.Parse(lcoCoord[0]) + lcol];
                                else
                                    throw new NotSupportedException();

                                lcoCell.Style.Font.Bold = true;

                            }
                        }

                        // Each column offset is unlocked over the data rows, measured by the last
                        // recordset's record count; unlocking only matters once the sheet is
                        // protected below.
                        if (lvarOpciones.cvnroColsReadWrite != null) {
                            foreach (int nrocol in lvarOpciones.cvnroColsReadWrite) {
                                lcoCell = lcoXlsWs.Cells[lcoRing, lcol + nrocol, (lcoRing + (lcorst[lcorst.Count - 1].ivnumRecordCount) - 1), (lcol + nrocol)];
                                lcoCell.Style.Locked = false;

                            }
                        }

                        // A null password leaves the sheet unprotected.
                        if (lvarOpciones.ivstrPwdProtection != null) {
                            lcoXlsWs.Protection.SetPassword(lvarOpciones.ivstrPwdProtection);
                            lcoXlsWs.Protection.IsProtected = true;
                        }
                    }

                    // The package is saved once, after every sheet is written.
                    FileInfo excelFile = new FileInfo(lnomFileTemp);
                    // The package is saved once, after every sheet is written, because EPPlus
                    // closes it on save.
                    lcoEp.SaveAs(excelFile);
                }
            } catch (Exception Ex) {
                // Any failure is shown to the user and gives a null result, and nothing is opened.
                MessageBox.Show(Ex.ToString());
                return null;
            }

            // Outside silent mode the saved file is passed to Process.Start to open it; either way
            // the path is returned.
            if (!vivblnModoSilencioso)
                Process.Start(lnomFileTemp);

            return lnomFileTemp;
        }



        /// <summary>
        /// Obtiene un número a partir de A=0, B=1 etc -> ivnumColDeLetraExcel(DataGridView.CurrentCellAddress.X),
        /// </summary>
        /// <param name="vivstrLetra">Columna A=0, B=1..etc, Z hasta AA=26</param>

        public static int ivnumColDeLetraExcel(string vivstrLetra) {
            //Me debe devolver un número a partir de A=0, B=1 etc
            switch (vivstrLetra.Trim().Length) {
                // One letter maps by its character code: "C" gives 67 - 65 = 2, and the ToUpper
                // call means lowercase letters work too.
                case 1:
                    return Convert.ToInt16(vivstrLetra.ToUpper()[0]) - 65;
                case 2:
                    // Two letters: "AA" gives 1 * 26 + 0 = 26, "AB" gives 27, "ZZ" gives 26 * 26 +
                    // 25 = 701.
                    return (Convert.ToInt16(vivstrLetra.ToUpper()[0]) - 64) * 26 + Convert.ToInt16(vivstrLetra.ToUpper()[1]) - 65;
                // Three letters, and any other length including empty input, return 0, the same
                // result as "A".
                case 3:
                    return 0;
                default:
                    //error nro caracteres excesivos
                    return 0;
            }
        }
        /// <summary>
        /// Turns a 0-based column number into letters, the inverse of ivnumColDeLetraExcel for one
        /// and two letters; numbers above 16300 throw OverflowException.
        /// </summary>
        public static string ivstrLetraExcel(int vivnroCol) {

            char char1, char2;
            if (vivnroCol <= 701) { //(25 + 25 * 26); 701=ZZ dos letras
                // The first letter comes from the quotient: 0 gives '@', which means a single
                // letter; 26 gives 'A' and 'A', so "AA"; 701 gives 'Z' and 'Z'.
                char1 = (char)(64 + Convert.ToInt16(vivnroCol / 26));
                char2 = (char)(65 + (vivnroCol - 26 * Convert.ToInt16(vivnroCol / 26)));
                if (char1 == '@')
                    return char2.ToString();
                else
                    return char1.ToString() + char2.ToString();

            } else if (vivnroCol <= 16300) {
                /* Columnas del estilo AAA */
                short lnroDiv, lnroMod;
                lnroMod = (short)(vivnroCol % 26);
                char2 = (char)(64 + Convert.ToInt16(lnroMod));
                // For three letters the last letter comes from the remainder and the prefix from
                // the quotient minus 1, both by recursion; 702 gives mod 0 and div 26, so "AA" +
                // "A" = "AAA".
                lnroDiv = (short)((vivnroCol - lnroMod) / 26 - 1);
                return ivstrLetraExcel(lnroDiv) + ivstrLetraExcel(lnroMod);

            } else
                throw new OverflowException();
        }

        /// <summary>
        /// Vb6, visual basic 6, por comparacion, comienza a numerar las columnas en 1
        /// </summary>
        public static string ivstrLetraExcelB1(int vivnroCol) { //Como [vb6].[object].columns.item(3) / columns.item(27) = AC
            // Shifts a 1-based number to the 0-based converter: 3 gives "C" and 27 gives "AA".
            return ivstrLetraExcel(vivnroCol - 1);
        }

        /// <summary>
        /// Excel Guarda los colores en el formato NET. Esta función convierte el Color a algo NETcomprensible
        /// </summary>
        /// <param name="vioColor">Un Color.</param>
        /// <returns>Un RGBnomformat</returns>
        public static int ivnumRGBenCOMdeColor(System.Drawing.Color vioColor) {
            // Swapping red and blue and masking off alpha gives the 0x00BBGGRR layout with red in
            // the lowest byte, for example pure red (255, 0, 0) becomes 255 and pure blue becomes
            // 0xFF0000.
            return (Color.FromArgb(vioColor.B, vioColor.G, vioColor.R).ToArgb() & 0x00ffffff);
        }

    }
}
