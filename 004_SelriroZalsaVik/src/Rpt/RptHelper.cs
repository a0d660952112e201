/*
 * Builds printed reports on top of the Siberix report library and sends finished XPS output to a
 * printer. A static constructor creates the shared fonts, styles and text patterns once. Each
 * instance then creates one report with one A4 section, a repeating header with an optional logo
 * and company lines, and a repeating footer with the report code and, optionally, the issue time
 * and user. Callers add titles, headings, plain text, bordered tables and filter summaries through
 * the instance methods, and each of these appends to that single section in call order. Static
 * helpers convert the library's paper settings to print-system values and split observation text
 * into lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siberix.Report;
using Siberix.Report.Section;
using Siberix.Report.Text;
using Siberix.Graphics;
using System.Threading;
using Selriro.MileVex.UiBrDc;
using System.Windows;
using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Resources;
using Selriro.ZalsaVik.Properties;
using System.Printing;

namespace Selriro.ZalsaVik.Rpt
{
    /// <summary>
    /// Holds static text patterns shared by all reports and, per instance, the report being built.
    /// Create one instance per report, then call the Add and PdfAgregarFiltros methods in the order
    /// the content should appear on the page.
    /// </summary>
    public class RptHelper
    {
        /// <summary>
        /// All pattern, style, pen and brush fields stay null until the static constructor runs.
        /// They are public and static, so changing one alters the look of every report built
        /// afterwards in the process, not just the current one.
        /// </summary>
        public static Siberix.Report.Text.Pattern irtxpTitulo = null;
        public static Siberix.Report.Text.Pattern irtxpSubTitulo = null;
        public static Siberix.Report.Text.Pattern irtxpHeadFooter = null;
        public static Siberix.Report.Text.Pattern irtxpH1 = null;
        public static Siberix.Report.Text.Pattern irtxpH2 = null;
        public static Siberix.Report.Text.Pattern irtxpH3 = null;
        public static Siberix.Report.Text.Pattern irtxpFiltro = null;
        public static Siberix.Report.Text.Pattern irtxpNormal = null;
        public static Siberix.Report.Text.Pattern irtxpNormalBold = null;
        public static Siberix.Report.Text.Pattern irtxpNumEnTabla = null;
        public static Siberix.Report.Text.Pattern irtxpCodEnTabla = null;
        public static Siberix.Report.Text.Pattern irtxpNomEnTabla = null;
        public static Siberix.Report.Text.Pattern irtxpNumEnTablaChico = null;
        public static Siberix.Report.Text.Pattern irtxpTituloCampoEnTabla = null;
        public static Siberix.Graphics.Pen irpenBorderTabla = null;
        /// <summary>
        /// These two colors are set by field initializers, which run before the static constructor
        /// body. That is why the title brush built in the constructor already sees the title color.
        /// </summary>
        public static Siberix.Graphics.Color irclrBgTblHeader = new Siberix.Graphics.Color(228, 233, 235);
        public static Siberix.Graphics.Color irclrTxtTitulos = new Siberix.Graphics.Color(45, 81, 119);
        public static Siberix.Graphics.SolidColorBrush irbshTxtTitulos = null;
        public static Siberix.Report.Text.Style irstyTitulo = null;
        public static Siberix.Report.Text.Style irstySubTitulo = null;
        public static Siberix.Report.Text.Style irstyNormal10pt = null;
        public static Siberix.Report.Text.Style irstyNormal10ptBold = null;
        public static Siberix.Report.Text.Style irstyNormal08pt = null;
        public static Siberix.Report.Text.Style irstyNormal06pt = null;

        /// <summary>
        /// Translates the library's paper size and orientation enums into System.Printing values,
        /// then hands everything, including printer name, bin and copy count, unchanged to
        /// AuxPrinter.PrintXPS.
        /// </summary>
        public static void PrintXPS(string vivstrXps, string vivnomPrinter, int vivnumBin, int vivnumCopias, Siberix.Report.Preferences.Printing.PaperSize viePageSizeName, Siberix.Report.Preferences.Printing.PaperOrientation viePaperOrientation)
        {
            // Letter is the fallback: any paper size not matched below, Letter included, stays
            // NorthAmericaLetter.
            System.Printing.PageMediaSizeName lidbPageName = PageMediaSizeName.NorthAmericaLetter;

            switch (viePageSizeName)
            {
                case Siberix.Report.Preferences.Printing.PaperSize.A3:
                    lidbPageName = PageMediaSizeName.ISOA3;
                    break;
                case Siberix.Report.Preferences.Printing.PaperSize.A4:
                    lidbPageName = PageMediaSizeName.ISOA4;
                    break;
                case Siberix.Report.Preferences.Printing.PaperSize.A5:
                    lidbPageName = PageMediaSizeName.ISOA5;
                    break;
                case Siberix.Report.Preferences.Printing.PaperSize.Legal:
                    lidbPageName = PageMediaSizeName.NorthAmericaLegal;
                    break;
                default:
                    break;
            }
            // Only Landscape maps to landscape; every other orientation value prints portrait.
            System.Printing.PageOrientation lidbOrientation;
            if (viePaperOrientation == Siberix.Report.Preferences.Printing.PaperOrientation.Landscape)
            {
                lidbOrientation = System.Printing.PageOrientation.Landscape;
            }
            else
                lidbOrientation = System.Printing.PageOrientation.Portrait;
            AuxPrinter.PrintXPS(vivstrXps, vivnomPrinter, vivnumBin, vivnumCopias, lidbPageName, lidbOrientation);
        }

        /// <summary>
        /// Splits the text on the newline characters and trims each piece, returning the pieces in
        /// their original order. A text with no newline yields a one-element array, and a null
        /// argument throws NullReferenceException from Split.
        /// </summary>
        public static string[] GetObsLines(string vivobs)
        {
            List<String> lilstobs = new List<string>();
            foreach (string str in vivobs.Split(Environment.NewLine.ToCharArray()))
            {
                lilstobs.Add(str.Trim());
            }
            return lilstobs.ToArray();
        }
        /// <summary>
        /// Runs once, before the first use of the class, and fills every static pattern. The title
        /// brush must be created first because the title, subtitle, heading and filter styles all
        /// take it. Each style must also exist before the patterns that reuse it, such as the
        /// 8-point style shared by three table patterns.
        /// </summary>
        static RptHelper()
        {
            irpenBorderTabla = new Siberix.Graphics.Pen(Siberix.Graphics.Colors.Gray);
            irbshTxtTitulos = new Siberix.Graphics.SolidColorBrush(irclrTxtTitulos);
            irstyTitulo = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI Light", 16, Siberix.Graphics.FontStyle.Bold), irbshTxtTitulos);
            irtxpTitulo = new Siberix.Report.Text.Pattern();
            irtxpTitulo.Style = irstyTitulo;
            irtxpTitulo.Interval = 2;
            // The title gets 25 points above it and is marked as heading level one, the same
            // TextHeading values AddTabla uses for bookmark levels.
            irtxpTitulo.Spacings.Top = 25;
            irtxpTitulo.Heading = Siberix.Report.TextHeading.One;
            irtxpTitulo.Alignment = Siberix.Report.TextAlignment.Center;

            irstySubTitulo = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI Light", 10, Siberix.Graphics.FontStyle.Regular), irbshTxtTitulos);
            irtxpSubTitulo = new Siberix.Report.Text.Pattern();
            irtxpSubTitulo.Style = irstySubTitulo;
            irtxpSubTitulo.Interval = 2;
            // Spacings.All sets every side to 5, then Bottom is lowered to 2. Swapping the two
            // lines would reset the bottom back to 5; the same order is used in the patterns
            // below.
            irtxpSubTitulo.Spacings.All = 5;
            irtxpSubTitulo.Spacings.Bottom = 2;
            irtxpSubTitulo.Alignment = Siberix.Report.TextAlignment.Center;

            irstyNormal10pt = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI Light", 10, Siberix.Graphics.FontStyle.Regular), new Siberix.Graphics.SolidColorBrush(Siberix.Graphics.Colors.Black));
            irstyNormal10ptBold = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI Light", 10, Siberix.Graphics.FontStyle.Bold), new Siberix.Graphics.SolidColorBrush(Siberix.Graphics.Colors.Black));
            irtxpNormal = new Siberix.Report.Text.Pattern();
            irtxpNormal.Style = irstyNormal10pt;
            irtxpNormal.Interval = 2;
            irtxpNormal.Spacings.All = 5;
            irtxpNormal.Spacings.Bottom = 2;
            irtxpNormal.Alignment = Siberix.Report.TextAlignment.Left;

            irstyNormal08pt = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI Light", 8, Siberix.Graphics.FontStyle.Regular), new Siberix.Graphics.SolidColorBrush(Siberix.Graphics.Colors.Black));
            irtxpNumEnTabla = new Siberix.Report.Text.Pattern();
            irtxpNumEnTabla.Style = irstyNormal08pt;
            irtxpNumEnTabla.Interval = 2;
            irtxpNumEnTabla.Spacings.All = 2;
            irtxpNumEnTabla.Alignment = Siberix.Report.TextAlignment.Right;
            // Numbers in tables are right-aligned and placed at the far vertical edge of their
            // cell.
            irtxpNumEnTabla.Alignment.Vertical = Siberix.Report.Alignment.FarField;

            irstyNormal06pt = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI Light", 8, Siberix.Graphics.FontStyle.Regular), new Siberix.Graphics.SolidColorBrush(Siberix.Graphics.Colors.Black));
            irtxpNumEnTablaChico = new Siberix.Report.Text.Pattern();
            irtxpNumEnTablaChico.Style = irstyNormal06pt;
            // With zero interval and zero spacings this pattern packs tighter than the other table
            // patterns. It is also centered vertically instead of sitting at the far edge.
            irtxpNumEnTablaChico.Interval = 0;
            irtxpNumEnTablaChico.Spacings.All = 0;
            irtxpNumEnTablaChico.Alignment = Siberix.Report.TextAlignment.Right;
            irtxpNumEnTablaChico.Alignment.Vertical = Siberix.Report.Alignment.Center;

            irtxpCodEnTabla = new Siberix.Report.Text.Pattern();
            irtxpCodEnTabla.Style = irstyNormal08pt;
            irtxpCodEnTabla.Interval = 2;
            irtxpCodEnTabla.Spacings.All = 2;
            irtxpCodEnTabla.Alignment = Siberix.Report.TextAlignment.Center;
            irtxpCodEnTabla.Alignment.Vertical = Siberix.Report.Alignment.FarField;

            irtxpNomEnTabla = new Siberix.Report.Text.Pattern();
            irtxpNomEnTabla.Style = irstyNormal08pt;
            irtxpNomEnTabla.Interval = 2;
            irtxpNomEnTabla.Spacings.All = 2;
            irtxpNomEnTabla.Alignment = Siberix.Report.TextAlignment.Left;
            irtxpNomEnTabla.Alignment.Vertical = Siberix.Report.Alignment.FarField;

            irtxpNormalBold = new Siberix.Report.Text.Pattern();
            irtxpNormalBold.Style = irstyNormal10ptBold;
            irtxpNormalBold.Interval = 2;
            irtxpNormalBold.Spacings.All = 5;
            irtxpNormalBold.Spacings.Bottom = 2;
            irtxpNormalBold.Alignment = Siberix.Report.TextAlignment.Left;

            irtxpH1 = new Siberix.Report.Text.Pattern();
            irtxpH1.Style = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI Light", 13, Siberix.Graphics.FontStyle.Bold), irbshTxtTitulos);
            irtxpH1.Interval = 2;
            irtxpH1.Spacings.All = 5;
            irtxpH1.Spacings.Bottom = 2;
            irtxpH1.Alignment = Siberix.Report.TextAlignment.Left;

            irtxpH2 = new Siberix.Report.Text.Pattern();
            irtxpH2.Style = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI Light", 12, Siberix.Graphics.FontStyle.Regular), irbshTxtTitulos);
            irtxpH2.Interval = 2;
            irtxpH2.Spacings.All = 5;
            irtxpH2.Spacings.Bottom = 2;
            irtxpH2.Alignment = Siberix.Report.TextAlignment.Left;

            irtxpH3 = new Siberix.Report.Text.Pattern();
            irtxpH3.Style = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI Light", 10, Siberix.Graphics.FontStyle.Bold), irbshTxtTitulos);
            irtxpH3.Interval = 2;
            irtxpH3.Spacings.All = 5;
            irtxpH3.Spacings.Bottom = 2;
            irtxpH3.Alignment = Siberix.Report.TextAlignment.Left;

            // Gray Verdana pattern whose Style and Brush CrearRpt reuses for the page numbers, the
            // footer lines and the color of the header rule.
            irtxpHeadFooter = new Siberix.Report.Text.Pattern();
            irtxpHeadFooter.Style = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Verdana", 8, Siberix.Graphics.FontStyle.Regular), new Siberix.Graphics.SolidColorBrush(Siberix.Graphics.Colors.Gray));
            irtxpHeadFooter.Interval = 2;
            irtxpHeadFooter.Spacings.All = 5;
            irtxpHeadFooter.Spacings.Bottom = 2;
            irtxpHeadFooter.Alignment = Siberix.Report.TextAlignment.Left;

            irtxpFiltro = new Siberix.Report.Text.Pattern();
            irtxpFiltro.Style = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI Light", 8, Siberix.Graphics.FontStyle.Regular), irbshTxtTitulos);
            irtxpFiltro.Interval = 2;
            // The top spacing of 25 is copied to the calendar icon in PdfAgregarFiltros, so the
            // icon lines up with the date text beside it.
            irtxpFiltro.Spacings.Top = 25;
            irtxpFiltro.Spacings.Bottom = 10;
            irtxpFiltro.Spacings.Left = 5;
            irtxpFiltro.Spacings.Right = 5;
            irtxpFiltro.Alignment = Siberix.Report.TextAlignment.Left;

            irtxpTituloCampoEnTabla = new Siberix.Report.Text.Pattern();
            irtxpTituloCampoEnTabla.Style = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Times New Roman", 7, Siberix.Graphics.FontStyle.Italic), new Siberix.Graphics.SolidColorBrush(Siberix.Graphics.Colors.Black));
            irtxpTituloCampoEnTabla.Interval = 2;
            irtxpTituloCampoEnTabla.Spacings.All = 2;
            irtxpTituloCampoEnTabla.Alignment = Siberix.Report.TextAlignment.Left;
            irtxpTituloCampoEnTabla.Alignment.Vertical = Siberix.Report.Alignment.FarField;

        }

        /// <summary>
        /// Shorthand that always prints the issue line; the logo, company and user are taken from
        /// the thread principal by the next constructor.
        /// </summary>
        public RptHelper(string vivcodRpt)
            : this(vivcodRpt, true)
        {
        }
        /// <summary>
        /// All four are set by CrearRpt during construction. irsctActual is the single section
        /// every Add method writes into, and irhdr and irftr are its repeating header and footer.
        /// </summary>
        public Siberix.Report.Report irrpt = null;
        public Siberix.Report.Section.ISection irsctActual = null;
        public Siberix.Report.Section.IHeader irhdr = null;
        public Siberix.Report.Section.IFooter irftr = null;
        /// <summary>
        /// Logo, company and user come from the thread principal only when it implements
        /// ICyladorPrincipal. Otherwise all three stay null, so the header gets no logo and the
        /// footer gets no issuer line.
        /// </summary>
        public RptHelper(string vivcodRpt, bool vivblnImprimirEmision)
        {

            System.Drawing.Image ioimgLogo = null;
            String lstrVivstrEmpresa = null;
            String vivnomUsuaEmisor = null;

            // Read at construction time, so the values reflect the principal of the thread that
            // creates the helper, not of the thread that later prints.
            ICyladorPrincipal lidprp = Thread.CurrentPrincipal as ICyladorPrincipal;
            if (lidprp != null)
            {
                ioimgLogo = lidprp.ioimgLogo;
                lstrVivstrEmpresa = lidprp.ivstrEmpresa;
                vivnomUsuaEmisor = lidprp.ivnomUsua;
            }
            CrearRpt(vivcodRpt, vivblnImprimirEmision, vivnomUsuaEmisor, lstrVivstrEmpresa, ioimgLogo);
        }

        /// <summary>
        /// Takes the issuer, company and logo directly and never consults the thread principal; a
        /// null issuer omits the issuer line and a null logo omits the header image.
        /// </summary>
        public RptHelper(string vivcodRpt, bool vivblnImprimirEmision, string vivnomUsuaEmisor, string vivstrEmpresa, System.Drawing.Image vioimgLogo)
        {
            CrearRpt(vivcodRpt, vivblnImprimirEmision, vivnomUsuaEmisor, vivstrEmpresa, vioimgLogo);
        }

        /// <summary>
        /// Builds the report skeleton: one A4 section with 35-point margins, page numbering, header
        /// and footer. It must run before any Add method, because all of them write into
        /// irsctActual.
        /// </summary>
        private void CrearRpt(string vivcodRpt, bool vivblnImprimirEmision, string vivnomUsuaEmisor, string vivstrEmpresa, System.Drawing.Image vioimgLogo)
        {
            Siberix.Report.Text.IText loitxt = null;
            Siberix.Report.IImage loimgLogo = null;
            irrpt = new Siberix.Report.Report();
            irsctActual = irrpt.AddSection();
            irsctActual.PageSize = Siberix.Report.PageSizes.A4;
            irsctActual.PageSpacings.All = 35;

            irsctActual.PageNumbering = new Siberix.Report.Section.PageNumbering();
            irsctActual.PageNumbering.Style = irtxpHeadFooter.Style;
            irsctActual.PageNumbering.Template = GlosarioToolsUi.Rpt_Pagina;
            // Numbering continues across sections and also appears on the first page; OffsetX
            // shifts the right-aligned number by -15 on the x axis.
            irsctActual.PageNumbering.Continue = true;
            irsctActual.PageNumbering.SkipFirst = false;
            irsctActual.PageNumbering.Alignment = Siberix.Report.PageNumberAlignment.Right;
            irsctActual.PageNumbering.OffsetX = -15;

            irhdr = irsctActual.AddHeader();

            // Tracks the height of the header content; it decides where the rule is drawn and how
            // tall the header becomes.
            float lnroOffsetTop;
            if (vioimgLogo != null)
            {
                try
                {
                    loimgLogo = irhdr.AddImage(new Siberix.Graphics.Image(vioimgLogo), 0, 0);
                    loimgLogo.Height = new Siberix.Report.FixedHeight(40);
                    loimgLogo.KeepRatio = true;
                    if (!String.IsNullOrEmpty(vivstrEmpresa))
                    {
                        // The logo is drawn 40 high with its ratio kept, so its width is
                        // 40*Width/Height, and the company text starts 10 points past it. Example:
                        // a 200x100 image gives 40*200/100 + 10 = 90. The division is on ints, so
                        // any fraction is dropped.
                        loitxt = irhdr.AddText(40 * vioimgLogo.Width / vioimgLogo.Height + 10, 10);
                        loitxt.Style = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Verdana", 12), irtxpHeadFooter.Style.Brush);
                        // Each part of the company text between Environment.NewLine sequences is
                        // added as separate content. StringSplitOptions.None keeps empty parts as
                        // well.
                        foreach (string lstrVivstrEmpresa in vivstrEmpresa.Split(new string[] { Environment.NewLine }, StringSplitOptions.None))
                        {
                            loitxt.AddContent(lstrVivstrEmpresa);
                        }
                    }
                    lnroOffsetTop = 40;
                }
                catch (Exception)
                {
                    throw;
                }
                // The rule sits just below the 40-point logo at y 41 and takes the header text
                // color; the offset then becomes 41.
                irhdr.AddRule(0, lnroOffsetTop + 1).Pen = new Siberix.Graphics.Pen(((Siberix.Graphics.SolidColorBrush)irtxpHeadFooter.Style.Brush).Color);
                lnroOffsetTop++;
            }
            else
            {
                lnroOffsetTop = 0;
            }

            // Header height is the offset plus 2: 43 with a logo and 2 without one.
            irhdr.Height = lnroOffsetTop + 2;
            irhdr.Repeat = true;

            irftr = irsctActual.AddFooter();
            irftr.Height = 30;
            irftr.Repeat = true;

            // The footer row sits at y 12. The library icon is scaled to 13 points wide, and the
            // report-code text starts at x 15, just to its right.
            loimgLogo = irftr.AddImage(new Siberix.Graphics.Image(Properties.Resources.RptSiberix48x48), 0, 12);
            loimgLogo.Width = new Siberix.Report.FixedWidth(13);
            loimgLogo.KeepRatio = true;

            loitxt = irftr.AddText(15, 12);
            loitxt.Style = irtxpHeadFooter.Style;
            loitxt.AddContent(String.Format(GlosarioToolsUi.Rpt_InformeSpac, vivcodRpt));

            if (vivblnImprimirEmision)
            {

                // Although this text starts at x 0, it is centered horizontally. The issue time
                // comes from DateTime.Now in the current culture's default format.
                loitxt = irftr.AddText(0, 12);
                loitxt.Alignment.Horizontal = Siberix.Report.Alignment.Center;
                loitxt.Style = irtxpHeadFooter.Style;
                loitxt.AddContent(String.Format(GlosarioToolsUi.Rpt_FooterFechaEmision, DateTime.Now.ToString()));
                loitxt.AddLineBreak();
                // The issuer line appears only when a user name was supplied, whether it came from
                // the principal or was passed in.
                if (vivnomUsuaEmisor != null)
                    loitxt.AddContent(String.Format(GlosarioToolsUi.Rpt_Emisor, vivnomUsuaEmisor));
            }
        }

        /// <summary>
        /// AddTitulo, AddSubTitulo and the AddH methods each append a new text block to the current
        /// section and apply their pattern. They return the block so callers can add more content
        /// or override settings.
        /// </summary>
        public Siberix.Report.Text.IText AddTitulo(string vivstr)
        {
            Siberix.Report.Text.IText loitxt;
            loitxt = irsctActual.AddText();
            loitxt.ApplyPattern(irtxpTitulo);
            loitxt.AddContent(vivstr);
            return loitxt;
        }

        public Siberix.Report.Text.IText AddSubTitulo(string vivstr)
        {
            Siberix.Report.Text.IText loitxt;
            loitxt = irsctActual.AddText();
            loitxt.ApplyPattern(irtxpSubTitulo);
            loitxt.AddContent(vivstr);
            return loitxt;
        }

        public Siberix.Report.Text.IText AddH1(string vivstr)
        {
            Siberix.Report.Text.IText loitxt;
            loitxt = irsctActual.AddText();
            loitxt.ApplyPattern(irtxpH1);
            loitxt.AddContent(vivstr);
            return loitxt;
        }

        public Siberix.Report.Text.IText AddH2(string vivstr)
        {
            Siberix.Report.Text.IText loitxt;
            loitxt = irsctActual.AddText();
            loitxt.ApplyPattern(irtxpH2);
            loitxt.AddContent(vivstr);
            return loitxt;
        }

        public Siberix.Report.Text.IText AddH3(string vivstr)
        {
            Siberix.Report.Text.IText loitxt;
            loitxt = irsctActual.AddText();
            loitxt.ApplyPattern(irtxpH3);
            loitxt.AddContent(vivstr);
            return loitxt;
        }

        /// <summary>
        /// Unlike the title methods, this passes the text through CargarObsEnTxt, so each
        /// newline-separated piece becomes its own line within one block.
        /// </summary>
        public Siberix.Report.Text.IText AddNormalText(string vivstr)
        {
            Siberix.Report.Text.IText loitxt;
            loitxt = irsctActual.AddText();
            loitxt.ApplyPattern(irtxpNormal);
            CargarObsEnTxt(vivstr, loitxt);
            return loitxt;
        }

        /// <summary>
        /// Every AddTabla overload ends in AddTabla(IGroup), which adds the gap and border and
        /// places the table. The heading forms then add a header cell on top.
        /// </summary>
        public Siberix.Report.Table.ITable AddTabla()
        {
            return AddTabla(null);
        }

        public Siberix.Report.Table.ITable AddTabla(Siberix.Report.IGroup virgrp)
        {
            // The 15-point gap is always added to the section itself, even when the table goes
            // into a group.
            irsctActual.AddGap().Height = new Siberix.Report.FixedHeight(15);
            Siberix.Report.Table.ITable lotbl;
            // A null group puts the table directly in the section; otherwise it goes into the
            // given group.
            if (virgrp == null)
                lotbl = irsctActual.AddTable();
            else
                lotbl = virgrp.AddTable();
            lotbl.Spacings.Top = 10;
            lotbl.Borders = new Siberix.Report.Borders(irpenBorderTabla, 5);
            return lotbl;
        }

        /// <summary>
        /// Discards the header cell and places the table in the section.
        /// </summary>
        public Siberix.Report.Table.ITable AddTabla(string vivstrHeading, int vivnroHLevel, int vivnroBookMarkLevel)
        {
            Siberix.Report.Table.ICell lorcelHeader;
            return AddTabla(vivstrHeading, vivnroHLevel, vivnroBookMarkLevel, out lorcelHeader, null);
        }

        public Siberix.Report.Table.ITable AddTabla(string vivstrHeading, int vivnroHLevel, int vivnroBookMarkLevel, Siberix.Report.IGroup virgrp)
        {
            Siberix.Report.Table.ICell lorcelHeader;
            return AddTabla(vivstrHeading, vivnroHLevel, vivnroBookMarkLevel, out lorcelHeader, virgrp);
        }

        public Siberix.Report.Table.ITable AddTabla(string vivstrHeading, int vivnroHLevel, int vivnroBookMarkLevel, out Siberix.Report.Table.ICell rircelHeader)
        {
            return AddTabla(vivstrHeading, vivnroHLevel, vivnroBookMarkLevel, out rircelHeader, null);
        }

        /// <summary>
        /// Adds a table through AddTabla(virgrp), then a shaded header cell holding the heading
        /// text. The cell is returned through rircelHeader so callers can adjust it further.
        /// </summary>
        public Siberix.Report.Table.ITable AddTabla(string vivstrHeading, int vivnroHLevel, int vivnroBookMarkLevel, out Siberix.Report.Table.ICell rircelHeader, Siberix.Report.IGroup virgrp)
        {
            Siberix.Report.Table.ITable lotbl = AddTabla(virgrp);
            Siberix.Report.Table.IHeader lorhdr = lotbl.Header;
            rircelHeader = lorhdr.AddCell();
            rircelHeader.Background = new Siberix.Report.Background(irclrBgTblHeader);
            rircelHeader.Alignment.Vertical = Siberix.Report.Alignment.FarField;
            Siberix.Report.Text.IText loitxt = rircelHeader.AddText();
            // A vivnroHLevel of 1 to 3 picks the H1 to H3 pattern; any other value leaves the text
            // without a pattern.
            switch (vivnroHLevel)
            {
                case 1:
                    loitxt.ApplyPattern(irtxpH1);
                    break;
                case 2:
                    loitxt.ApplyPattern(irtxpH2);
                    break;
                case 3:
                    loitxt.ApplyPattern(irtxpH3);
                    break;
                default:
                    break;
            }
            // A vivnroBookMarkLevel of 1 to 6 maps to TextHeading One to Six; other values, such
            // as 0, set no heading at all.
            switch (vivnroBookMarkLevel)
            {
                case 1:
                    loitxt.Heading = Siberix.Report.TextHeading.One;
                    break;
                case 2:
                    loitxt.Heading = Siberix.Report.TextHeading.Two;
                    break;
                case 3:
                    loitxt.Heading = Siberix.Report.TextHeading.Three;
                    break;
                case 4:
                    loitxt.Heading = Siberix.Report.TextHeading.Four;
                    break;
                case 5:
                    loitxt.Heading = Siberix.Report.TextHeading.Five;
                    break;
                case 6:
                    loitxt.Heading = Siberix.Report.TextHeading.Six;
                    break;
                default:
                    break;
            }
            // This is set after the pattern, so it overrides the left alignment the H patterns
            // carry; heading text in a table header is always centered.
            loitxt.Alignment = Siberix.Report.TextAlignment.Center;
            loitxt.AddContent(vivstrHeading);
            return lotbl;
        }

        /// <summary>
        /// Writes the date filter first, then lists the other loaded filters. A null date filter or
        /// a null collection skips that part, and only filters with ivblnCargado set appear.
        /// </summary>
        public void PdfAgregarFiltros(ICollection<IFlt> vcoFlts, Selriro.MileVex.UiBr.FltFecha vioFltFecha)
        {
            Siberix.Report.Text.IText loitxt;
            Siberix.Report.IImage loimgIcono = null;

            Siberix.Report.IGroup lorgrpImagenFiltros;

            irsctActual.AddGap().Height = new Siberix.Report.FixedHeight(10);

            // Sequential layout places the calendar icon and the date text one after the other in
            // the same group.
            lorgrpImagenFiltros = irsctActual.AddGroup();
            lorgrpImagenFiltros.Layout = Siberix.Report.Layout.Sequential;

            if (vioFltFecha != null)
            {
                if (vioFltFecha.ivblnCargado)
                {
                    // The icon is read from an embedded resource of the executing assembly.
                    System.Drawing.Bitmap lobmpIcono = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Selriro.ZalsaVik.Resources.CalendarioWinForms.bmp"));
                    loimgIcono = lorgrpImagenFiltros.AddImage(new Siberix.Graphics.Image(lobmpIcono));
                    loimgIcono.Spacings.Top = irtxpFiltro.Spacings.Top;
                    loimgIcono.Width = new Siberix.Report.FixedWidth(15);
                    loitxt = lorgrpImagenFiltros.AddText();
                    loitxt.ApplyPattern(irtxpFiltro);
                    // MinValue and MaxValue mark an open start or end, so only the bounds that are
                    // set get printed. When both are open, the whole-base message is shown
                    // instead. Example: with only Desde set, just the from-date prints, followed
                    // by a space.
                    if (vioFltFecha.ivdtmDesde != DateTime.MinValue)
                    {
                        loitxt.AddContent(String.Format(GlosarioToolsUi.UiBr_FechaDesde, vioFltFecha.ivdtmDesde.ToString("d"), vioFltFecha.ivdtmDesde.ToString("t")) + " ");
                    }

                    if (vioFltFecha.ivdtmHasta != DateTime.MaxValue)
                    {
                        loitxt.AddContent(String.Format(GlosarioToolsUi.UiBr_FechaHasta, vioFltFecha.ivdtmHasta.ToString("d"), vioFltFecha.ivdtmHasta.ToString("t")));
                    }

                    if (vioFltFecha.ivdtmDesde == DateTime.MinValue && vioFltFecha.ivdtmHasta == DateTime.MaxValue)
                    {
                        loitxt.AddContent(GlosarioToolsUi.UiBr_TodaLaBase);
                    }

                    loitxt.AddLineBreak();

                }
            }
            if (vcoFlts != null)
            {
                // Keyed by ivnom, so two loaded filters with the same name make Add throw
                // ArgumentException.
                Dictionary<string, string> lodctFiltrosCargados = new Dictionary<string, string>();
                List<IFlt> lolstfltRestantes = new List<IFlt>();
                foreach (IFlt lobofltActual in vcoFlts)
                {
                    if (lobofltActual.ivblnCargado)
                    {
                        if (vioFltFecha != null)
                        {
                            // A filter that shares the date filter's ivcod is left out so the date
                            // is not listed twice. This happens whenever a date filter is passed,
                            // even one that is not loaded.
                            if (lobofltActual.ivcod != vioFltFecha.ivcod)
                            {
                                lodctFiltrosCargados.Add(lobofltActual.ivnom, lobofltActual.ivstrValorCargado);
                            }
                        }
                        else
                            lodctFiltrosCargados.Add(lobofltActual.ivnom, lobofltActual.ivstrValorCargado);
                    }
                }
                // The flow is only built when at least one filter remains.
                if (lodctFiltrosCargados.Count > 0)
                {
                    PdfAgregarFiltros(lodctFiltrosCargados);
                }
            }
        }

        /// <summary>
        /// Lays out name/value pairs in a flow, one text block per pair. Each block starts with a
        /// Wingdings glyph followed by the name and the value in bold.
        /// </summary>
        public void PdfAgregarFiltros(System.Collections.Generic.Dictionary<String, String> vcvnomFlts)
        {
            Siberix.Report.Text.IText loitxt;
            Siberix.Report.Flow.IFlow lorflw = irsctActual.AddFlow();
            Siberix.Report.Text.Style lostyl = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Segoe UI", 10), irbshTxtTitulos);
            foreach (System.Collections.Generic.KeyValuePair<string, string> lokvpActual in vcvnomFlts)
            {
                loitxt = lorflw.AddText();
                // Width is a percentage of the flow. A lone filter takes 100; otherwise an entry
                // takes 33, or 66 when name plus value exceed 60 characters. Example: a
                // 10-character name with a 55-character value totals 65, so that entry gets 66.
                float lnroPorcAnchoColumna = 33;
                if (vcvnomFlts.Count == 1)
                    lnroPorcAnchoColumna = 100;
                else
                {
                    if ((lokvpActual.Key + lokvpActual.Value).Length > 60)
                    {
                        lnroPorcAnchoColumna = 66;
                    }
                }
                loitxt.Width = new Siberix.Report.RelativeWidth(lnroPorcAnchoColumna);
                loitxt.Style = lostyl;
                Siberix.Report.Text.Style loflt = new Siberix.Report.Text.Style(new Siberix.Graphics.Font("Wingdings", 12), Siberix.Graphics.Brushes.Black);
                loitxt.AddContent("u ", loflt);
                // The value is XML-escaped before it is wrapped in b tags, so characters such as <
                // or & in it show as text instead of being read as rich-text markup.
                loitxt.AddRichContent(String.Format(GlosarioToolsUi.UiBr_DescripcionDosPtosYValor, lokvpActual.Key, "<b>" + System.Security.SecurityElement.Escape(lokvpActual.Value) + "</b>"));
            }
        }

        /// <summary>
        /// Adds each piece of vivobs as content, with a line break between pieces and none before
        /// the first or after the last. Pieces are not trimmed, unlike GetObsLines. Example: "a\nb"
        /// adds "a", a break, then "b".
        /// </summary>
        public void CargarObsEnTxt(string vivobs, Siberix.Report.Text.IText rirtxt)
        {
            string[] lolesLineasObs = vivobs.Split(Environment.NewLine.ToCharArray());
            for (int i = 0; i < lolesLineasObs.Length; i++)
            {
                if (i > 0)
                    rirtxt.AddLineBreak();
                rirtxt.AddContent(lolesLineasObs[i]);
            }
        }
    }
}
