#region Using directives

using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Deployment.Application;
using System.Web;
using System.Xml.Serialization;

#endregion

namespace Selriro.ZalsaVik.Deploy
{
	/// <summary>
	/// Reads the launch parameters from the ClickOnce activation URL or the command line.
	/// </summary>
	public static class QueryStringHelper
	{
		/// <summary>
		/// Returns a new dictionary every call; empty when there are no parameters.
		/// </summary>
		public static Dictionary<string, string> GetQueryStringParams()
		{
            Dictionary<string, string> vioDiccionario = new Dictionary<string, string>();
			// ClickOnce
			if (ApplicationDeployment.IsNetworkDeployed)
			{
                System.Uri vioQueryData = ApplicationDeployment.CurrentDeployment.ActivationUri;
                // An activation without a query string leaves the dictionary empty.
                if (vioQueryData != null && vioQueryData.Query.Length > 0)
                {
                    vioDiccionario = ParseQueryString(vioQueryData.Query);
                }
			}
			else
			{
				// From the command line
                string[] aliargs = System.Environment.GetCommandLineArgs();
                if (aliargs.Length == 0) return vioDiccionario;
                // All arguments, including the executable path at index 0, are joined with "&"
                // into one query string, so the path also becomes a key.
                if (aliargs.Length > 1)
                {
                    bool vixxx = true;
                    StringBuilder siargs = new StringBuilder();
                    foreach (string liarg in aliargs)
                    {
                        if (!vixxx) siargs.Append("&");
                        else vixxx = false;
                        siargs.Append(liarg);
                    }
                    vioDiccionario = ParseQueryString(siargs.ToString());
                }
                else vioDiccionario = ParseQueryString(aliargs[0]);
			}

			return vioDiccionario;
		}

		/// <summary>
		/// Parse a query string into its component key and value parts
		/// </summary>
		/// <param name="queryString">The raw query string value, with or without the leading '?'</param>
		/// <returns>A dictionary of all the parsed keys and values</returns>
		public static Dictionary<string, string> ParseQueryString(string queryString)
		{
            Dictionary<string, string> vioReturn = new Dictionary<string, string>();

			// Null and empty input return an empty dictionary before indexing the first character.
			if (string.IsNullOrEmpty(queryString)) return vioReturn;

			// remove the leading '?'
			// Each key and value is decoded after the split, so an encoded "&" or "=" inside a
			// value stays part of that value.
			if(queryString[0] == '?')
			{
				queryString = queryString.Substring(1);
			}

            string[] alistrar = queryString.Split('&');
			foreach (string liar in alistrar)
			{
				string lir = liar.Trim();
				if (!string.IsNullOrEmpty(lir))
				{
                    // A pair with more than one "=" is dropped silently; a bare key is stored with
                    // a null value.
                    string[] lalistrItems = lir.Split('=');
					if (lalistrItems.Length == 1)
					{
						// A repeated key keeps the last value given for it.
						vioReturn[HttpUtility.UrlDecode(lalistrItems[0])] = null;
					}
					if (lalistrItems.Length == 2)
					{
						vioReturn[HttpUtility.UrlDecode(lalistrItems[0])] = HttpUtility.UrlDecode(lalistrItems[1]);
					}
				}
			}

			return vioReturn;
        }
	}
}
