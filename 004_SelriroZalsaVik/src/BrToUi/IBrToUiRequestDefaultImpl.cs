/*
 * Shows modal dialogs to answer the IBrToUiRequest interface: a topmost message, an option picker
 * that returns the chosen index, and a prompt for a typed value. GetData picks the dialog by the
 * short embedded data type. When a WPF Application exists, it runs the dialog through that
 * application's Dispatcher.Invoke; otherwise it shows the dialog directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Wpf.Forms;


namespace Selriro.ZalsaVik.BrToUi
{
	public class IBrToUiRequestDefaultImpl : IBrToUiRequest
	{
		void IBrToUiRequest.Msg(String vivstr)
		{
			// The throwaway owner form with TopMost set keeps the message box in front of other
			// windows.
			MessageBox.Show(new Form() { TopMost = true }, vivstr);
		}
		int IBrToUiRequest.GetIdxStringWithOptions(String vivcod, String vivstr, String[] vavstrOptions, int vivnumIdxDefault)
		{
			var lopframeInputBox = new gifGInputBox(vivstr, new List<string>(vavstrOptions), null, vivnumIdxDefault);

			var lopdialogResult = lopframeInputBox.ShowDialog();

			// Cancel maps to -1, so callers can tell it apart from a valid index, which starts at
			// 0.
			if (lopdialogResult == System.Windows.Forms.DialogResult.Cancel)
				return -1;

			return (int)lopframeInputBox.ioResultado;
		}


		object IBrToUiRequest.GetData(String vivcod, String vivstr, eTipoDatoEmbebidoCorto vieTipoDatoEmbebidoCorto, Object vioDefault)
		{
			// Stays null unless a dialog is confirmed. The lambdas capture it, and Invoke runs
			// them synchronously, so it is set before the return.
			Object lio = null;

			switch (vieTipoDatoEmbebidoCorto)
			{
				case eTipoDatoEmbebidoCorto.cpScriptDotNET:
					if (System.Windows.Application.Current == null)
					{
						var lopframeNota = new gifNota(false, vivstr);
						
						// Only a string default prefills the note; any other default starts it
						// empty.
						lopframeNota.ivobs = (vioDefault is string) ? (string)vioDefault : "";
						var lonulldialogResult = lopframeNota.ShowDialog();
						if (lonulldialogResult.Value)
							lio = lopframeNota.ivobs;
					}
					else
					{
						System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
						{

							var lopframeNota = new gifNota(false, vivstr);
							
							lopframeNota.ivobs = (vioDefault is string) ? (string)vioDefault : "";
							var lonulldialogResult = lopframeNota.ShowDialog();
							if (lonulldialogResult.Value)
								lio = lopframeNota.ivobs;
						}));
					}
					break;
				case eTipoDatoEmbebidoCorto.SiNo:
					if (System.Windows.Application.Current == null)
					{
						// Yes gives true and No gives false. Cancel matches no case and leaves
						// null, so the caller sees three distinct outcomes.
						var lopdialogResult = MessageBox.Show(vivstr, "", MessageBoxButtons.YesNoCancel);
						switch (lopdialogResult)
						{
							case DialogResult.Yes:
								lio = true;
								break;
							case DialogResult.No:
								lio = false;
								break;
						}

					}
					else
					{
						System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
						{
							var lopdialogResult = MessageBox.Show(vivstr, "", MessageBoxButtons.YesNoCancel);
							switch (lopdialogResult)
							{
								case DialogResult.Yes:
									lio = true;
									break;
								case DialogResult.No:
									lio = false;
									break;
							}
						}));
					}
					break;
				default:
					if (System.Windows.Application.Current == null)
					{
						// Every other type goes to the input box built with that type and the
						// default, which yields ioResultado.
						var lopframeInputBox3 = new gifGInputBox(vivstr, vieTipoDatoEmbebidoCorto, vioDefault);
						var lopdialogResult = lopframeInputBox3.ShowDialog();
						if (lopdialogResult != System.Windows.Forms.DialogResult.Cancel)
							lio = lopframeInputBox3.ioResultado;
					}
					else
					{
						System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
						{

							var lopframeInputBox3 = new gifGInputBox(vivstr, vieTipoDatoEmbebidoCorto, vioDefault);
							var lopdialogResult = lopframeInputBox3.ShowDialog();
							if (lopdialogResult != System.Windows.Forms.DialogResult.Cancel)
								lio = lopframeInputBox3.ioResultado;
						}));
					}
					break;
			}

			return lio;
		}
	}
}
