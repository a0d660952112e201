/*
 * Builds a PDF report describing one business object and opens it. EmitirInfoDeObjeto first calls
 * EmitirInfoDeObjetoCabecera, which returns the RptHelper that every later section is appended to;
 * EmitirPDFdeRptHelper then publishes that helper to a temporary PDF and opens it. Properties are
 * found by reflection. Names starting with "co" are treated as collections and drawn as trees,
 * recursing into each element's own collections. Every other property goes through GetValorDeProp,
 * which filters out bookkeeping members and formats the value. The user collection vcoVUsuas is
 * reused for two lookups, with its filter reassigned before each read.
 */
using System;
using System.Data;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;

using System.Web;
using Siberix.Graphics;
using System.Windows.Controls;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Resources;
using System.Threading;
using Siberix.Report.Flow;
using Siberix.Report.Text;
using Siberix.Report.Table;

  namespace Selriro.ZalsaVik.Rpt {
    public static class EmisorRptBrObjeto {
      /// <summary>
      /// Creates the report titled with the object's name and, when ivblnGCnnRaiz is set, adds a
      /// subtitle. It then builds a one-row table of three cells with relative widths 20, 40 and 40
      /// (code, creation, last modification). The helper is returned open, so callers can append
      /// more sections to irsctActual.
      /// </summary>
      public static RptHelper EmitirInfoDeObjetoCabecera(IBrObjeto vio, IVSelCollection vcoVUsuas) {
        IVSelItem livvselUsuario;
        IText livsctText;
        ITable livsctTab;
        IRow livRow;
        ICell livCell;
        RptHelper livr = new RptHelper("ABM." + vio.ioLng.ivcodObj);
        livr.AddTitulo(vio.ivnom);
        if (vio.ivblnGCnnRaiz) {
          livsctText = livr.irsctActual.AddText();
          livsctText.ApplyPattern(RptHelper.irtxpSubTitulo);
          bool livLimitadoAUA = (System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ieTipoCnn == Selriro.MileVex.UiBrDc.eTipoCnn.LimitadoAUA;
          // The runtime type must expose a public ivnomGCnn property; otherwise GetProperty
          // returns null and the GetValue call throws.
          livsctText.AddContent(String.Format(GlosarioToolsUi.UiBr_DescripcionDosPtosYValor, GlosarioToolsUi.UiBr_Alcance, vio.GetType().GetProperty("ivnomGCnn").GetValue(vio, null)));
        }
        livr.irsctActual.AddGap().Height = new Siberix.Report.FixedHeight(8);
        livsctTab = livr.AddTabla(null);
        //Codigo - Nombre
        livRow = livsctTab.AddRow();
        livCell = livRow.AddCell();
        livCell.Borders = new Siberix.Report.Borders(RptHelper.irpenBorderTabla);
        livCell.Width = new Siberix.Report.RelativeWidth(20);
        livsctText = livCell.AddText();
        livsctText.ApplyPattern(RptHelper.irtxpTituloCampoEnTabla);
        livsctText.AddContent(GlosarioToolsUi.UiBr_Codigo);
        livsctText = livCell.AddText();
        livsctText.ApplyPattern(RptHelper.irtxpNormal);
        livsctText.AddContent(vio.ivcod);
        //Fecha Creacion
        livCell = livRow.AddCell();
        livCell.Borders = new Siberix.Report.Borders(RptHelper.irpenBorderTabla);
        livCell.Width = new Siberix.Report.RelativeWidth(40);
        livsctText = livCell.AddText();
        livsctText.ApplyPattern(RptHelper.irtxpTituloCampoEnTabla);
        livsctText.AddContent(GlosarioToolsUi.UiBr_CreacionFecha); 
        livsctText = livCell.AddText();
        livsctText.ApplyPattern(RptHelper.irtxpNormal);
        // ToLocalTime treats a DateTime of Unspecified kind as UTC, so stored values are shown in
        // the machine's time zone.
        livsctText.AddContent(vio.ivdtuCrea.ToLocalTime().ToString());
        livsctText = livCell.AddText();
        livsctText.ApplyPattern(RptHelper.irtxpNomEnTabla);
        // Looks up the creating user by code and prints that user's description; with no matching
        // row it prints the code in brackets, e.g. code 17 gives "(17) -".
        vcoVUsuas.coFlts.AsignarFltDirecto("ivcodUsua", vio.ivcodUsuaCrea);
        vcoVUsuas.DbLeer();
        livvselUsuario = vcoVUsuas.Count > 0 ? (IVSelItem)vcoVUsuas[0] : null;
        if (livvselUsuario != null) livsctText.AddContent(livvselUsuario.ivstrDescripcion);
        else livsctText.AddContent(String.Format("({0}) -", vio.ivcodUsuaCrea));

        //Fecha Modif
        livCell = livRow.AddCell();
        livCell.Borders = new Siberix.Report.Borders(RptHelper.irpenBorderTabla);
        livCell.Width = new Siberix.Report.RelativeWidth(40);
        livsctText = livCell.AddText();
        livsctText.ApplyPattern(RptHelper.irtxpTituloCampoEnTabla);
        livsctText.AddContent(GlosarioToolsUi.UiBr_UltMFecha);
        livsctText = livCell.AddText();
        livsctText.ApplyPattern(RptHelper.irtxpNormal);
        livsctText.AddContent(vio.ivdtuUltM.ToLocalTime().ToString());
        livsctText = livCell.AddText();
        livsctText.ApplyPattern(RptHelper.irtxpNomEnTabla);
        // The same filter key is assigned again with the modifier's code, and the collection is
        // reread before the second lookup.
        vcoVUsuas.coFlts.AsignarFltDirecto("ivcodUsua", vio.ivcodUsuaM);
        vcoVUsuas.DbLeer();
        livvselUsuario = vcoVUsuas.Count > 0 ? (IVSelItem)vcoVUsuas[0] : null;
        if (livvselUsuario != null) livsctText.AddContent(livvselUsuario.ivstrDescripcion);
        else livsctText.AddContent(String.Format("({0}) -", vio.ivcodUsuaM));

        //Fin tabla principal
        livr.irsctActual.AddGap().Height = new Siberix.Report.FixedHeight(8);
        return livr;
      }
      public static void EmitirInfoDeObjeto(IBrObjeto vio, IVSelCollection vcoVUsuas) {
        IText livsctText;
        RptHelper livr = EmitirInfoDeObjetoCabecera(vio, vcoVUsuas);
        
        //Propiedades Simples 
        PropertyInfo[] lacbrPropiedades = vio.GetType().GetProperties();
        List<PropertyInfo> lacbrPropCol = new List<PropertyInfo>();
        foreach (PropertyInfo livPi in lacbrPropiedades) {
          // Skips the code and name properties named after the object's ivcodObj. For example, if
          // ivcodObj were "Art", it would skip "ivcodArt" and "ivnomArt".
          if (livPi.Name == "ivcod" + vio.ioLng.ivcodObj || livPi.Name == "ivnom" + vio.ioLng.ivcodObj) {
            //ignora el codigo y nombre porque ya sali'o en la cabezera..
            continue;
          }
          if (livPi.Name.StartsWith("co")) {
            lacbrPropCol.Add(livPi);
          }
          else {
            string valorDeProp, nombreDeProp;
            if (GetValorDeProp(livPi, vio, out nombreDeProp, out valorDeProp)) {
              livsctText = livr.irsctActual.AddText();
              livsctText.ApplyPattern(RptHelper.irtxpNormal);
              // Only the value is escaped and wrapped in bold. SecurityElement.Escape turns <, >,
              // &, and quotes into entities, so the value's own text cannot change the
              // rich-content markup.
              livsctText.AddRichContent(String.Format(GlosarioToolsUi.UiBr_DescripcionDosPtosYValor, nombreDeProp, @"<b>" + System.Security.SecurityElement.Escape(valorDeProp) + @"</b>"));
            }
          }
        }
        //Colecciones programadas...
				if (lacbrPropCol.Count > 0) {
					// Adds a 2-point gap once before the first tree, then a 4-point gap before
					// each tree; each collection property gets its own tree, and its root node
					// acts as the caption.
					livr.irsctActual.AddGap().Height = new Siberix.Report.FixedHeight(2);
					foreach (PropertyInfo livPi in lacbrPropCol) {
						livr.irsctActual.AddGap().Height = new Siberix.Report.FixedHeight(4);
						Siberix.Report.Tree.ITree livTree = livr.irsctActual.AddTree();
						Siberix.Report.Tree.INode livNode = livTree.Root;
						EmitirInfoDeObjeto_Hijos(vio, vio, livr, livNode, livPi);
					}
				}
        // Publishing happens only after every section has been added, because the PDF is written
        // from the finished report.
        EmitirPDFdeRptHelper(livr);
      }

      /// <summary>
      /// Renders one collection property of vioPadre under the given node. The node gets a caption
      /// naming the child type, with one subnode per element listing that element's simple
      /// properties; the method then recurses into the element's "co" properties with the element
      /// as the new parent. vio stays the top object at every depth, so its ioLng and ivcodObj
      /// drive all name lookups.
      /// </summary>
      private static void EmitirInfoDeObjeto_Hijos(IBrObjeto vio, object vioPadre, RptHelper vir, Siberix.Report.Tree.INode vioParentNode, PropertyInfo vioPropertyInfo) {
        // An empty collection returns before any styling, leaving the node's caption untouched.
        // The property value must be a non-null ICollection, or this line throws.
        if ((vioPropertyInfo.GetValue(vioPadre, null) as ICollection).Count == 0) return;
        vioParentNode.Caption.Width = new Siberix.Report.FixedWidth(400);
        vioParentNode.Caption.Borders = new Siberix.Report.Borders(Siberix.Graphics.Pens.Black, 10);
        vioParentNode.Caption.Paddings = new Siberix.Report.Paddings(5);
        vioParentNode.Caption.Background = new Siberix.Report.Background(Siberix.Graphics.Colors.Lavender);
        vioParentNode.Indent = 20;
        vioParentNode.Interval = 5;
        vioParentNode.Lines = new Siberix.Report.Tree.Lines(Siberix.Graphics.Pens.Blue);
        IText livsctText;
        // Derives the child type's name by dropping the "co" prefix and the last character, e.g.
        // "coItems" becomes "Items" and then "Item". A name shorter than three characters makes
        // Remove throw.
        string livNom = vioPropertyInfo.Name.Substring(2);
        livNom = livNom.Remove(livNom.Length - 1);
        livsctText = vioParentNode.Caption.AddText();
        livsctText.ApplyPattern(RptHelper.irtxpNormal);
        livsctText.AddContent(String.Format(GlosarioToolsUi.AbmHijosDeTipo, vio.ioLng.ivstrLng(livNom)));
        Siberix.Report.Tree.INode livSubNode;
        
        var enumer = (System.Collections.IEnumerable)vioPropertyInfo.GetValue(vioPadre, null);
        foreach (object nn in enumer) {
          livSubNode = vioParentNode.AddNode();
          livSubNode.Caption.Width = new Siberix.Report.FixedWidth(300);
          livSubNode.Caption.Borders = new Siberix.Report.Borders(Siberix.Graphics.Pens.Black, 10);
          livSubNode.Caption.Paddings = new Siberix.Report.Paddings(5);
          livSubNode.Caption.Background = new Siberix.Report.Background(new Siberix.Graphics.Color(240, 240, 220));
          livsctText = livSubNode.Caption.AddText();
          livsctText.ApplyPattern(RptHelper.irtxpNormal);
      
          PropertyInfo[] lacbrPropiedades = nn.GetType().GetProperties();
          List<PropertyInfo> lacbrPropCol = new List<PropertyInfo>();
          foreach (PropertyInfo livPi in lacbrPropiedades) {
            // Only the code property named after the top object's ivcodObj is skipped here; unlike
            // the top level, the matching ivnom property is still shown.
            if (livPi.Name == "ivcod" + vio.ioLng.ivcodObj) {
              //ignora el codigo porque ya sali'o en la cabezera..
              continue;
            }
            if (livPi.Name.StartsWith("co")) {
              lacbrPropCol.Add(livPi);
            }
            else {
              string valorDeProp, nombreDeProp;
              if (GetValorDeProp(livPi, nn, out nombreDeProp, out valorDeProp)) {
                // All properties of one element share a single text block, separated by line
                // breaks.
                livsctText.AddRichContent(String.Format(GlosarioToolsUi.UiBr_DescripcionDosPtosYValor, nombreDeProp, @"<b>" + System.Security.SecurityElement.Escape(valorDeProp) + @"</b>"));
                livsctText.AddLineBreak();
              }
            }
          }

          if (lacbrPropCol.Count > 0) {
            foreach (PropertyInfo livPi in lacbrPropCol) {
              // Each nested collection gets its own subtree under this element's node, so the
              // tree's depth follows the depth of the object graph.
              EmitirInfoDeObjeto_Hijos(vio, nn, vir, livSubNode, livPi);
            }
          }
        } //foreach como hijo...

        return;
      }

      /// <summary>
      /// Returns true when the property should be shown, with a localized name and a formatted
      /// value in the out parameters. Both out values stay null when it returns false. The names
      /// listed below return false before the property is even read.
      /// </summary>
      private static bool GetValorDeProp(PropertyInfo vioPropertyInfo, object vio, out string rivstrNomDeProp, out string rivstrValorDeProp) {
        rivstrNomDeProp = null;
        rivstrValorDeProp = null;

        IVLng lio = null;
        string livstrNomObjeto = null;
        switch (vioPropertyInfo.Name) {
          case "ivblnModificable":
          case "ivblnModificado":
          case "ivblnNuevo":
          case "ivblnBorrado":
          case "ivcodLng":
          case "ivcod":
          case "ivnom":
          case "ivdtuCrea":
          case "ivdtuUltM":
          case "ivnumCnnOwner":
          case "ivcodUsuaCrea":
          case "ivcodUsuaM":
          case "ioLng":
          case "ivblnNewOrden":
          case "ivnroOrden":
          case "ioVSelCollection":
          case "ivblnGCnnRaiz":
          case "aoAccions":
          case "avcodLngAltsCargados":
          case "ivxmlUltimoBrDcBr":
            return false;
          default:
            // The connection code and name are shown only when the current principal's connection
            // type is LimitadoAUA. The principal must implement ICyladorPrincipal, or the cast
            // yields null and the access throws.
            if (vioPropertyInfo.Name == "ivcodGCnn" || vioPropertyInfo.Name == "ivnomGCnn"){
              if ((System.Threading.Thread.CurrentPrincipal as ICyladorPrincipal).ieTipoCnn != Selriro.MileVex.UiBrDc.eTipoCnn.LimitadoAUA)
                return false;  
            }
            object objPropertyInfoValue = vioPropertyInfo.GetValue(vio, null);
            bool livblnMostrarLaPropiedad = false;
            if (objPropertyInfoValue == null) {
              livblnMostrarLaPropiedad = false;
            }
            else {
              // Translations come from the object's ioLng when it is an IBrObjeto, otherwise from
              // an IBrPadre; an object that is neither makes this access throw.
              if (vio is IBrObjeto) lio = (vio as IBrObjeto).ioLng;
              else lio = (vio as IBrPadre).ioLng;
              livstrNomObjeto = vio.GetType().Name;
              if (objPropertyInfoValue is string) {
                // Null values and empty strings are both hidden.
                livblnMostrarLaPropiedad = !String.IsNullOrEmpty(objPropertyInfoValue as string);
                if (livblnMostrarLaPropiedad)
                  rivstrValorDeProp = objPropertyInfoValue.ToString();
              }
              else if (vioPropertyInfo.Name.Substring(0, 2) == "ie") {
                rivstrValorDeProp = lio.ivstrLng(livstrNomObjeto + "_" + vioPropertyInfo.Name + "_" + objPropertyInfoValue.ToString());
                if (String.IsNullOrEmpty(rivstrValorDeProp)) {
                  rivstrValorDeProp = objPropertyInfoValue.ToString();
                }
                livblnMostrarLaPropiedad = true;
              }
              else if (vioPropertyInfo.Name.Substring(0, 2) == "io") {
                livblnMostrarLaPropiedad = false;
              }
              else if (objPropertyInfoValue is Boolean) {
                if ((Boolean)objPropertyInfoValue == true) {
                  rivstrValorDeProp = GlosarioToolsUi.UiBr_si;
                }
                else {
                  rivstrValorDeProp = GlosarioToolsUi.UiBr_no;
                }
                livblnMostrarLaPropiedad = true;
              }
              else {
                rivstrValorDeProp = objPropertyInfoValue.ToString();
                livblnMostrarLaPropiedad = true;
              }
            }
            if (livblnMostrarLaPropiedad) {
              // The label is looked up under the key Type_Property and falls back to the bare
              // property name.
              rivstrNomDeProp = lio.ivstrLng(livstrNomObjeto + "_" + vioPropertyInfo.Name);
              if (String.IsNullOrEmpty(rivstrNomDeProp)) rivstrNomDeProp = vioPropertyInfo.Name;
            }

            return livblnMostrarLaPropiedad;
        }
      }

      /// <summary>
      /// Asks TmpFileMgr for a path with a pdf extension and deletes any existing file there so
      /// Publish writes a fresh one. Process.Start then hands the path to the shell, which opens it
      /// with the associated viewer.
      /// </summary>
      public static void EmitirPDFdeRptHelper(RptHelper vir) {
        Siberix.Report.Report bsrSibRptHand = vir.irrpt;
        String bsrPathPDF = TmpFileMgr.GetTmpFile("pdf");
        if (File.Exists(bsrPathPDF))
          File.Delete(bsrPathPDF);
        bsrSibRptHand.Publish(bsrPathPDF, Siberix.Report.FileFormat.PDF);
        Process.Start(bsrPathPDF);
      }
    }
}
