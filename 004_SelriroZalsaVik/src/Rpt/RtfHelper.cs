/*
 * Finds and replaces hyperlink markers embedded in RTF text, where a marker is a code enclosed
 * between the opening tag mivstrIni and the closing tag mivstrFin. Before any scan,
 * ivstrRtfHyperLinkCorregidoDeSpecialChars turns entity-encoded or URL-encoded angle brackets back
 * into literal ones. GetHyperlinksDeRtf collects the distinct codes and unescapes them with
 * ivstrDesdeRtfFriendly. ReemplazarRtf escapes a code with ivstrRtfFriendly, finds each RTF field
 * containing that marker in a micrtf control, replaces the whole field group with a placeholder
 * paragraph, and pastes the supplied RTF over the placeholder.
 */
using System;
using System.Data;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

using System.Web;
using Siberix.Graphics;
using System.Windows.Controls;
using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Resources;
using Siberix.Report.Flow;
using Siberix.Report.Text;
using Siberix.Report.Table;
using Selriro.MileVex.UiBrDc;
using System.Windows;

namespace Selriro.ZalsaVik.Rpt {
    public static class RtfHelper {

    #region  PROCESAMIENTO DE RTFs con HYPERLINKS

    private static String mivstrIni = "<Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink>";
    private static String mivstrFin = "</Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink>";
    /// <summary>
    /// Wraps the list overload and returns the collected codes as an array, in order of first
    /// appearance.
    /// </summary>
    public static void GetHyperlinksDeRtf(String vivrtf, out String[] avcodHyperLinks) {
      var vcvcodHLs = new List<string>();
      GetHyperlinksDeRtf(vivrtf, vcvcodHLs);
      avcodHyperLinks = vcvcodHLs.ToArray();
    }


    /// <summary>
    /// Appends each code not already in the list, in order found; a null RTF leaves the list
    /// unchanged. Scanning stops silently at the first marker whose end cannot be found, keeping
    /// the codes collected so far.
    /// </summary>
    public static void GetHyperlinksDeRtf(String vivrtf, List<string> vcvcodHLs) {
      if (vcvcodHLs == null) vcvcodHLs = new List<string>();
      if (vivrtf == null) return;
      String livrtf = ivstrRtfHyperLinkCorregidoDeSpecialChars(vivrtf);

      Int32 livnumIdxIni;
      Int32 livnumIdxFin;
      int livnumIniCont = mivstrIni.Length;
      int livnumFinCont = mivstrFin.Length;

      int livnumLen = 0;
      string livstrLink = null;

      livnumIdxIni = livrtf.IndexOf(mivstrIni);
      while (livnumIdxIni != -1) {
        bool lives = false;
        livnumIdxFin = livrtf.IndexOf(mivstrFin, livnumIdxIni + livnumIniCont);
        if (-1 != livnumIdxFin) {
          lives = true;
          // The pair is rejected if another opening tag appears before this closing tag.
          Int32 livnumSig = livrtf.IndexOf(mivstrIni, livnumIdxIni + livnumIniCont);
          if (livnumSig < livnumIdxFin && livnumSig != -1) {
            lives = false;
          }
        }
        if (!lives) {
          // Fallback: finds the next occurrence of the bare tag name after the content, then walks
          // backward to the nearest '<' that is still after the opening tag. That '<' is taken as
          // the end, so the content stops at whatever tag comes next.
          livnumIdxFin = livrtf.IndexOf("Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink", livnumIdxIni + livnumIniCont);
          while (livnumIdxFin > livnumIdxIni) {
            if (livrtf[livnumIdxFin] == '<') {
              lives = true;
              break;
            }
            livnumIdxFin--;
          }
        }

        if (!lives) {
          return;
        }

        // The length is measured from the end of the opening tag to the chosen end; a negative
        // length ends the scan.
        livnumLen = livnumIdxFin - livnumIdxIni - livnumIniCont;
        if (livnumLen < 0) return;

        livstrLink = ivstrDesdeRtfFriendly(livrtf.Substring(livnumIdxIni + livnumIniCont, livnumLen).Trim());
        if (!vcvcodHLs.Contains(livstrLink)) vcvcodHLs.Add(livstrLink);

        // The next search starts just after the current opening tag, not after its end, so a
        // marker nested inside the current content is still visited.
        livnumIdxIni = livrtf.IndexOf(mivstrIni, livnumIdxIni + livnumIniCont);
      }
    }

    /// <summary>
    /// Restores opening brackets only before text beginning with Selriro.Cylador, and closing
    /// brackets only after the hyperlink tag name. Matching is case-sensitive, so "%3C" or "%3E"
    /// are left as they are. Each Contains check tests the original input.
    /// </summary>
    public static String ivstrRtfHyperLinkCorregidoDeSpecialChars(String vivrtf) {
      StringBuilder vistg = new StringBuilder(vivrtf);
      if (vivrtf.Contains("&amp;ltSelriro.Cylador")) {
        vistg.Replace("&amp;ltSelriro.Cylador", "<Selriro.Cylador");
      }
      if (vivrtf.Contains("%3cSelriro.Cylador")) {
        vistg.Replace("%3cSelriro.Cylador", "<Selriro.Cylador");
      }
      if (vivrtf.Contains("&amp;lt/Selriro.Cylador")) {
        vistg.Replace("&amp;lt/Selriro.Cylador", "</Selriro.Cylador");
      }
      if (vivrtf.Contains("%3c/Selriro.Cylador")) {
        vistg.Replace("%3c/Selriro.Cylador", "</Selriro.Cylador");
      }
      if (vivrtf.Contains("Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink&amp;gt;")) {
        vistg.Replace("Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink&amp;gt;", "Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink>");
      }
      if (vivrtf.Contains("Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink%3e")) {
        vistg.Replace("Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink%3e", "Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink>");
      }
      return vistg.ToString();
    }

    /// <summary>
    /// Replaces every field containing the given code with vivrtfAEmbeber. The search string ends
    /// with "&lt;", so the code must be followed directly by the next tag.
    /// </summary>
    public static void ReemplazarRtf(String vivstrHyperLink, micrtf vicrtf, String vivrtfAEmbeber) {
      Int32 livnumIdxIni = 0;
      Int32 livnumIdxFin = 0;
      String livstrABuscar = mivstrIni + ivstrRtfFriendly(vivstrHyperLink) + "<";
      String livstrReplazo = @"<Selriro.MileVex.UiBrDc.RtfEmbed.HyperLink.Reemplazar/>";
      String livrtf = ivstrRtfHyperLinkCorregidoDeSpecialChars(vicrtf.Rtf);

      livnumIdxFin = livrtf.IndexOf(livstrABuscar);
      livnumIdxIni = livrtf.IndexOf(mivstrIni);
      // Proceeds only when the target marker is the first marker in the text, since the search
      // string itself begins with mivstrIni; otherwise, or when the target is missing, it throws
      // with diagnostic values in Data. Callers must therefore replace markers in document order.
      if (livnumIdxIni < livnumIdxFin || livnumIdxFin == -1) {
        ArgumentException vivari = new ArgumentException("Se encontró un Hiperlink Previo al Hyperlink [" + vivstrHyperLink + "]", "vivstrHyperLink");
        vivari.Data["vivstrHyperLink"] = vivstrHyperLink;
        vivari.Data["vivrtfAEmbeber"] = vivrtfAEmbeber;
        vivari.Data["livnumIdxIni"] = livnumIdxIni;
        vivari.Data["livnumIdxHL"] = livnumIdxFin;
        vivari.Data["livstrABuscar"] = livstrABuscar;
        vivari.Data["livrtf"] = livrtf;
        throw vivari;
      }
      try {
        while (livnumIdxFin != -1) {
          //Este codigo encuentra la declaracion de campo que contiene el hyperlink
          livrtf = ivstrRtfHyperLinkCorregidoDeSpecialChars(vicrtf.Rtf);
          // Takes the nearest field group starting before the marker; if there is none, the loop
          // ends and any remaining occurrences stay in place.
          livnumIdxIni = livrtf.LastIndexOf(@"{\field", livnumIdxFin);
          if (-1 == livnumIdxIni) {
            break;
          }
          int livnumLlaves = 1;
          int aux = livnumIdxIni + 1;
          // Widens the range over opening braces directly before the field and counts each one,
          // e.g. "{{\field" moves the start back one position and gives a count of 2, so enclosing
          // groups are removed along with the field.
          while (livrtf[livnumIdxIni - 1] == '{') {
            livnumIdxIni--;
            livnumLlaves++;
          }

          // Scans forward from just after the field's brace, counting unescaped '{' and '}' until
          // the count reaches zero; aux then points one past the group's closing brace.
          while (livnumLlaves > 0) {
            if (livrtf.Substring(aux, 1) == "{" && livrtf.Substring(aux - 1, 1) != "\\") livnumLlaves++;
            if (livrtf.Substring(aux, 1) == "}" && livrtf.Substring(aux - 1, 1) != "\\") livnumLlaves--;
            aux++;
          }
          // The whole brace group is cut out and a placeholder paragraph takes its place.
          vicrtf.Rtf = livrtf.Substring(0, livnumIdxIni) + @"{\pard " + livstrReplazo + " \\par} " + livrtf.Substring(aux);

          Int32 livnumMarcador = vicrtf.Text.IndexOf(livstrReplazo);
          bool fr = false;
          // When the placeholder is absent from the plain text, a filler paragraph is inserted at
          // the cut position and the search is repeated. If the placeholder is still missing, this
          // throws; fr records that the filler must be removed afterward.
          if (livnumMarcador == -1) {
            //lo inserto artificialmente
            vicrtf.Rtf = vicrtf.Rtf.Insert(livnumIdxIni, @"\pard  Selriro.MileVex.UiBrDc.RtfEmbed.FillErrorTextRtf   Selriro.MileVex.UiBrDc.RtfEmbed.FillErrorTextRtf  Selriro.MileVex.UiBrDc.RtfEmbed.FillErrorTextRtf  Selriro.MileVex.UiBrDc.RtfEmbed.FillErrorTextRtf  Selriro.MileVex.UiBrDc.RtfEmbed.FillErrorTextRtf\par");

            //se lo vuelvo a buscar
            livnumMarcador = vicrtf.Text.IndexOf(livstrReplazo);
            if (livnumMarcador == -1) {
              throw new Exception("No se puede encontrar el String a Reemplazar.");
            }

            fr = true;
          }
          // If the selection at the found index does not read as the placeholder, it is moved
          // forward one character at a time until it matches or the end of the text is reached.
          vicrtf.Select(livnumMarcador, livstrReplazo.Length);
          if (vicrtf.SelectedText != livstrReplazo) {
            while (livnumMarcador < vicrtf.Text.Length) {
              livnumMarcador++;
              vicrtf.Select(livnumMarcador, livstrReplazo.Length);
              if (vicrtf.SelectedText == livstrReplazo) {
                break;
              }
            }
          }
          // Only a verified selection is overwritten with the embedded RTF, and only after that is
          // the filler paragraph removed.
          if (livnumMarcador < vicrtf.Text.Length) {
            vicrtf.SelectedRtf = vivrtfAEmbeber;
            if (fr) {
              vicrtf.Rtf = vicrtf.Rtf.Replace(@"\pard  Selriro.MileVex.UiBrDc.RtfEmbed.FillErrorTextRtf   Selriro.MileVex.UiBrDc.RtfEmbed.FillErrorTextRtf  Selriro.MileVex.UiBrDc.RtfEmbed.FillErrorTextRtf  Selriro.MileVex.UiBrDc.RtfEmbed.FillErrorTextRtf  Selriro.MileVex.UiBrDc.RtfEmbed.FillErrorTextRtf\par", "");
            }
          }
          // Searches the updated RTF again, so the loop repeats until no occurrence of this marker
          // is left.
          livnumIdxFin = ivstrRtfHyperLinkCorregidoDeSpecialChars(vicrtf.Rtf).IndexOf(livstrABuscar);
        }
      }
      catch (Exception pivexc) {
        // Attaches the inputs, the current RTF and the indexes to the exception's Data; throw;
        // then rethrows it with its stack trace unchanged.
        pivexc.Data["vivstrHyperLink"] = vivstrHyperLink;
        pivexc.Data["vivrtfAEmbeber"] = vivrtfAEmbeber;
        pivexc.Data["livrtf"] = vicrtf.Rtf;
        pivexc.Data["livnumIdxHL"] = livnumIdxFin;
        pivexc.Data["livnumIdxIni"] = livnumIdxIni;
        pivexc.Data["ReemplazarRtf.StackTrace"] = pivexc.StackTrace;
        throw;
      }
    }
    /// <summary>
    /// Escapes backslashes first, then braces, so the backslashes added for braces are not doubled
    /// again.
    /// </summary>
    public static String ivstrRtfFriendly(String vivstr) {
      StringBuilder vistg = new StringBuilder(vivstr);
      vistg.Replace(@"\", @"\\");
      vistg.Replace("{", @"\{");
      vistg.Replace("}", @"\}");
      return vistg.ToString();
    }
    /// <summary>
    /// Reverses ivstrRtfFriendly: doubled backslashes are collapsed first, then escaped braces are
    /// restored.
    /// </summary>
    public static String ivstrDesdeRtfFriendly(String vivstr) {
      StringBuilder vistg = new StringBuilder(vivstr);
      vistg.Replace(@"\\", @"\");
      vistg.Replace(@"\{", "{");
      vistg.Replace(@"\}", "}");
      return vistg.ToString();
    }


    #endregion    

  }
}
