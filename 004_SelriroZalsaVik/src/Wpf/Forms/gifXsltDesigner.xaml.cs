/*
 * Turns XML data plus an XSLT stylesheet into a report file, and hosts an editor window for trying
 * such stylesheets. The static Generar overloads funnel down to one path: an object is
 * XML-serialized, ivxmlDeCert runs the transform, and its output is loaded as a Siberix report
 * definition and published to a temporary file whose path is returned. The window keeps the sample
 * data and a standard stylesheet, and checks that both texts parse as XML before previewing them
 * as XML or PDF or accepting them. It can also insert a field snippet supplied by an
 * IgifXsltDesignerClient.
 */
using Selriro.ZalsaVik;
using Selriro.ZalsaVik.BrToUi;
using Selriro.MileVex.UiBrDc;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace Selriro.ZalsaVik.Wpf.Forms
{
	/// <summary>
	/// Lógica de interacción para gifXsltDesigner.xaml
	/// </summary>
	public partial class gifXsltDesigner : Window
	{
static public string Generar(string vioxmlTransformed)
{
	// The input is already transformed report XML; it is published as PDF and the printing
	// preferences are discarded.
	return Generar(vioxmlTransformed, Siberix.Report.FileFormat.PdfFile);
}
static public string Generar(string vioxmlTransformed, Siberix.Report.FileFormat vieFileFormat)
{
	Siberix.Report.Preferences.IPreferences lioPP = null;
	return Generar(vioxmlTransformed, vieFileFormat, out lioPP);
}
static public string Generar(string vioxmlTransformed, Siberix.Report.FileFormat vieFileFormat, out Siberix.Report.Preferences.IPreferences rioPrintingPreferences)
{
	string livstrRetorno = null;
	Siberix.Report.Report loReport = new Siberix.Report.Report();
	// The transformed XML must be a report definition the Siberix Report class can load.
	loReport.Load(new StringReader(vioxmlTransformed));
			// The extension follows the format: PdfFile gets pdf and XpsDocument gets xps, while
			// any other format uses the manager's default name.
			switch (vieFileFormat)
			{
				case Siberix.Report.FileFormat.PdfFile:
					livstrRetorno = TmpFileMgr.GetTmpFile("pdf");
					break;
				case Siberix.Report.FileFormat.XpsDocument:
					livstrRetorno = TmpFileMgr.GetTmpFile("xps");
					break;
				default:
					livstrRetorno = TmpFileMgr.GetTmpFile();
					break;
			}
	// Any existing file at that path is removed before Publish writes to it.
	if (File.Exists(livstrRetorno)) File.Delete(livstrRetorno);
	loReport.Publish(livstrRetorno, vieFileFormat);
	// The preferences are read from the report after publishing and handed back through the out
	// parameter.
	rioPrintingPreferences = loReport.Preferences;
	return livstrRetorno;
}
static public string Generar(string vivxmlData, string vivxmlXslt)
{
	// The data is an XML string here, and no request is passed, so xsl:param values are not
	// substituted.
	return Generar(ivxmlDeCert(vivxmlData, vivxmlXslt));
}
static public string Generar(object vioData, string vivxmlXslt)
{
	return Generar(vioData, vivxmlXslt, null);
}
static public string Generar(object vioData, string vivxmlXslt, IBrToUiRequest vioBrToUiRequest)
{
	Siberix.Report.Preferences.IPreferences lioPP = null;
	return Generar(vioData, vivxmlXslt, Siberix.Report.FileFormat.PdfFile, vioBrToUiRequest, out lioPP);
}
static public string Generar(object vioData, string vivxmlXslt, Siberix.Report.FileFormat vieFileFormat, IBrToUiRequest vioBrToUiRequest, out Siberix.Report.Preferences.IPreferences rioPrintingPreferences)
{
	string livstrRetorno = null;
	StringBuilder lixmlInfoSb = new StringBuilder();
	XmlWriterSettings xws = new XmlWriterSettings
	{
		Indent = true
	};
	// The serializer is built for the runtime type of vioData, so a null object throws
	// NullReferenceException here.
	XmlSerializer livbljXs = new XmlSerializer(vioData.GetType());
	XmlWriter xw = XmlWriter.Create(lixmlInfoSb, xws);
	livbljXs.Serialize(xw, vioData);
	xw.Flush();
	xw.Close();
	string livstrxmlInfo = lixmlInfoSb.ToString();

	// The indented serialized XML becomes the transform input, and the chosen format and the
	// preferences flow through to the publishing overload.
	return Generar(ivxmlDeCert(livstrxmlInfo, vivxmlXslt, vioBrToUiRequest), vieFileFormat, out rioPrintingPreferences);
}
static public string ivxmlDeCert(string vivxmlInfo, string vivxmlXslt)
{
	return ivxmlDeCert(vivxmlInfo, vivxmlXslt, null);
}
static public string ivxmlDeCert(string vivxmlInfo, string vivxmlXslt, IBrToUiRequest vioBrToUiRequest)
{
	XmlReader lixmlReader = XmlReader.Create(new StringReader(vivxmlInfo));

	string lixmlXslt = null;
	// Trimming matters because an XML declaration preceded by whitespace would fail to parse.
	lixmlXslt = vivxmlXslt.Trim();

	// Parameter substitution runs only when a request object is supplied and the text contains
	// xsl:param anywhere, including inside comments.
	if (lixmlXslt.Contains("<xsl:param") && vioBrToUiRequest != null)
	{
		// Se incluyó un parámetro xsl:param

		// Se intentará crear un nuevo xml con los parámetros sustituidos por su valor correspondiente.
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.PreserveWhitespace = true;
		xmlDocument.LoadXml(lixmlXslt);

		XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
		nsmgr.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");     // Add the namespace.

		// Only parameters that are direct children of an xsl:stylesheet root match; params under
		// xsl:transform or inside templates are left as written.
		XmlNodeList lioParams = xmlDocument.SelectNodes("//xsl:stylesheet/xsl:param", nsmgr);

		if (lioParams != null)
		{
			foreach (XmlNode loXmlN in lioParams)
			{
				// Each parameter's current text is passed to GetData. A string result replaces
				// that text, and a null result keeps the original value.
				string livstrValor = (vioBrToUiRequest.GetData("xsl:param", loXmlN.InnerText, eTipoDatoEmbebidoCorto.Texto, null) as string);
				if (livstrValor != null)
				{
					loXmlN.InnerText = livstrValor;
				}

			}
			// Because whitespace was preserved on load, the rewritten stylesheet differs from the
			// input only in the substituted values.
			lixmlXslt = xmlDocument.OuterXml;
		}
	}

	XslCompiledTransform xslCompile = new XslCompiledTransform();
	StringBuilder lioXslt = new StringBuilder();
	lioXslt.Append(lixmlXslt);
	XmlReader lixr = XmlReader.Create(new StringReader(lioXslt.ToString()));

	XsltArgumentList lioParamsXslt = new XsltArgumentList();
	ICyladorPrincipal lioIDP = Thread.CurrentPrincipal as ICyladorPrincipal;
	// logo.bmp lives in the working directory and is deleted first, so no file remains from an
	// earlier run when the principal has no logo. The stylesheet learns which case applies from
	// the ivblnLogo parameter, with "true" or "false".
	if (File.Exists("logo.bmp")) File.Delete("logo.bmp");
	if (lioIDP.ioimgLogo != null)
	{
		lioIDP.ioimgLogo.Save("logo.bmp");
		lioParamsXslt.AddParam("ivblnLogo", "", "true");
	}
	else
		lioParamsXslt.AddParam("ivblnLogo", "", "false");

	// Script blocks in the stylesheet are enabled during compilation.
	xslCompile.Load(lixr, new XsltSettings { EnableScript = true }, null);

	StringBuilder lioXmlDepurado = new StringBuilder();

	XmlWriterSettings xws = new XmlWriterSettings();
	xws.Indent = true;
	xws.IndentChars = "\t";
	// The tab-indented transform output is returned as a string; disposing the writer flushes it
	// into the builder.
	using (XmlWriter xw = XmlWriter.Create(lioXmlDepurado, xws))
	{
		xslCompile.Transform(lixmlReader, lioParamsXslt, xw);
	}

	return lioXmlDepurado.ToString();
}

		/// <summary>
		/// The trimmed editor text that a caller reads after the dialog returns true.
		/// </summary>
		public string ivxmlXslt { get { return mictxtXslt.Text.Trim(); } }
		private void miccmdCancelar_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		/// <summary>
		/// OK accepts the stylesheet only when it is well-formed XML; it is not compiled as XSLT at
		/// this point.
		/// </summary>
		private void miccmdOk_Click(object sender, RoutedEventArgs e)
		{
			StringBuilder lioXslt = new StringBuilder(mictxtXslt.Text.Trim());
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(lioXslt.ToString());
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(Properties.Resources.gifXsltDesigner_VerificarXML_xmlInvalido, ex.Message));
				return;
			}

			DialogResult = true;
		}
		string mivxmlInfo = null;
		string mivxmlXsltStd = null;
		IgifXsltDesignerClient mioXsltDesignerClient = null;
		/// <summary>
		/// The OK button is hidden when editing is not allowed, and the add-field button is hidden
		/// without a client. The sample data is then loaded through the reset handler with null
		/// arguments.
		/// </summary>
		public gifXsltDesigner(string vivxmlInfo, string vivxmlXslt, bool vivblnModificable, string vivxmlXsltStd, IgifXsltDesignerClient vioXsltDesignerClient)
		{
			mioXsltDesignerClient = vioXsltDesignerClient;
			InitializeComponent();

			mictxtXslt.Text = vivxmlXslt;
			mictxtXml.Text = vivxmlInfo;

			mivxmlInfo = vivxmlInfo;
			mivxmlXsltStd = vivxmlXsltStd;

			if (!vivblnModificable)
			{
				miccmdOk.Visibility = Visibility.Hidden;
				MessageBox.Show(Properties.Resources.gifXsltDesigner_NoModificable);
			}

			if(vioXsltDesignerClient==null)
			{
				miccmdAddCpo.Visibility = Visibility.Hidden;
			}

			miccmdResetXml_Click(null, null);
		}

		string ivxmlInfoDalvedor()
		{
			// Sets the data box to the stored sample and returns that same text, so the reset
			// handler's assignment repeats it.
			return mictxtXml.Text = mivxmlInfo;
		}

		private void miccmdResetXml_Click(object sender, RoutedEventArgs e)
		{
			mictxtXml.Text = ivxmlInfoDalvedor();
		}

		/// <summary>
		/// Shared by the two output buttons and dispatched by the sender's Name. The data text is
		/// checked first and then the stylesheet text, each only for well-formedness in the same
		/// XmlDocument.
		/// </summary>
		private void miccmdOut_Click(object sender, RoutedEventArgs e)
		{
			// Ver que los Xmls estén bien
			XmlDocument lioXmlInfo = new XmlDocument();
			try
			{
				lioXmlInfo.LoadXml(mictxtXml.Text);
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(Properties.Resources.gifXsltDesigner_VerificarXML_xmlInvalido, ex.Message));
				return;
			}

			StringBuilder lioXslt = new StringBuilder(mictxtXslt.Text.Trim());
			try
			{
				lioXmlInfo.LoadXml(lioXslt.ToString());
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format(Properties.Resources.gifXsltDesigner_VerificarXML_xmlInvalido, ex.Message));
				return;
			}

			try
			{
				// No request object is passed, so xsl:param values stay as written during the
				// preview.
				string livstrFormDeCert = ivxmlDeCert(mictxtXml.Text, mictxtXslt.Text);
				string livstrResult = string.Empty;
				switch ((sender as Control).Name)
				{
					case "miccmdXml":
						// GetTempFileName creates an empty .tmp file; appending .xml yields a
						// separate path that receives the output.
						livstrResult = System.IO.Path.GetTempFileName() + ".xml";
						File.WriteAllText(livstrResult, livstrFormDeCert);
						break;
					case "miccmdPDF":
						if (mioXsltDesignerClient != null)
						{
							// When the client produces the PDF itself, a null path means nothing
							// is opened.
							if (mioXsltDesignerClient.ivblnPDFFromClient)
							{
								livstrResult = mioXsltDesignerClient.Generar(mictxtXml.Text, mictxtXslt.Text, livstrFormDeCert);
								if (livstrResult == null) return;
							}
							else
							{
								livstrResult = gifXsltDesigner.Generar(livstrFormDeCert);
							}
						}
						else
						{
							livstrResult = gifXsltDesigner.Generar(livstrFormDeCert);
						}
						break;
				}

				// The resulting file is opened with the application associated with its extension.
				System.Diagnostics.Process.Start(livstrResult);
			}
			catch (Exception ex)
			{
				// The full exception text is shown first, followed by the inner exception's
				// message on its own.
				MessageBox.Show(ex.ToString());
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
			}
		}

		private void miccmdXsltReset_Click(object sender, RoutedEventArgs e)
		{
			// Confirmation is asked only when the editor is not empty; answering No keeps the
			// current stylesheet.
			if (!string.IsNullOrEmpty(mictxtXslt.Text))
				if (MessageBox.Show(Properties.Resources.gifXsltDesigner_XmlXsltResetOk, "", MessageBoxButton.YesNo) == MessageBoxResult.No) return;
			mictxtXslt.Text = mivxmlXsltStd;
		}

		private void miccmdAddCpo_Click(object sender, RoutedEventArgs e)
		{
			string livstrRegistro = mioXsltDesignerClient.GetXsltDeCampoDinamico();
			if (livstrRegistro != null)
			{
				// The snippet replaces the current selection, or is inserted at the caret; a null
				// result leaves the text unchanged.
				mictxtXslt.SelectedText = livstrRegistro;
			}
		}
	}
}
