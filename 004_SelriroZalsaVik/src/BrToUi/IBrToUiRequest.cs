/*
 * Lets business code ask the user interface to show a message, pick one of several options by
 * index, or supply a typed value.
 */
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik.BrToUi
{
	public interface IBrToUiRequest { 
		void Msg(string vivstr);
		int GetIdxStringWithOptions(string vivcod, string vivstr, string[] vavstrOptions, int vivnumIdxDefault);
		object GetData(string vivcod, string vivstr, eTipoDatoEmbebidoCorto vieTipoDatoEmbebidoCorto, object vioDefault);
	}
}
