/*
 * Checks small helpers: conversion between Excel column letters and numbers, a lookup in a
 * worksheet, shifts from the hour, formatting of compact timestamp strings, a colour and a
 * rounded-rectangle helper, and query-string parsing. Each test stands alone. Only the worksheet
 * test touches disk, writing a temporary xlsx with EPPlus and deleting it in a finally block.
 */
using System;
using System.Drawing;
using System.IO;
using OfficeOpenXml;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik;
using Selriro.ZalsaVik.Deploy;
using Selriro.ZalsaVik.Resources;
using Xunit;

namespace Selriro.Tests.ZalsaVik
{
    public class LogicTests
    {
        [Fact]
        public void ExcelColumnLettersAndNumbersMatch()
        {
            // Column numbers count from 0: A is 0, Z is 25, AA is 26, so 27 is AB, and 702 is the
            // first three-letter column, AAA.
            Assert.Equal("AB", XlsUtil.ivstrLetraExcel(27));
            Assert.Equal("AAA", XlsUtil.ivstrLetraExcel(702));
            Assert.Equal(27, XlsUtil.ivnumColDeLetraExcel("AB"));
        }

        [Fact]
        public void CellValueIsFoundByTheSearchColumn()
        {
            string lnomXls = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (var lpkg = new ExcelPackage(new FileInfo(lnomXls)))
            {
                var lws = lpkg.Workbook.Worksheets.Add("Tabla");
                lws.Cells[1, 1].Value = "x"; lws.Cells[1, 2].Value = "P-1"; lws.Cells[1, 3].Value = "Eje";
                lws.Cells[2, 1].Value = "y"; lws.Cells[2, 2].Value = "P-2"; lws.Cells[2, 3].Value = "Rueda";
                lpkg.Save();
            }
            try
            {
                // P-2 sits in the second column of row 2, and that row's third-column value comes
                // back. A search value absent from the sheet gives null.
                Assert.Equal("Rueda", XlsUtil.ioCellValueDeTablaXls(lnomXls, "Tabla", "P-2", 1, 2));
                Assert.Null(XlsUtil.ioCellValueDeTablaXls(lnomXls, "Tabla", "P-9", 1, 2));
            }
            finally { File.Delete(lnomXls); }
        }

        [Fact]
        public void ShiftsFollowTheHourAndNightBelongsToThePreviousDay()
        {
            // Hour 5 is still night, 6 starts the morning, 14 the afternoon and 22 the night
            // again. Hour 24, outside 0 to 23, throws.
            Assert.Equal(eTurno.Noche, AuxTurno.ieTurno(5));
            Assert.Equal(eTurno.Manana, AuxTurno.ieTurno(6));
            Assert.Equal(eTurno.Tarde, AuxTurno.ieTurno(14));
            Assert.Equal(eTurno.Noche, AuxTurno.ieTurno(22));
            Assert.Throws<ApplicationException>(() => AuxTurno.ieTurno(24));
            // A ten-digit stamp ends in the hour. Hour 02 is in the night shift, so the printed
            // date is the previous day followed by the night abbreviation.
            Assert.Equal(new DateTime(2024, 3, 4).ToString("d") + " " + GlosarioToolsUi.UiBr_TurnoNocheAbrev, AuxTms.ivstrFechaTurnoDeTms("2024030502"));
            // The twelve-digit form adds minutes and prints the short date plus HH:mm. A stamp too
            // short to parse prints "-".
            Assert.Equal(new DateTime(2024, 3, 5).ToShortDateString() + " 13:12", AuxTms.ivstrFechaHoraDeTms("202403051312"));
            Assert.Equal("-", AuxTms.ivstrFechaHoraDeTms("2024030"));
        }

        [Fact]
        public void ColourHelpersGiveTheExpectedColours()
        {
            // Hue 0, saturation 1 and lightness 0.5 give pure red.
            Color lclr = Util.HSL2RGB(0, 1, 0.5);
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), lclr.ToArgb());
            // Rounding just one corner keeps the path's bounds equal to the rectangle.
            using (var lpath = Util.RoundedRect(new RectangleF(0, 0, 100, 50), 10, eCorners.TopLeft))
                Assert.Equal(new RectangleF(0, 0, 100, 50), lpath.GetBounds());
        }

        [Fact]
        public void LaunchParametersAreReadFromTheQueryString()
        {
            // Percent escapes are decoded, and a key with no "=" maps to null.
            var lcv = QueryStringHelper.ParseQueryString("?obj=Pieza%2012&modo=ver&solo");
            Assert.Equal("Pieza 12", lcv["obj"]);
            Assert.Equal("ver", lcv["modo"]);
            Assert.Null(lcv["solo"]);
            // An encoded & and = stay inside the value, so decoding happens after the string is
            // split into pairs.
            Assert.Equal("Tuerca&Arandela=M8", QueryStringHelper.ParseQueryString("?obj=Tuerca%26Arandela%3DM8")["obj"]);
            // Null input gives an empty collection.
            Assert.Empty(QueryStringHelper.ParseQueryString(null));
        }
    }
}
