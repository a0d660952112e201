/*
 * Shows a dialog where the user picks one output type from up to five image buttons and toggles a
 * list of checkbox options. The constructor hides every type button not requested and builds one
 * checkbox per option, using the option's list index as its Tag. The checkbox handler writes each
 * change back into the caller's option objects and keeps them consistent, either by making them
 * mutually exclusive or by linking dependent options to their required ones. After OK or Cancel,
 * the caller reads ieTipoGOutSelected and coGOutOpcions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selriro.ZalsaVik;

namespace Selriro.ZalsaVik
{
  public partial class gifGOut : Form, IColorable
  {
    /// <summary>
    /// Chains to the two-argument constructor, so the exclusivity flag is still false while the
    /// checkboxes are being built.
    /// </summary>
    public gifGOut(eTipoGOut[] vaeTipoGOuts, List<GOutOpcion> vcoGOutOpcions, bool vivblnOpcionesExclusivas) : this(vaeTipoGOuts,vcoGOutOpcions)
    {
      mivblnOpcionesExclusivas = vivblnOpcionesExclusivas;
    }
    /// <summary>
    /// Opciones
    /// </summary>
    private List<GOutOpcion> mcoGOutOpcions = null;
    private bool mivblnOpcionesExclusivas = false;
    /// <summary>
    /// Parallel to mcoGOutOpcions: the checkbox at index i shows the option at index i.
    /// </summary>
    private List<micchk> mccchks = new List<micchk>();

    /// <summary>
    /// Opcion de Tipo de GOut .
    /// </summary>
    private eTipoGOut mieTipoGOutSelected = eTipoGOut.ClipBoard;


    public gifGOut(eTipoGOut[] vaeTipoGOuts, List<GOutOpcion> vcoGOutOpcions)
    {
      InitializeComponent();
      mcoGOutOpcions = vcoGOutOpcions;

      // With null, all five buttons stay visible and the selection stays ClipBoard. Otherwise the
      // array needs at least one element, because the default selection reads index 0.
      if (vaeTipoGOuts != null)
      {
        micoptClipBoard.Visible = false;
        micoptExcel.Visible = false;
        micoptWord.Visible = false;
        micoptPDF.Visible = false;
        micoptSpacFL.Visible = false;
        foreach (eTipoGOut leTipoGOut in vaeTipoGOuts)
        {
          switch (leTipoGOut)
          {
            case eTipoGOut.ClipBoard: micoptClipBoard.Visible = true; break;
            case eTipoGOut.SpacFL: micoptSpacFL.Visible = true ; break;
            case eTipoGOut.Excel: micoptExcel.Visible = true; break;
            case eTipoGOut.PDF: micoptPDF.Visible = true; break;
            case eTipoGOut.Word: micoptWord.Visible = true; break;
          }
        }
        //Default el primero de los eTipoGOut.
        mieTipoGOutSelected = vaeTipoGOuts[0];
      }

      //inicializo las opciones del GOut
      if (mcoGOutOpcions != null)
      {
        for (int i=0; i<mcoGOutOpcions.Count; i++)
        {
          GOutOpcion loGOutOpcion= mcoGOutOpcions[i];
          micchk lmicchk = new micchk();
          mccchks.Add(lmicchk);
          lmicchk.Text = loGOutOpcion.ivstr;
          // The initial state is set before the handler is attached, so starting values trigger no
          // linked checking.
          lmicchk.Checked = loGOutOpcion.ivbln;
          lmicchk.Visible = true;
          lmicchk.AutoSize = true;
          lmicchk.Tag = i;
          lmicchk.Parent = micflpOpciones;
          lmicchk.CheckedChanged += licchk_CheckedChanged;
        }

      }

        Colorear(ColorPattern.GetColorPattern());

    }

    private void licchk_CheckedChanged(object sender, EventArgs e)
    {
      // The Tag holds the option's list index. Writing Checked back into ivbln is what lets the
      // caller see the choices through coGOutOpcions.
      GOutOpcion loGOutOpcion = mcoGOutOpcions[(int)(sender as micchk).Tag];
      loGOutOpcion.ivbln = (sender as micchk).Checked;

      if ((sender as micchk).Checked)
      {
        //marcado
        if (mivblnOpcionesExclusivas)
        {
          // Each uncheck re-enters this handler, so options that depend on the ones being cleared
          // are cleared too.
          foreach (micchk loMicchk in mccchks)
          {
            if (loMicchk != (sender as micchk))
              loMicchk.Checked = false;
          }
        }
        else
        {//Ahora si no son opciones exclusivas, puedo tener opciones adicionales que solo son posibles si esta marcada la original.
          if (loGOutOpcion.ivnumIdxOutOpcionObligatoriaJuntoAEsta.HasValue)
          {
            // For example, if option 2 has index 0 as its required companion, checking option 2
            // also checks option 0.
            mccchks[loGOutOpcion.ivnumIdxOutOpcionObligatoriaJuntoAEsta.Value].Checked = true;
          }
        }
      }
      else
      {
        //Desmarcada
        for (int i = 0; i < mcoGOutOpcions.Count; i++)
        {
          if (i != (int)(sender as micchk).Tag)
          {
            //Busco todas las que van unidas a esta...
            if (mcoGOutOpcions[i].ivnumIdxOutOpcionObligatoriaJuntoAEsta.HasValue)
            {
              if (mcoGOutOpcions[i].ivnumIdxOutOpcionObligatoriaJuntoAEsta.Value == (int)(sender as micchk).Tag)
              {
                mccchks[i].Checked = false;
              }
            }
          }
        }
      }

    }

    public gifGOut(List<GOutOpcion> vcoGOutOpcions) : this(null, vcoGOutOpcions)
    {}

    

    public void Colorear(ColorPattern vioColorPattern)
    {
      vioColorPattern.actualizarClrControles(this);
    }
    public List<GOutOpcion> coGOutOpcions
    {
      get
      {
        return mcoGOutOpcions;
      }
    }

    private void miccmdCancelar_Click(object sender, EventArgs e)
    {
      // Setting DialogResult closes the form when it is shown modally.
      DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

    private void miccmdOk_Click(object sender, EventArgs e)
    {
      DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    private void gifGOut_Load(object sender, EventArgs e)
    {

    }

    public eTipoGOut ieTipoGOutSelected
    {
      get
      {
        return mieTipoGOutSelected;
      }
    }

    private void micoptTipoGOut_CheckedChanged(object sender, EventArgs e)
    {
      // Strips the six-character "micopt" prefix, so "micoptExcel" becomes "Excel". This runs
      // whether the button was checked or unchecked.
      switch ((sender as Control).Name.Substring(6))
      {
        case "ClipBoard": mieTipoGOutSelected = eTipoGOut.ClipBoard; break;
        case "Excel": mieTipoGOutSelected = eTipoGOut.Excel; break;
        case "SpacFL": mieTipoGOutSelected = eTipoGOut.SpacFL; break;
        case "PDF": mieTipoGOutSelected = eTipoGOut.PDF; break;
        case "Word": mieTipoGOutSelected = eTipoGOut.Word; break;
      }
    }
  }
}
