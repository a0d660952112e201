/*
 * Describes an invocable item with a code, name and icon, invoked with or without query
 * parameters.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Selriro.ZalsaVik.IFace
{
	public interface IIFaceCylador
	{
		string ivcod { get; }
		string ivnom { get; }
		bool ivblnInvocable { get; }
		void Invocar();
		void Invocar(Dictionary<string, string> vcoQueryParams);
		Icon ioIcon { get; }
	}
}
