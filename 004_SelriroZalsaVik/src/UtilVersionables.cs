namespace Selriro.ZalsaVik
{
	using Selriro.MileVex.UiBr;
	using Selriro.MileVex.UiBrDc;
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using System.Windows.Forms;
	using wfr = Selriro.ZalsaVik.Wpf.Forms;
	using System.Text;
	using Selriro.ZalsaVik.Resources;

	/// <summary>
	/// Helpers that turn a versionable record's state into display text, toolbar buttons and
	/// workflow transitions. Every method reads ieEstadoVersion, so a new state value has to be
	/// handled in each switch here.
	/// </summary>
	public static class UtilVersionables
	{
		/// <summary>
		/// Builds the one-line version caption. Draft-type states (the default branch) show the
		/// state name, the author and the start date, but no version number, because none is
		/// assigned until approval.
		/// </summary>
		public static string ivstrInfoVersion(IBrObjetoVersionable vio)
		{
			switch (vio.ieEstadoVersion)
			{
				case eEstadoVersion.Vigente:
					// ToUpper is applied to the format template before the values are inserted, so
					// the user and approver names keep their own casing.
					return string.Format(GlosarioToolsUi.Versionable_VersionVigente.ToUpper(), vio.ivnroVersion, vio.ivdtuIni.ToShortDateString(), vio.ivnomUsuaAut, vio.ivnomUsuaApro);
				case eEstadoVersion.Historica:
					return string.Format(GlosarioToolsUi.Versionable_VersionHistorica.ToUpper(), vio.ivnroVersion, vio.ivdtuIni.ToShortDateString(), vio.ivdtuFin.ToShortDateString(), vio.ivnomUsuaAut, vio.ivnomUsuaApro);

				case eEstadoVersion.Inexistente:
					// A record that has never been saved has no version to describe, so the
					// caption is empty.
					return "";


				default:
					return string.Format(GlosarioToolsUi.Versionable_VersionFutura, VeEstadoVersions.coVeEstadoVersions[vio.ieEstadoVersion].ivnom.ToUpper(), vio.ivnomUsuaAut, vio.ivdtuIni.ToShortDateString());
			}
		}

		/// <summary>
		/// Builds the multi-line info text: state, author, caption, approver, reviewers and the
		/// current or expected version number. vcoVs may be queried (its filters are changed and it
		/// is read) when the next number has to be worked out.
		/// </summary>
		public static string ivstrInfo(IBrObjetoVersionable vio, IVSelCollectionVersionable vcoVs)
		{
			StringBuilder loSb = new StringBuilder();
			loSb.AppendLine(VeEstadoVersions.coVeEstadoVersions[vio.ieEstadoVersion].ivnom);
			loSb.AppendFormat("{0}{1}{2}", GlosarioToolsUi.UiBr_Autor, vio.ivnomUsuaAut, Environment.NewLine);
			loSb.AppendFormat("{0} ", ivstrInfoVersion(vio));
			loSb.AppendLine();
			switch (vio.ieEstadoVersion)
			{
				case eEstadoVersion.Historica: //Aprobo
				case eEstadoVersion.Vigente: //Aprobo
					loSb.AppendFormat("{0} ", GlosarioToolsUi.Versionable_Aprobo);
					break;
				case eEstadoVersion.BorradorRechazado:
					loSb.AppendFormat("{0} ", GlosarioToolsUi.Versionable_Rechazo);
					break;
				case eEstadoVersion.Borrador: //Aprobara
				case eEstadoVersion.BorradorEsperandoRevision: //Aprobara
				case eEstadoVersion.BorradorEsperandoAprobacion: //Aprobara
					loSb.AppendFormat("{0} ", GlosarioToolsUi.Versionable_Aprobara);
					break;
			} //switch
			// A stored approver name wins. Without one, the approver is taken from the controller,
			// which shows a group name, or a user name falling back to the user code.
			if (vio.ivnomUsuaApro != null) loSb.AppendLine(vio.ivnomUsuaApro);
			else
			{
				if (vio.ioControladorVersion != null
				) //<-- Puede ser null dado que en una nueva versión todavía no está
				{
					if (vio.ioControladorVersion.ieTipoAprobadorVersion == eTipoRevisorVersion.Grup)
					{
						loSb.AppendLine(string.Format(GlosarioToolsUi.Versionable_AprobaraGrup, vio.ioControladorVersion.ivnomAprobador));
					}
					else //Usuario
					{
						if (vio.ioControladorVersion.ivnomAprobador != null)
						{
							loSb.AppendLine(vio.ioControladorVersion.ivnomAprobador);
						}
						else
						{
							loSb.AppendLine(vio.ioControladorVersion.ivcodAprobador);
						} //if
					} //if
				}
			} //if
			loSb.AppendLine();
			if (vio.ioControladorVersion != null
			) //<-- Puede ser null dado que en una nueva versión todavía no está
			{
				if (vio.ioControladorVersion.aoRevisorVersions.Length > 0)
				{
					loSb.AppendLine(GlosarioToolsUi.BrV_FltCodRevisor);
					foreach (IRevisorVersion loRv in vio.ioControladorVersion.aoRevisorVersions)
					{
						if (loRv.ieTipoRevisorVersion == eTipoRevisorVersion.Grup)
						{
							loSb.AppendLine(string.Format(" > {0}: {1} ({2})", GlosarioToolsUi.eTipoRevisorVersion_Grup, loRv.ivnomRevisor, loRv.ivblnRevisado ? GlosarioToolsUi.BrV_FltBlnRevisado : "?"));
						}
						else //Usuario
						{
							loSb.AppendLine(string.Format(" > {0}: {1} ({2})", GlosarioToolsUi.eTipoRevisorVersion_Usua, loRv.ivnomRevisor, loRv.ivblnRevisado ? GlosarioToolsUi.BrV_FltBlnRevisado : "?"));
						}
					} //for
				} //if
				loSb.AppendLine();
			} //if
			// Historic and current versions show their real number. Every other state shows the
			// number the version is expected to receive.
			if (vio.ieEstadoVersion == eEstadoVersion.Historica || vio.ieEstadoVersion == eEstadoVersion.Vigente)
				loSb.AppendFormat("{0} ", GlosarioToolsUi.Versionable_NroVersion);
			else
				loSb.AppendFormat("{0} ", GlosarioToolsUi.Versionable_NroVersionFutura);
			if (vio.ieEstadoVersion == eEstadoVersion.Historica || vio.ieEstadoVersion == eEstadoVersion.Vigente)
				loSb.AppendLine(vio.ivnroVersion.ToString());
			else
			{
				// A version number entered by hand counts only when a new version is required, the
				// number is above 1 and the record is new in force.
				if (vio.ioControladorVersion != null
				    && vio.ioControladorVersion.ivblnRequiereNuevaVersion
				    && vio.ioControladorVersion.ivnroNuevaVersion > 1
				    && vio.ivblnVigenteNuevo)
				{
					//Nro. de versión indicado manualmente
					loSb.AppendLine(string.Format(GlosarioToolsUi.Versionable_NroNuevaVersionManual,
						vio.ioControladorVersion.ivnroNuevaVersion));
				}
				else
				{
					//Averiguar el nro. de la nueva versión
					vcoVs.coFlts.AsignarFltDirecto("ivcod" + vio.GetType().Name, ((IBrObjeto) vio).ivcod);
					vcoVs.DbLeerVersion(0, eTiempoDeVersion.VigenteYPasado);
					if (vcoVs.Count > 0)
					{
						short lvPrimeroVersionConferidoRequerido = 0;
						// Keeps the highest approved version number. For approved versions 1, 2
						// and 3 this yields 3. The record then shows 4 if a new version is
						// required, or says it will keep 3 if not.
						for (int i = 0; i < vcoVs.Count; i++)
							if ((vcoVs[i] as IVSelItemVersionable).ivnroVersion
							    > lvPrimeroVersionConferidoRequerido)
								lvPrimeroVersionConferidoRequerido =
									(vcoVs[i] as IVSelItemVersionable).ivnroVersion;
						if (vio.ioControladorVersion == null || vio.ioControladorVersion.ivblnRequiereNuevaVersion)
							loSb.AppendLine((lvPrimeroVersionConferidoRequerido + 1).ToString());
						else
							loSb.AppendLine(string.Format(GlosarioToolsUi.Versionable_VersionMantendraActual,
								lvPrimeroVersionConferidoRequerido.ToString()));
					}
					else
						loSb.AppendLine(GlosarioToolsUi.Versionable_NroVersionUno);
				}
			}

			//Última conf. de Br.Dc.
			if (!string.IsNullOrEmpty(((IBrObjeto) vio).ivxmlUltimoBrDcBr))
				loSb.AppendFormat("{0}{1}", "Ultima Confirmacion:", ((IBrObjeto) vio).ivxmlUltimoBrDcBr);

			return loSb.ToString();
		}

		/// <summary>
		/// Transfiere la autoría del objeto versionable a otro usuario, o bien lo vuelve a borrador
		/// </summary>
		/// <param name="vcvcodGCnnsCompatibles">Accede a grupos con
		/// gcnn igual a alguno de estos o bien sin acceso a GCnn
		/// </param>
		public static bool TransferirAutoria(IBrObjetoVersionable vio,
			Type vitVUsuas, Type vitVGrups,
			Dictionary<string, object> vcvcodFltAdicionalesEnGrups,
			List<string> vcvcodGCnnsCompatibles)
		{
			// Transfer is the default, so only Completa and Revisada offer the choice of going
			// back to draft. If that choice is cancelled (null), neither branch below runs and the
			// method still returns true.
			eAccionTransferirAutoria? loeSeleccion = eAccionTransferirAutoria.ieTransferirAutoria;
			if(vio.ieEstadoVersion==eEstadoVersion.BorradorEsperandoRevision ||
			   vio.ieEstadoVersion == eEstadoVersion.BorradorEsperandoAprobacion)
			{
				loeSeleccion = SelAccionTransferirAutoria();
			}
			else
			{
				// In the other states the only possible action is transfer, so a plain yes/no
				// confirmation is enough.
				if (DialogResult.No == CyladorMessageBox.Show(
						GlosarioToolsUi.AbmVersionableConfirmarTransferenciaAutoria,
						"", MessageBoxButtons.YesNo))
					return false;
			}

			if (loeSeleccion == eAccionTransferirAutoria.ieTransferirAutoria)
			{
				//Seleccionar nuevo autor
				IVSelCollection loVUsuas = (IVSelCollection) Activator.CreateInstance(vitVUsuas);
				gifGSel2 frm = new gifGSel2(loVUsuas);
				frm.ShowDialog();
				if (frm.DialogResult == System.Windows.Forms.DialogResult.Cancel) return false;
				IVSelItem loVSelItemUsua = frm.ioVSelItem;
				if (loVSelItemUsua == null) return false;
				//Comprobar que sea distinto al autor actual
				if (vio.ivcodUsuaAut == (string) loVSelItemUsua.aoKeys[0])
				{
					CyladorMessageBox.Show(Properties.Resources.UtilVersionables_TrfAMismoAutor);
					return false;
				}
				//Mostrar los GRUP del nuevo autor
				IVSelCollection loVGrups = (IVSelCollection)Activator.CreateInstance(vitVGrups);
				// Extra caller filters are applied before the user filter, so the group lookup
				// respects them as well.
				if(vcvcodFltAdicionalesEnGrups!=null)
				{
					foreach (KeyValuePair<string, object> item in vcvcodFltAdicionalesEnGrups)
					{
						loVGrups.coFlts.AsignarFltDirecto(item.Key,item.Value);
					}
				}
				loVGrups.coFlts.AsignarFltDirecto("ivcodUsua", (string) loVSelItemUsua.aoKeys[0]);
				loVGrups.coFlts.AsignarFltDirecto("ivblnDistinct", true);
				loVGrups.coFlts.AsignarFltDirecto(string.Format("ivblnAbm{0}", vio.GetType().Name), true);
				loVGrups.DbLeer();
				// If the group selection supports an AbmApro filter for this type, the Abm filter
				// is cleared and the groups are read again by approval rights instead. Otherwise
				// the Abm result from the first read stands.
				if (loVGrups.coFlts.Contains(string.Format("ivblnAbmApro{0}", vio.GetType().Name)))
				{
					loVGrups.coFlts[string.Format("ivblnAbm{0}", vio.GetType().Name)].Reset();
					loVGrups.coFlts.AsignarFltDirecto(string.Format("ivblnAbmApro{0}", vio.GetType().Name), true);
					loVGrups.DbLeer(0, true);
				}
				// The new author must belong to at least one group with rights on this type. The
				// message lists the extra filters so the user can see what limited the search.
				if (loVGrups.Count == 0)
				{
					string lvstrMensaje = Properties.Resources.UtilVersionables_TransferirAutoriaIncorrecta;
					if (vcvcodFltAdicionalesEnGrups != null)
					{
						foreach (KeyValuePair<string, object> item in vcvcodFltAdicionalesEnGrups)
						{
							lvstrMensaje += Environment.NewLine + string.Format("{0}:{1}",loVGrups.coFlts[item.Key].ivnom,item.Value);
						}
					}
					CyladorMessageBox.Show(lvstrMensaje);
					return false;
				}

				//Comprobar el/los gcnn del autor optado respecto de vcvcodGCnnsCompatibles
				if (vcvcodGCnnsCompatibles != null)
				{
					// "-" stands for "no GCnn" as described in the parameter doc. The caller's
					// list is modified in place, and the "-" entry also appears in the error
					// message below.
					if (!vcvcodGCnnsCompatibles.Contains("-")) vcvcodGCnnsCompatibles.Add("-");
					loVUsuas.coFlts.ReSet();
					loVUsuas.coFlts.AsignarFltDirecto("ivcodUsua", (string) loVSelItemUsua.aoKeys[0]);
					loVUsuas.coFlts.AsignarFltDirecto("ivblnDistinct", true);
					// The GCnn filter is applied only on direct database connections. On other
					// connection types the loop checks group membership alone.
					if (((ICyladorPrincipal) Thread.CurrentPrincipal).ieTipoCnn == eTipoCnn.Directa)
					{
						loVUsuas.coFlts.AsignarFltDirecto("UsuaGrup.ivcodGCnn", vcvcodGCnnsCompatibles);
					}
					// The group key position defaults to 0 and is searched by name only when the
					// key is composite.
					int lviFilaArreglo = 0; //Posición de ivcodGrup en el vector de keys
					if (((IVSelItem) loVGrups[0]).aoKeys.Length > 1)
					{
						for (int i = 0; i < ((IVSelItem) loVGrups[0]).aoKeys.Length; i++)
						{
							if (((IVSelItem) loVGrups[0]).avstrKeyNames[i] == "ivcodGrup")
							{
								lviFilaArreglo = i;
								break;
							} //if
						} //for (int i = 0;
					}

					bool lvblnEncontroCompatibles = false;
					// Stops at the first group in which the chosen user also passes the GCnn
					// filter. One compatible group is enough.
					foreach (IVSelItem loGrup in loVGrups)
					{
						loVUsuas.coFlts.AsignarFltDirecto("UsuaGrup.ivcodGrup", (string) loGrup.aoKeys[lviFilaArreglo]);
						loVUsuas.DbLeer();
						if (loVUsuas.Count > 0)
						{
							lvblnEncontroCompatibles = true;
							break;
						}
					}

					if (!lvblnEncontroCompatibles)
					{
						CyladorMessageBox.Show(string.Format(
							Properties.Resources.UtilVersionables_TransferenciaAutoriaUsuaIncorrectoGCnn,
							string.Join(";", vcvcodGCnnsCompatibles.ToArray())));
						return false;
					} //if
				}

				if (DialogResult.No == CyladorMessageBox.Show(
						string.Format(GlosarioToolsUi.AbmVersionableConfirmarTransferenciaAutoria2, Environment.NewLine,
							vio.ivnomUsuaAut, loVSelItemUsua.GetType().GetProperty("ivnomUsua").GetValue(loVSelItemUsua, null),
							((IBrObjeto) vio).ivcod, ((IBrObjeto) vio).ivnom),
						"", MessageBoxButtons.YesNo))
					return false;

				//Nota
				wfr.gifNota loFrmNota = new wfr.gifNota(false,
					GlosarioToolsUi.AbmVersionableConfirmarTransferenciaAutoriaNota);

				// Closing the note without accepting only asks whether to cancel. Answering No
				// goes ahead with the transfer using the note text as it stands.
				if (!loFrmNota.ShowDialog().Value)
				{
					if (DialogResult.Yes == CyladorMessageBox.Show(
							GlosarioToolsUi.ConfirmarCancelacionDeOperacion, "",
							MessageBoxButtons.YesNo))
						return false;
				}

				// The wait cursor is set back to Default only on a normal return. If
				// TransferirAutoria throws, it stays on the wait cursor.
				Cursor.Current = Cursors.WaitCursor;
				vio.ioControladorVersion.TransferirAutoria(loVSelItemUsua, loFrmNota.ivobs);
				Cursor.Current = Cursors.Default;
			}//TransferirAutoria en Autor
			else if (loeSeleccion == eAccionTransferirAutoria.ieVolverABorrador)
			{
				wfr.gifNota loFrmNota = new wfr.gifNota(false,
					GlosarioToolsUi.UiBr_Razon);
				if (!loFrmNota.ShowDialog().Value)
				{
					if (DialogResult.Yes == CyladorMessageBox.Show(
							GlosarioToolsUi.ConfirmarCancelacionDeOperacion, "",
							MessageBoxButtons.YesNo))
						return false;
				}
				Cursor.Current = Cursors.WaitCursor;
				// Going back to draft keeps the current author and only records the reason.
				vio.ioControladorVersion.ModificarEstado(eEstadoVersion.Borrador, loFrmNota.ivobs);
				Cursor.Current = Cursors.Default;
			}
			return true;
		}

		/// <summary>
		/// Lanza el formulario modal para que se seleccione una de las dos opciones posibles
		/// </summary>
		/// <returns>Una nullable de eAccionTransferirAutoria (null indica cancelación, 
		/// no selección) </returns>
		public static eAccionTransferirAutoria? SelAccionTransferirAutoria()
		{
			List<string> lvstrOpciones = new List<string>();
			lvstrOpciones.Add(Properties.Resources.eAccionTransferirAutoria_TransferirAutoria);
			lvstrOpciones.Add(Properties.Resources.eAccionTransferirAutoria_VolverABorrador);

			gifGInputBox loFrm = new gifGInputBox(GlosarioToolsUi.UiBr_SeleccioneLaAccionARealizar, lvstrOpciones, 0);
			if (loFrm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return null;
			else if ((int) loFrm.ioResultado == 1) return eAccionTransferirAutoria.ieVolverABorrador;
			else return eAccionTransferirAutoria.ieTransferirAutoria;
		}

		/// <summary>
		/// Determina si el usuario tiene autoridad de GCnn para editar el obj versionable, 
		/// asigna el img y título a cada btn del toolbar y hace visibles los botones que correspondan
		/// </summary>
		public static void AsignarUIAccionVersionable(IBrObjetoVersionable vio,
			Button viccmdAccionVersionable1, Button viccmdAccionVersionable2,
			Button viccmdTransferirAutoria,
			ToolTip vioToolTip, ICyladorPrincipal vioPpal, string vivcodGCnn,
			string vivstrPrefijoPermiso)
		{
			// All three buttons are hidden first. Each state then shows only the ones it allows,
			// and any early return leaves them hidden.
			IBrObjeto loiObjVersionable = (IBrObjeto) vio;
			viccmdTransferirAutoria.Visible = false;
			viccmdAccionVersionable1.Visible = false;
			viccmdAccionVersionable2.Visible = false;

			// Actions are offered only on the connection that owns the record.
			if (loiObjVersionable.ivnumCnnOwner != vioPpal.ivnumCnn) return;

			bool lvblnTienePermisoEdicion = false;

			//Reconstruyo el nombre de ccn
			//El string podría terminar con algo como:
			//Bienes.Productos, Selriro (punto final, sin gin), o gin.Seg. (punto final, donde gin e hijos son gin)
			//Se busca gin, quita .Prod, .Selriro o agrega si es necesario.
			string lvnsCcn = "";
			// Builds the role prefix from the namespace. For example, "Selriro.ginSeg" is cut at
			// "gin" to "ginSeg", has no dot, and becomes "ginSeg." If a dot remains, the text is
			// cut just after the first dot. The role is then "U-ginSeg.<TypeName><prefix>", or
			// "U-<TypeName><prefix>" when the namespace has no "gin".
			if (loiObjVersionable.GetType().Namespace.Contains("gin"))
			{
				lvnsCcn = loiObjVersionable.GetType().Namespace;
				//Busco /ginxxx, y si lo encuentro, lo resto de la cadena, quedando solo gin
				lvnsCcn = lvnsCcn.Substring(lvnsCcn.IndexOf("gin"));
				//Si no es gin.Seguridad, por ejemplo, sino Selriro o Prod, lo cortao al punto
				if (lvnsCcn.Contains(".")) { lvnsCcn = lvnsCcn.Substring(0, lvnsCcn.IndexOf(".") + 1); }
				else { lvnsCcn += "."; }
				//En este punto, lvnsCcn será solo "gin." o bien "gin.Seguridad."
			}

			string lvstrRol = string.Format("U-{0}{1}{2}", lvnsCcn, loiObjVersionable.GetType().Name,
				vivstrPrefijoPermiso ?? "");

			//Responsabilidades outbound
			switch (vio.ieEstadoVersion)
			{
				#region Responsab Outbound

				// On the current version, anyone with Abm or AbmApro rights may start a new
				// version or an empty draft. The (A) branch checks those rights against the given
				// GCnn and the B branch checks them without one.
				case eEstadoVersion.Vigente:
					//Comprobar autorización para ejecutar
					if (!string.IsNullOrEmpty(vivcodGCnn) && vivcodGCnn != "-") //(A)
					{
						lvblnTienePermisoEdicion = vioPpal.IsInRoleForGCnn(lvstrRol + ".Abm", vivcodGCnn)
						                           || vioPpal.IsInRoleForGCnn(lvstrRol + ".AbmApro", vivcodGCnn);
					}
					else //B
					{
						lvblnTienePermisoEdicion = vioPpal.IsInRole(lvstrRol + ".Abm")
						                           || vioPpal.IsInRole(lvstrRol + ".AbmApro");
					}
					viccmdAccionVersionable1.ImageKey = "RequiereNuevaVersion";
					viccmdAccionVersionable1.Tag = "RequiereNuevaVersion";
					vioToolTip.SetToolTip(viccmdAccionVersionable1, GlosarioToolsUi.Versionable_strNuevaVersion);
					viccmdAccionVersionable1.Visible = lvblnTienePermisoEdicion;
					viccmdAccionVersionable2.ImageKey = "NUEVO";
					viccmdAccionVersionable2.Tag = "NuevoBorrador";
					vioToolTip.SetToolTip(viccmdAccionVersionable2, GlosarioToolsUi.Versionable_strGenerarBorrador);
					viccmdAccionVersionable2.Visible = lvblnTienePermisoEdicion;
					break;

				case eEstadoVersion.Borrador:
					//Solo el autor ve los botones de Enviar a Apro, Cancelar
					if (vioPpal.ivcodUsua == vio.ivcodUsuaAut)
					{
						// The author gets the draft buttons only when there are no unsaved edits,
						// or when the object is new.
						if (!loiObjVersionable.ivblnModificado || loiObjVersionable.ivblnNuevo)
						{
							// Sending to approval is offered only if something changed compared
							// with the version in force.
							if (vio.ivblnVigenteModificado || vio.ivblnVigenteNewOrdenEnHijos)
							{
								viccmdAccionVersionable1.ImageKey = "TOAPRO";
								viccmdAccionVersionable1.Tag = "EnviarAApro";
								vioToolTip.SetToolTip(viccmdAccionVersionable1, GlosarioToolsUi.Versionable_strEnviarAApro);
								viccmdAccionVersionable1.Visible = true;
							}

							viccmdAccionVersionable2.ImageKey = "CancelBorrador";
							viccmdAccionVersionable2.Tag = "CancelarBorrador";
							vioToolTip.SetToolTip(viccmdAccionVersionable2, GlosarioToolsUi.Versionable_strCancelarBorrador);
							viccmdAccionVersionable2.Visible = true;
						}
					}

					break;

				case eEstadoVersion.BorradorEsperandoAprobacion:
					IRevisorVersion loRevSeleccionado = vio.ioControladorVersion.ioRevisorDePrincipal;
					if (loRevSeleccionado != null)
					{
						// Only a selected reviewer who has not yet reviewed, and who is not the
						// author, may approve or reject the review.
						if (!loRevSeleccionado.ivblnRevisado)
						{
							//Si está seleccionado en Revisor, no es necesario también
							//que tenga habilitado el acceso
							if (vioPpal.ivcodUsua != vio.ivcodUsuaAut)
							{
								viccmdAccionVersionable1.ImageKey = "SemaforoVerde";
								viccmdAccionVersionable1.Tag = "AprobarRevision";
								vioToolTip.SetToolTip(viccmdAccionVersionable1, GlosarioToolsUi.Versionable_strAprobarRevision);
								viccmdAccionVersionable1.Visible = true;
								viccmdAccionVersionable2.ImageKey = "SemaforoRojo";
								viccmdAccionVersionable2.Tag = "RechazarRevision";
								vioToolTip.SetToolTip(viccmdAccionVersionable2, GlosarioToolsUi.Versionable_strRechazarRevision);
								viccmdAccionVersionable2.Visible = true;
							}
						}
					}

					break;

				case eEstadoVersion.BorradorEsperandoRevision:
					//Comprobar autorización para ejecutar
					if (!string.IsNullOrEmpty(vivcodGCnn) && vivcodGCnn != "-") //(A)
					{
						lvblnTienePermisoEdicion = vioPpal.IsInRoleForGCnn(lvstrRol + ".AbmApro", vivcodGCnn);
					}
					else //B
					{
						lvblnTienePermisoEdicion = vioPpal.IsInRole(lvstrRol + ".AbmApro");
					}

					// In C#, | binds tighter than &&, so the user must always match the approver
					// (as that user or as a member of that group). AbmApro permission only lifts
					// the rule that the approver cannot be the author.
					if ((vio.ioControladorVersion.ieTipoAprobadorVersion == eTipoRevisorVersion.Usua
					     && vioPpal.ivcodUsua == vio.ioControladorVersion.ivcodAprobador
					     ||
					     vio.ioControladorVersion.ieTipoAprobadorVersion == eTipoRevisorVersion.Grup
					     && vioPpal.IsInGrup(vio.ioControladorVersion.ivcodAprobador))
					    && vioPpal.ivcodUsua != vio.ivcodUsuaAut | lvblnTienePermisoEdicion //<-- Super usuario
					   )
					{
						viccmdAccionVersionable1.ImageKey = "APRO";
						viccmdAccionVersionable1.Tag = "Aprobar";
						vioToolTip.SetToolTip(viccmdAccionVersionable1, GlosarioToolsUi.Versionable_strAprobar);
						viccmdAccionVersionable1.Visible = true;
						viccmdAccionVersionable2.ImageKey = "RECH";
						viccmdAccionVersionable2.Tag = "Rechazar";
						vioToolTip.SetToolTip(viccmdAccionVersionable2, GlosarioToolsUi.Versionable_strRechazar);
						viccmdAccionVersionable2.Visible = true;
					}

					break;

				// After a rejection, only the author can re-edit or resend.
				case eEstadoVersion.BorradorRechazado:
					//Solo el autor ve los botones de Enviar a Apro, ReEditar
					if (vioPpal.ivcodUsua == vio.ivcodUsuaAut)
					{
						viccmdAccionVersionable1.ImageKey = "EDIT";
						viccmdAccionVersionable1.Tag = "ReEditar";
						vioToolTip.SetToolTip(viccmdAccionVersionable1, GlosarioToolsUi.Versionable_strReEditar);
						viccmdAccionVersionable1.Visible = true;
						//Enviar a Apro
						viccmdAccionVersionable2.ImageKey = "TOAPRO";
						viccmdAccionVersionable2.Tag = "EnviarAApro";
						vioToolTip.SetToolTip(viccmdAccionVersionable2, GlosarioToolsUi.Versionable_strEnviarAApro);
						viccmdAccionVersionable2.Visible = true;
					}

					break;
			} //switch

			#endregion Responsab Outbound

			//Habilitar la transferencia de autoria a quienes tengan permiso de Abm o de seg.
			if (vio.ieEstadoVersion != eEstadoVersion.Historica
			    && vio.ieEstadoVersion != eEstadoVersion.Vigente
			    && vio.ieEstadoVersion != eEstadoVersion.Inexistente
			   )
			{
				//Comprobar autorización para ejecutar
				if (!string.IsNullOrEmpty(vivcodGCnn) && vivcodGCnn != "-") //(A)
				{
					lvblnTienePermisoEdicion = vioPpal.IsInRoleForGCnn(lvstrRol + ".Abm", vivcodGCnn)
					                           || vioPpal.IsInRoleForGCnn(lvstrRol + ".AbmApro", vivcodGCnn);
				}
				else //B
				{
					lvblnTienePermisoEdicion = vioPpal.IsInRole(lvstrRol + ".Abm")
					                           || vioPpal.IsInRole(lvstrRol + ".AbmApro");
				}

				// Users holding the "U-ginSeg.Usua" role may also transfer, even without edit
				// rights on the type.
				viccmdTransferirAutoria.Visible = lvblnTienePermisoEdicion
				                                  || vioPpal.IsInRole("U-ginSeg.Usua");
			}
		}

		/// <summary>
		/// Presenta el formulario para asignar un usuario o grup aprobador y luego
		/// lo transfiere a la clase ControladorVersion, junto con los revisores seleccionados;
		/// además solicita escribir una nota, que se devuelve para el cambio de estado.
		/// </summary>
		/// <param name="vivblnVigenteNuevo">A true en caso de alta en versionable</param>
		/// <param name="vcvcodGCnnCompatibles">Accede a grupos con
		/// gcnn igual a alguno de estos o bien sin acceso a GCnn
		/// </param>
		/// <param name="vitVUsuas">Type de VSel de usuarios, usado para seleccionar usuario</param>
		/// <param name="vitVGrups">Type de VSel de grupos</param>
		/// <param name="vcvcodFltAdicionalesEnGrups">Este diccionario podría contener filtros extras 
		/// para cuando lo selecciona de la lista de grupos</param>
		/// <param name="rivobsParaCambioDeEstado">Devuelve la nota que se escribió, para usarla
		/// en el cambio de estado
		/// </param>
		public static bool AsignarAprobador(IControladorVersion vioControladorVersion,
			bool vivblnVigenteNuevo, string vivcodUsuaAut, string vivcodObj,
			List<string> vcvcodGCnnCompatibles,
			Type vitVUsuas, Type vitVGrups,
			Dictionary<string, object> vcvcodFltAdicionalesEnGrups,
			string vivstrTitulo, string vivstrSubTitulo1, string vivstrSubTitulo2,
			out string rivobsParaCambioDeEstado)
		{
			// The out note starts empty, so every early return yields "".
			rivobsParaCambioDeEstado = "";
			gifGVersionableSelAprobador loForm = new gifGVersionableSelAprobador();
			loForm.IniciarInfo(vioControladorVersion, vivblnVigenteNuevo,
				vivcodUsuaAut, vivcodObj,
				vcvcodGCnnCompatibles, vitVUsuas, vitVGrups,
				vcvcodFltAdicionalesEnGrups, vivstrTitulo, vivstrSubTitulo1, vivstrSubTitulo2);
			// IniciarInfo can already set the result to Cancel, which aborts the step before the
			// form is shown.
			if (loForm.DialogResult == DialogResult.Cancel) return false;
			loForm.ShowDialog();
			if (loForm.DialogResult == System.Windows.Forms.DialogResult.Cancel) return false;
			wfr.gifNota loFrmNota = new wfr.gifNota(false);
			List<IRevisorVersion> loRevisoresAniadidos;
			if (!loFrmNota.ShowDialog().Value) return false;

			rivobsParaCambioDeEstado = loFrmNota.ivobs;

			// A version number is written only when the form supplied one. Otherwise the
			// controller keeps its own value.
			if (loForm.ivnroNuevaVersion.HasValue)
			{
				vioControladorVersion.ivnroNuevaVersion = loForm.ivnroNuevaVersion.Value;
			} //if

			//Remuevo aquellos que fueron eliminados en el formulario
			for (int i = vioControladorVersion.aoRevisorVersions.Length - 1; i >= 0; i--)
			{
				IRevisorVersion loRv = vioControladorVersion.aoRevisorVersions[i];
				if (!loForm.coRevisorVersions.Contains(loRv))
				{
					vioControladorVersion.RemoveRevisor(loRv.ivnroRevisor);
				}
			}


			//Acreditar los revisores añadidos en el formulario
			loRevisoresAniadidos =
				new List<IRevisorVersion>(vioControladorVersion.aoRevisorVersions);
			foreach (IRevisorVersion loRev in loForm.coRevisorVersions)
			{
				if (!loRevisoresAniadidos.Contains(loRev))
				{
					vioControladorVersion.AddRevisor(loRev.ieTipoRevisorVersion, loRev.ivcodRevisor, loRev.ivnomRevisor);
				}
			}
			// When no user was chosen, a group is assumed, and its name is read through reflection
			// from the "ivnomGrup" property.
			if (loForm.ioVUsua != null)
			{
				vioControladorVersion.AsignarAprobador(eTipoRevisorVersion.Usua, (string) loForm.ioVUsua.aoKeys[0],
					(string) loForm.ioVUsua.GetType().GetProperty("ivnomUsua").GetValue(loForm.ioVUsua, null));
			}
			else
			{
				//Se seleccionó un grup
				IVSelItem lioVGrup = loForm.ioVGrup;
				int lviFilaArreglo = 0; //Posición de ivcodGrup en el vector de keys
				if (lioVGrup.aoKeys.Length > 1)
				{
					for (int i = 0; i < lioVGrup.aoKeys.Length; i++)
					{
						if (lioVGrup.avstrKeyNames[i] == "ivcodGrup")
						{
							lviFilaArreglo = i;
							break;
						} //if
					} //for (int i = 0;
				}

				vioControladorVersion.AsignarAprobador(eTipoRevisorVersion.Grup, (string) lioVGrup.aoKeys[lviFilaArreglo],
					(string) lioVGrup.GetType().GetProperty("ivnomGrup").GetValue(lioVGrup, null));
			}

			return true;
		}

		/// <summary>
		/// Procesa la acción versionable indicada por el botón del toolbar
		/// </summary>
		/// <param name="vio">Debe convertirse a IBrObjeto</param>
		/// <param name="rivxmlUltimoBrDcBr">Retorna el último xml de Br.Dc. del objeto luego de aprobarse
		/// </param>
		/// <param name="vivcodGCnn">Si la clase ya conoce algún codGCnn lo pasa en esta variable, 
		/// para comprobar los permisos de aprobación
		/// </param>
		/// <param name="vcvcodGCnnCompatibles">Accede a grupos con
		/// gcnn igual a alguno de estos o bien sin acceso a GCnn
		/// </param>
		public static bool ProcesarAccionVersionable(IBrObjetoVersionable vio,
			Type vitVUsuas, Type vitVGrups,
			Dictionary<string, object> vcvcodFltAdicionalesEnGrups, string vivcodAccion, string vivcodGCnn,
			List<string> vcvcodGCnnCompatibles, string vivstrPrefijoPermiso,
			out string rivstrMsg, out string rivxmlUltimoBrDcBr,
			out eTipoDeVersionableSeleccionado rieTipoDeVersionableSeleccionado)
		{
			// All out values are set first. A cancelled dialog then leaves SeleccionCancelada and
			// a null xml.
			rivstrMsg = "";
			rivxmlUltimoBrDcBr = null;
			rieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.SeleccionCancelada;

			wfr.gifNota loFrm;

			switch (vivcodAccion)
			{
				// The proposed revision is the current number plus 1. Only the selection type is
				// returned here, and the caller creates the draft.
				case "RequiereNuevaVersion":
					if (DialogResult.No == CyladorMessageBox.Show(
							string.Format("¿Desea generar un borrador para la revisión número {0} de [{1}-{2}]?",
								vio.ivnroVersion + 1, ((IBrObjeto) vio).ivcod, ((IBrObjeto) vio).ivnom),
							"", MessageBoxButtons.YesNo))
						return false;
					rieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.BorradorNuevoDeExistente;
					break;
				case "NuevoBorrador":
					if (DialogResult.No == CyladorMessageBox.Show(
							string.Format("¿Desea comenzar un nuevo borrador?"),
							"", MessageBoxButtons.YesNo))
						return false;
					rieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.BorradorNuevoVacio;
					break;
				case "EnviarAApro":
					if (!vio.ivblnVigenteModificado && !vio.ivblnVigenteNewOrdenEnHijos
					   )
					{
						// Sending to approval with no changes against the version in force is an
						// error, not a silent no-op.
						throw new ApplicationException(GlosarioToolsUi.AbmVersionableErrorAprobacionSinCambios);
					}

					//Soy super usuario?
					bool lvblnTienePermisoEdicion = false;
					//El string podría terminar con algo como:
					//Bienes.Productos, Selriro (punto final, sin gin), o gin.Seg. (punto final, donde gin e hijos son gin)
					//Se busca gin, quita .Prod, .Selriro o agrega si es necesario.
					string lvnsCcn = "";
					if (vio.GetType().Namespace.Contains("gin"))
					{
						lvnsCcn = vio.GetType().Namespace;
						//Busco /ginxxx, y si lo encuentro, lo resto de la cadena, quedando solo gin
						lvnsCcn = lvnsCcn.Substring(lvnsCcn.IndexOf("gin"));
						//Si no es gin.Seguridad, por ejemplo, sino Selriro o Prod, lo cortao al punto
						if (lvnsCcn.Contains(".")) { lvnsCcn = lvnsCcn.Substring(0, lvnsCcn.IndexOf(".") + 1); }
						else { lvnsCcn += "."; }
						//En este punto, lvnsCcn será solo "gin." o bien "gin.Seguridad."
					}

					string lvstrRol = string.Format("U-{0}{1}{2}", lvnsCcn,
						vio.GetType().Name, vivstrPrefijoPermiso ?? "");

					ICyladorPrincipal loPrinc = (ICyladorPrincipal) Thread.CurrentPrincipal;
					//Comprobar autorización para ejecutar
					if (!string.IsNullOrEmpty(vivcodGCnn) && vivcodGCnn != "-") //(A)
					{
						lvblnTienePermisoEdicion = loPrinc.IsInRoleForGCnn(lvstrRol + ".AbmApro", vivcodGCnn);
					}
					else //B
					{
						lvblnTienePermisoEdicion = loPrinc.IsInRole(lvstrRol + ".AbmApro");
					}

					// A user with AbmApro rights skips approver assignment and goes straight to
					// approval through a recursive call with "Aprobar".
					if (lvblnTienePermisoEdicion)
					{
						return ProcesarAccionVersionable(vio, vitVUsuas, vitVGrups, 
							vcvcodFltAdicionalesEnGrups, "Aprobar", vivcodGCnn,vcvcodGCnnCompatibles, vivstrPrefijoPermiso,
							out rivstrMsg, out rivxmlUltimoBrDcBr,
							out rieTipoDeVersionableSeleccionado);
					}
					else
					{
						string lvobsAuxParaEvitarLSMessage;
						if (AsignarAprobador(vio.ioControladorVersion,
							vio.ivblnVigenteNuevo, vio.ivcodUsuaAut, vio.GetType().Name,
							vcvcodGCnnCompatibles, vitVUsuas, vitVGrups,
							vcvcodFltAdicionalesEnGrups,
							((IBrObjeto) vio).ivnom,
							((IBrObjeto) vio).ivcod,
							vivcodGCnn ?? "",
							out lvobsAuxParaEvitarLSMessage))
						{
							// The state changes to BorradorEsperandoRevision only if an approver was actually
							// assigned and the note was accepted.
							vio.ioControladorVersion.ModificarEstado(
								eEstadoVersion.BorradorEsperandoRevision, lvobsAuxParaEvitarLSMessage);
							if (vio.ivblnVigenteBorrado)
								rivstrMsg = GlosarioToolsUi.AbmAvisoNuevaVersionEnviadaParaEliminacion;
							else
								rivstrMsg = GlosarioToolsUi.AbmAvisoNuevaVersionEnviadaParaAprobacion;
						}
					}

					break;


				case "AprobarRevision":
					if (DialogResult.No == CyladorMessageBox.Show(
							GlosarioToolsUi.AbmConfirmaRevisarBorrador,
							"", MessageBoxButtons.YesNo))
						return false;

					IRevisorVersion loRevisorDeCont = vio.ioControladorVersion.ioRevisorDePrincipal;

					//Alta nota de texto
					loFrm = new wfr.gifNota(false);
					if (!loFrm.ShowDialog().Value) return false;
					//Revisado y nota
					vio.ioControladorVersion.MarcarRevisado(loFrm.ivobs);
					break;

				case "Aprobar":
					//VOY A MIRAR si se va a borrar o modificar antes de cambiar el estado
					//xq sino el msj de borrado o de nueva versión no estará disponible
					bool lblnBorrarVigente = vio.ivblnVigenteBorrado;
					bool lblnGenerarNuevaVersion = vio.ioControladorVersion.ivblnRequiereNuevaVersion;
					if (vio.ivblnVigenteBorrado)
					{
						if (DialogResult.No == CyladorMessageBox.Show(
								GlosarioToolsUi.AbmConfirmaBorrarVigente,
								"", MessageBoxButtons.YesNo))
							return false;
						// Approving a deletion leaves nothing in force, so the caller is told to
						// show an empty draft.
						rieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.BorradorNuevoVacio;
					}
					else
					{
						if (DialogResult.No == CyladorMessageBox.Show(
								GlosarioToolsUi.AbmConfirmaAprobarBorrador,
								"", MessageBoxButtons.YesNo))
							return false;
						rieTipoDeVersionableSeleccionado = eTipoDeVersionableSeleccionado.VigenteOHistorico;
					}

					loFrm = new wfr.gifNota(false);
					if (!loFrm.ShowDialog().Value) return false;
					//Aprobar es para la ControladorVersion
					vio.ioControladorVersion.ModificarEstado(eEstadoVersion.Vigente, loFrm.ivobs);
					//Actualizar con el nuevo xml de Br.Dc.
					rivxmlUltimoBrDcBr = ((IBrObjeto) vio).ivxmlUltimoBrDcBr;
					if (lblnBorrarVigente)
						rivstrMsg = GlosarioToolsUi.AbmVersionEliminada;
					else
					{
						if (lblnGenerarNuevaVersion)
						{
							rivstrMsg = GlosarioToolsUi.AbmNuevaVersionGenerada;
						}
						else
							rivstrMsg = GlosarioToolsUi.UiBr_InformacionAlmacenada;
					}

					break;
				// Both rejection paths share one flow and both require a note.
				case "Rechazar":
				case "RechazarRevision":

					if (DialogResult.No == CyladorMessageBox.Show(
							GlosarioToolsUi.AbmConfirmaRechazarBorrador,
							"", MessageBoxButtons.YesNo))
					{
						return false;
					}

					//Alta nota obligatoria
					loFrm = new wfr.gifNota(true);
					if (!loFrm.ShowDialog().Value) return false;
					vio.ioControladorVersion.ModificarEstado(eEstadoVersion.BorradorRechazado, loFrm.ivobs);
					break;
				case "CancelarBorrador":
					if (DialogResult.No == CyladorMessageBox.Show(
							GlosarioToolsUi.AbmConfirmaCancelarBorrador,
							"", MessageBoxButtons.YesNo))
					{
						return false;
					}

					//Alta nota obligatoria
					loFrm = new wfr.gifNota(true);
					if (!loFrm.ShowDialog().Value) return false;
					// Cancelling a draft returns the record to the new state, and a note is
					// required.
					vio.ioControladorVersion.ModificarEstado(eEstadoVersion.Inexistente, loFrm.ivobs);
					break;
				case "ReEditar":
					// Re-editing records an empty note and asks for no confirmation.
					vio.ioControladorVersion.ModificarEstado(eEstadoVersion.Borrador, "");
					break;
			} //switch

			return true;
		}
	}
}
