namespace Selriro.ZalsaVik.Wpf.Forms {
	/// <summary>
	/// Interfaz que debe implementar el cliente del control gifXsltDesigner (y de las ventanas wpf que lo usan), 
	/// para que esté online a la idea de intervenir cuando se requiera generar archivos pdf
	/// </summary>
	public interface IgifXsltDesignerClient {
		/// <summary>
		/// El codigo xslt dinamico tal como está definido en el cliente (lugar en donde se definen las interfaces)
		/// </summary>
		string GetXsltDeCampoDinamico();

		/// <summary>
		/// true si el cliente toma el control de la generación del pdf sin utilizar los recursos del control gifXsltDesigner
		/// </summary>
		bool ivblnPDFFromClient {
			get;
		}
		/// <summary>
		/// Produces the output from the XML data, the XSLT and the already transformed data. It is
		/// used when ivblnPDFFromClient is true.
		/// </summary>
		string Generar(string vivxmlData, string vivxmlXslt, string vivxmlDataTransformed);
	}
}
