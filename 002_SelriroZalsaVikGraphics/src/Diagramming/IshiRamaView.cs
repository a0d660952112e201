using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Graphics.WpfRes;
using Selriro.ZalsaVik.Wpf;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Windows.Media.Imaging;
using System.Xml;

namespace Selriro.ZalsaVik.Graphics.Diagramming {

    /// <summary>
    /// Implements the style, preference and data interfaces by forwarding each property to the
    /// matching settings object, so those objects hold the persisted values; this class itself
    /// keeps only tree links, derived points and UI objects.
    /// </summary>
    public class IshiRamaView : IIshiRamaViewStyle, IIshiRamaViewPref, IIshiRamaViewData, INotifyPropertyChanged
    {
        /// <summary>
        /// Start of this branch's line, at the text box end; children measure their insertion
        /// distance from this point along ivvalFi, and for the root it sits ivvalRho to the left of
        /// the host's right edge.
        /// </summary>
        private Point mioPtInicioLinea;
        /// <summary>
        /// End of the line, where the arrow tip touches the parent's line (for the root, just left
        /// of its own text box).
        /// </summary>
        private Point mioPtFinLinea;        
        /// <summary>
        /// Centre used to place the text rectangle; UbicarUITextoYLinea builds a box about twice
        /// the text width around it.
        /// </summary>
        private Point mioPtCentroTexto;
        /// <summary>
        /// Outer end of the branch: ivvalRho away from FinLinea against the (cos Fi, −sin Fi)
        /// direction; the text box lies between it and InicioLinea.
        /// </summary>
        private Point mioPtInicioVector;

        /// <summary>
        /// Null only for the root, which is created with depth 0; ReUbicar, DeterminarAnguloHijos
        /// at Fi = π and the non-root layout paths dereference it.
        /// </summary>
        private IshiRamaView mioIshiRamaViewParent = null;        
        private Ishikawa mioIshikawa = null;
        /// <summary>
        /// Order matters: PosicionarHijos gives the first half (rounded up) one angle and the rest
        /// the other, and the ioCyladorChartConfig keys follow this order.
        /// </summary>
        private ObservableCollection<IshiRamaView> mcoIshiRamaViews = new ObservableCollection<IshiRamaView> ();
        /// <summary>
        /// Depth 0 selects the root formulas (horizontal line ending at the host's right edge)
        /// throughout; depth up to 1 also gets larger text defaults in the constructor.
        /// </summary>
        private int mivnumProfundidad = 0;

        /// <summary>
        /// Wrapped, measured text; its FormattedText width and height drive every box and line
        /// calculation, so most geometry code needs it non-null.
        /// </summary>
        private DrText mioDrText = null;
        /// <summary>
        /// Model rectangle kept in step with the on-canvas box; icons, drag offsets, export and
        /// CorregirExtremos read its ioRect.
        /// </summary>
        private DrRectangle mioDrRectangle = null;
        /// <summary>
        /// Canvas child that hosts the bordered TextBlock with the designer template; its Content
        /// is the Border built in AddElements, which several setters cast back.
        /// </summary>
        private ContentControl mioRectShapeContent = null;
        private TextBlock mioTB = null;
        private DrLine mioDrLine = null;
        /// <summary>
        /// Drawn from InicioLinea to FinLinea with its arrow at FinLinea; several members treat a
        /// non-null value as the sign that AddElements has run.
        /// </summary>
        private ArrowLine mioLineShape = null;
        /// <summary>
        /// Icons are created only when needed and removed, with the field set back to null, when
        /// their condition clears.
        /// </summary>
        private Image mioImgObs = null;
        private Image mioImgTipoCausa = null;

        /// <summary>
        /// Sign (−1, 0 or 1) of the cross product telling which side of the parent's line the text
        /// centre lies on; AplicarDrag compares a new sign against it to detect a drag across that
        /// line.
        /// </summary>
        private int mivnumLadoActualRespectoARamaPadre = 0;

        private IshiRamaViewStyle mioIshiRamaViewStyle = null;
        private IshiRamaViewPref mioIshiRamaViewPref = null;
        private IshiRamaViewData mioIshiRamaViewData = null;

   
        /// <summary>
        /// Depth 0 and 1 branches get margin 10, font size +4 and border width 2. These go through
        /// the public setters, so mioIshikawa must be assigned first (OnPropertyChanged writes to
        /// it), and the new node can already mark the host as modified; the font setter's rebuild
        /// is a no-op here because no DrText exists yet.
        /// </summary>
        internal IshiRamaView(Ishikawa vioIshikawa, IshiRamaView vioIshiRamaViewParent, int vivnumProfundidad)
        {
            this.mioIshiRamaViewParent = vioIshiRamaViewParent;  
            this.mioIshikawa = vioIshikawa;
            mioIshiRamaViewPref = new IshiRamaViewPref (true);
            mioIshiRamaViewStyle = new IshiRamaViewStyle (true);
            mioIshiRamaViewData = new IshiRamaViewData (true);

            this.mivnumProfundidad = vivnumProfundidad;
            if (mivnumProfundidad <= 1)
            {
                ivvalMargenTexto = 10;                
                ivvalFontSize += 4;
                ivvalAnchoBorderTexto = 2;
            }
        }

        /// <summary>
        /// Keeps the previous DrText when the text is null. The string is wrapped first using the
        /// style's typeface, size and height-to-width ratio; the (0, 0) origin is replaced later in
        /// AddElements.
        /// </summary>
        private void CrearDrText ()
        {
            if (ivstr == null)  return;
            string lvistrWrapped = DrText.ivstrWrapped(ivstr, mioIshiRamaViewStyle.ioTypeFace, mioIshiRamaViewStyle.ivvalFontSize, mioIshiRamaViewPref.ivvalRatioHWenTexto);
            mioDrText = new DrText(lvistrWrapped, new Point(0, 0), mioIshiRamaViewStyle.ioTypeFace, mioIshiRamaViewStyle.ivvalFontSize, mioIshiRamaViewStyle.ioBrush, TextAlignment.Center);
        }

        /// <summary>
        /// Chooses where a new child goes on this branch's line and which angle it takes, then
        /// builds it, lays it out and creates its UI. Existing children are split by which side of
        /// this line their InicioLinea lies, and the widest free gap along the line, from 0 to
        /// ivvalRho, on either side gives the insertion point. A null vivstr leaves the child
        /// without a DrText, and the layout calls below read it.
        /// </summary>
        public IshiRamaView AddIshiRamaView(string vivstr)
        {
            double lvivFi = 0;
            double lviAngulo = 0;
            double lvirho0 = 0;
            double lvivwinicio = 0;
            double lvivwfin = 0;
            double lvirho0min = 0;
            double lvirho0max = 0;
            double lvivhimenor = 0;
            double lvivhimenormax = 0;
            int liusados = 0;
            int lijusados = 0;
            bool lbldentroextremo = false;
            List<double> lcohiResultantesmenores = new List<double>();
            List<double> lcohiResultantesmayores = new List<double>();

            
            // Positive cross product puts the child on one side ("mayores"); zero or negative puts
            // it on the other. Each side keeps the sum of its children's Fi so an average angle
            // can be reused.
            foreach (IshiRamaView lotemp in mcoIshiRamaViews)
            {
                double lvalCrossPoint = Vector.CrossProduct(lotemp.ioPtInicioLinea - mioPtInicioLinea, mioPtInicioLinea - mioPtFinLinea);

                if (lvalCrossPoint > 0)
                {                    
                    lcohiResultantesmayores.Add(lotemp.ivvalPuntoDeInsercion);
                    lvivwinicio += lotemp.ivvalFi;
                    liusados += 1;
                }
                else
                {                                  
                    lcohiResultantesmenores.Add(lotemp.ivvalPuntoDeInsercion);
                    lvivwfin += lotemp.ivvalFi;
                    lijusados += 1;
                }
            }
            // Sorted insertion points let the loops below measure gaps between neighbours.
            lcohiResultantesmenores.Sort();
            lcohiResultantesmayores.Sort();


            // Widest gap on the first side: start at 0, walk the sorted points, then close with
            // ivvalRho; the midpoint of the widest gap becomes the insertion point. Example:
            // ivvalRho 100 with points 30 and 60 gives gaps 30, 30 and 40, so the midpoint 80
            // wins.
            lvirho0min = 0;
            foreach (double lvitemp in lcohiResultantesmayores)
            {
                lvirho0 = lvitemp - lvirho0min;
                if (lvirho0 > lvirho0max)
                {
                    lvirho0max = lvirho0;
                    lvivFi = (lvirho0min + lvitemp) / 2;
                    lbldentroextremo = true;
                }
                lvirho0min = lvitemp;
            }
            lvirho0 = ivvalRho - lvirho0min;
            if (lvirho0 > lvirho0max)
            {
                lvirho0max = lvirho0;
                lvivFi = (lvirho0min + ivvalRho) / 2;
                lbldentroextremo = true;
            }

            // Same scan on the other side, sharing lvirho0max, so it only wins with a strictly
            // wider gap and ties stay with the first side. Continuing the example, a single point
            // at 50 gives a gap of 50 from 0, so the insertion point becomes 25 and
            // lbldentroextremo turns false.
            lvirho0min = 0;
            foreach (double lvitemp in lcohiResultantesmenores)
            {
                lvirho0 = lvitemp - lvirho0min;
                if (lvirho0 > lvirho0max)
                {
                    lvirho0max = lvirho0;
                    lvivFi = (lvirho0min + lvitemp) / 2;
                    lbldentroextremo = false;
                }
                lvirho0min = lvitemp;
            }
            lvirho0 = ivvalRho - lvirho0min;
            if (lvirho0 > lvirho0max)
            {
                lvirho0max = lvirho0;
                lvivFi = (lvirho0min + ivvalRho) / 2;
                lbldentroextremo = false;
            }
            
            // When a side has no children yet the gap result is discarded: the child goes to half
            // this line's length and takes one of the two standard child angles from
            // DeterminarAnguloHijos.
            if (lijusados == 0 || liusados == 0)
            {
                DeterminarAnguloHijos (out lvivhimenor, out lvivhimenormax);
                lvirho0 = DrPoint.ivvalDistanciaEntrePuntos(mioPtInicioLinea, mioPtFinLinea) / 2;
                lvivFi = lvirho0;                
                // No children at all: the first standard angle.
                if (liusados == 0 && lijusados == 0) lviAngulo = lvivhimenor;                    
                else if (liusados == 0)
                {
                    // Only the second side is in use: if its children's average Fi equals the
                    // first standard angle, the new child takes the second one, otherwise the
                    // first.
                    if (lvivwfin / lijusados == lvivhimenor) lviAngulo = lvivhimenormax;
                    else lviAngulo = lvivhimenor;
                }
                else
                {
                    if (lvivwfin / lijusados == lvivhimenor) lviAngulo = lvivhimenor;
                    else lviAngulo = lvivhimenormax;
                }
            }
            else
            {
                // Both sides in use: the child's transversal room is half the widest gap, and its
                // angle is the average Fi of the side where that gap was found.
                lvirho0 = lvirho0max / 2;
                if (lbldentroextremo) lviAngulo = lvivwinicio / liusados;    
                else lviAngulo = lvivwfin / lijusados;
            }
           

            // The child is one level deeper and linked to this node before its text is set,
            // because its setters notify through the shared host.
            IshiRamaView loIshiRamaView = new IshiRamaView(mioIshikawa, this, mivnumProfundidad + 1);
            loIshiRamaView.ivstr = vivstr; 
            mcoIshiRamaViews.Add(loIshiRamaView);            
            loIshiRamaView.ivvalFi = lviAngulo;
            loIshiRamaView.ivvalPuntoDeInsercion = lvivFi;
            // First-level children take ivvalRho from the host as half its height times |sin
            // ivvalAngulo|, deeper ones start at 100. Example: height 400 and angle π/6 give 100.
            if (mivnumProfundidad == 0) loIshiRamaView.ivvalRho = Math.Abs(mioIshikawa.ivvalHeight / 2 * Math.Sin(mioIshikawa.ivvalAngulo));
            else loIshiRamaView.ivvalRho = 100;

            // Computes the child's points before AddElements, which places the UI from those
            // points.
            loIshiRamaView.PosicionarHijos(lvirho0);

            // FindResource throws if the key is missing; a resource of another type becomes null
            // through the "as" cast and is passed on as the template.
            ControlTemplate lControlTemplate = mioIshikawa.FindResource("DesignerItemTemplate") as ControlTemplate;
            loIshiRamaView.AddElements(lControlTemplate);

            return loIshiRamaView;
        }

        /// <summary>
        /// Does nothing for a branch that is not a direct child. The subtree is deselected and its
        /// canvas elements removed before it leaves the collection, and the host selection is
        /// cleared afterwards.
        /// </summary>
        public void RemoveIshiRamaViewHijo (IshiRamaView vioIshiRamaViewHijo)
        {
            if (!mcoIshiRamaViews.Contains(vioIshiRamaViewHijo)) return;
            vioIshiRamaViewHijo.DeSelect();
            vioIshiRamaViewHijo.RemoveElements();            
            mcoIshiRamaViews.Remove(vioIshiRamaViewHijo);
            mioIshikawa.Select(null);
        }

        internal IshiRamaViewStyle ioIshiRamaViewStyle
        {
            get{ return mioIshiRamaViewStyle;}
        }

        /// <summary>
        /// Font family, style and weight setters rebuild the DrText and the live TextBlock through
        /// ReCrearTextoyUI, so size-dependent geometry follows the new metrics.
        /// </summary>
        public string ivstrFontFamily
        {
            get { return mioIshiRamaViewStyle.ivstrFontFamily; }
            set
            {
                mioIshiRamaViewStyle.ivstrFontFamily = value;
                ReCrearTextoyUI();
                OnPropertyChanged("ivstrFontFamily");
            }
        }
        public FontStyle ieFontStyle
        {
            get { return mioIshiRamaViewStyle.ieFontStyle; }
            set
            {
                mioIshiRamaViewStyle.ieFontStyle = value;
                ReCrearTextoyUI();
                OnPropertyChanged("ieFontStyle");
            }
        }
        public FontWeight ieFontWeight
        {
            get { return mioIshiRamaViewStyle.ieFontWeight; }
            set
            {
                mioIshiRamaViewStyle.ieFontWeight = value;
                ReCrearTextoyUI();
                OnPropertyChanged("ieFontWeight");
            }
        }
        /// <summary>
        /// Sizes below 1 and unchanged values are ignored without notification; otherwise the text
        /// and UI are rebuilt.
        /// </summary>
        public double ivvalFontSize
        {
            get { return mioIshiRamaViewStyle.ivvalFontSize; }
            set {
                if (value < 1) return;
                if (mioIshiRamaViewStyle.ivvalFontSize == value) return;
                mioIshiRamaViewStyle.ivvalFontSize = value;
                ReCrearTextoyUI();
                OnPropertyChanged("ivvalFontSize");
            }
        }
        public string ivcodSchema
        {
            get { return mioIshiRamaViewStyle.ivcodSchema; }
        }
        /// <summary>
        /// Skipped entirely when this node already carries the same schema code, which also skips
        /// its children. Otherwise the style takes the schema, children follow recursively, and the
        /// live text, background, line and border brushes are refreshed if AddElements has run. The
        /// line brush comes from the host's ioPenRama rather than from this node's style.
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            if (mioIshiRamaViewStyle.ivcodSchema == vioColorSchema.ivcodSchema) return;
            mioIshiRamaViewStyle.AsignarSchema(vioColorSchema);
            foreach (IshiRamaView lo in mcoIshiRamaViews)
            {
                lo.AsignarSchema(vioColorSchema);
            }
            if (mioRectShapeContent != null)
            {
                Pen loPenRama = mioIshikawa.ioIshikawaStyle.ioPenRama;
                mioTB.Foreground = mioIshiRamaViewStyle.ioBrush;
                mioTB.Background = mioIshiRamaViewStyle.ioBrushBg;
                mioLineShape.Stroke = loPenRama.Brush;
                ((Border)mioRectShapeContent.Content).BorderBrush = mioIshiRamaViewStyle.ioBrush;
            }
            OnPropertyChanged("ivcodSchema");
        }
        /// <summary>
        /// Unchanged colours are ignored. The live TextBlock is repainted from the style's ioBrush
        /// after the colour is stored; border and line brushes are not touched.
        /// </summary>
        public Color ioClrFont
        {
            get 
            { 
                return mioIshiRamaViewStyle.ioClrFont; 
            }
            set 
            {
                if (mioIshiRamaViewStyle.ioClrFont == value) return;
                mioIshiRamaViewStyle.ioClrFont = value;
                if (mioTB != null)
                {
                    mioTB.Foreground = mioIshiRamaViewStyle.ioBrush;
                }
                OnPropertyChanged("ioClrFont");
            }
        }
        /// <summary>
        /// Background counterpart of ioClrFont: only the TextBlock background changes.
        /// </summary>
        public Color ioClrBg
        {
            get 
            { 
                return mioIshiRamaViewStyle.ioClrBg; 
            }
            set 
            {
                if (mioIshiRamaViewStyle.ioClrBg == value) return;
                mioIshiRamaViewStyle.ioClrBg = value;
                if (mioTB != null)
                {
                    mioTB.Background = mioIshiRamaViewStyle.ioBrushBg;
                }
                OnPropertyChanged("ioClrBg");
            }
        }

        /// <summary>
        /// The first non-null text creates the DrText; ReCrearTextoyUI then rebuilds it again and,
        /// when the UI exists, refreshes placement and the TextBlock.
        /// </summary>
        public string ivstr 
        {
            get { return mioIshiRamaViewData.ivstr; }
            set 
            {
                if (mioIshiRamaViewData.ivstr == value) return;
                mioIshiRamaViewData.ivstr = value;
                if (mioDrText == null)
                {
                    CrearDrText ();
                }
                ReCrearTextoyUI ();
                OnPropertyChanged("ivstr");
            }
        }
        /// <summary>
        /// The note shows as the tooltip of an icon that appears while the note is non-empty and
        /// disappears when it is empty or null.
        /// </summary>
        public string ivobs
        {
            get { return mioIshiRamaViewData.ivobs; }
            set
            {
                if (mioIshiRamaViewData.ivobs == value) return;
                mioIshiRamaViewData.ivobs = value;
                MostrarUOcultarIconoObs ();
                OnPropertyChanged("ivobs");
            }
        }

        /// <summary>
        /// Creates the note icon once, 16 px wide and offset by 8 so it is centred horizontally on
        /// the right edge at the box's bottom, and refreshes only its tooltip on later calls. It
        /// reads mioDrRectangle, so a non-empty note requires AddElements to have run.
        /// </summary>
        private void MostrarUOcultarIconoObs ()
        {
            if (!string.IsNullOrEmpty (mioIshiRamaViewData.ivobs))
            {
                if (mioImgObs == null)
                {
                    mioImgObs = new Image();
                    mioImgObs.Source = new BitmapImage(new Uri("pack://application:,,,/ZalsaVik;component/Resources/PapelEscrito32x32.ico"));            
                    mioImgObs.Width = 16;
                    mioIshikawa.Children.Add(mioImgObs);

                    Canvas.SetLeft(mioImgObs, mioDrRectangle.ioRect.Right - 8);
                    Canvas.SetTop(mioImgObs, mioDrRectangle.ioRect.Bottom - 8);
                }
                mioImgObs.ToolTip = mioIshiRamaViewData.ivobs;
            }
            else
            {
                if (mioImgObs != null)
                {
                    mioIshikawa.Children.Remove(mioImgObs);
                    mioImgObs = null;
                }
            }
        }

        /// <summary>
        /// Changing the cause type swaps or removes the corner icon; AddDrShapes also exports it as
        /// a marker.
        /// </summary>
        public eTipoIshikawaCausa ieTipoIshikawaCausa
        {
            get 
            { 
                return mioIshiRamaViewPref.ieTipoIshikawaCausa; 
            }
            set 
            {
                if (mioIshiRamaViewPref.ieTipoIshikawaCausa == value) return;
                mioIshiRamaViewPref.ieTipoIshikawaCausa = value;
                MostrarUOcultarIconoTipoCausa ();
                OnPropertyChanged("ieTipoIshikawaCausa");
            }
        }

        /// <summary>
        /// SinIdentificar shows no icon. Every other type shows its bitmap over the top-right corner,
        /// replacing the source if the icon already exists. mioDrRectangle is needed here as well.
        /// </summary>
        private void MostrarUOcultarIconoTipoCausa ()
        {            
            if (mioIshiRamaViewPref.ieTipoIshikawaCausa != eTipoIshikawaCausa.SinIdentificar)
            {
                if (mioImgTipoCausa == null)
                {
                    mioImgTipoCausa = new Image();
                    mioImgTipoCausa.Source = VeTipoIshikawaCausas.iobmp(mioIshiRamaViewPref.ieTipoIshikawaCausa);            
                    mioImgTipoCausa.Width = 16;
                    mioIshikawa.Children.Add(mioImgTipoCausa);

                    Canvas.SetLeft(mioImgTipoCausa, mioDrRectangle.ioRect.Right - 8);
                    Canvas.SetTop(mioImgTipoCausa, mioDrRectangle.ioRect.Top - 8);
                }
                else mioImgTipoCausa.Source = VeTipoIshikawaCausas.iobmp(mioIshiRamaViewPref.ieTipoIshikawaCausa);
            }
            else
            {
                // Returning to SinIdentificar removes the image and clears the field, so a later
                // type builds and positions a fresh one.
                if (mioImgTipoCausa != null)
                {
                    mioIshikawa.Children.Remove(mioImgTipoCausa);
                    mioImgTipoCausa = null;
                }
            }
        }

        /// <summary>
        /// Only stored and announced; nothing in this class reads it back.
        /// </summary>
        public string ivxamlTTip
        {
            get { return mioIshiRamaViewData.ivxamlTTip; }
            set
            {
                if (mioIshiRamaViewData.ivxamlTTip == value) return;
                mioIshiRamaViewData.ivxamlTTip = value;
                OnPropertyChanged("ivxamlTTip");
            }
        }

        internal IshiRamaViewPref ioIshiRamaViewPref
        {
            get{ return mioIshiRamaViewPref;}
        }
        /// <summary>
        /// Writes Fi straight into the preference object, bypassing the ivvalFi setter, so no
        /// PropertyChanged is raised, then relays this branch and its subtree.
        /// </summary>
        internal void ReUbicarConNuevoFi (double vivvalNuevoFi)
        {
            mioIshiRamaViewPref.ivvalFi = vivvalNuevoFi;
            ReUbicar ();
        }
        /// <summary>
        /// Recomputes this branch from its parent's current line, so it needs a parent and is not
        /// for the root. Example: parent InicioLinea (500, 200), parent Fi 0 and insertion 50 put
        /// FinLinea at (550, 200); own Fi π/2 and ivvalRho 100 put InicioVector at about (550,
        /// 300), below the parent line because screen Y grows downward.
        /// </summary>
        internal void ReUbicar ()
        {            
            mioPtFinLinea.X = mioIshiRamaViewParent.ioPtInicioLinea.X + mioIshiRamaViewPref.ivvalPuntoDeInsercion * Math.Cos(mioIshiRamaViewParent.ivvalFi);
            mioPtFinLinea.Y = mioIshiRamaViewParent.ioPtInicioLinea.Y - mioIshiRamaViewPref.ivvalPuntoDeInsercion * Math.Sin(mioIshiRamaViewParent.ivvalFi);
            mioPtInicioVector = new System.Windows.Point(
                mioPtFinLinea.X - mioIshiRamaViewPref.ivvalRho * Math.Cos(mioIshiRamaViewPref.ivvalFi),
                mioPtFinLinea.Y + mioIshiRamaViewPref.ivvalRho * Math.Sin(mioIshiRamaViewPref.ivvalFi));
            EstablecerCentroTextoEinicioLinea();
            // UI positions are updated only once AddElements has created the elements.
            if (mioLineShape != null)
            {
                UbicarUITextoYLinea();
            }
            // The side sign is refreshed so a later drag compares against the new position.
            double vvrossProduct = Vector.CrossProduct(mioPtCentroTexto - mioIshiRamaViewParent.ioPtInicioLinea, mioIshiRamaViewParent.ioPtInicioLinea - mioIshiRamaViewParent.ioPtFinLinea);
            mivnumLadoActualRespectoARamaPadre = Math.Sign(vvrossProduct);
            // Children follow because their FinLinea depends on this node's InicioLinea and Fi.
            foreach (IshiRamaView lo in mcoIshiRamaViews)
            {
                lo.ReUbicar();
            }
        }

        /// <summary>
        /// Distance from the parent's InicioLinea (for the root, a Y coordinate); the setter stores
        /// it without moving anything, so callers relay through ReUbicar, PosicionarHijos or
        /// AplicarDrag.
        /// </summary>
        public double ivvalPuntoDeInsercion
        {
            get { return mioIshiRamaViewPref.ivvalPuntoDeInsercion; }           
            set 
            {
                if (mioIshiRamaViewPref.ivvalPuntoDeInsercion == value) return;
                mioIshiRamaViewPref.ivvalPuntoDeInsercion = value;
                OnPropertyChanged("ivvalPuntoDeInsercion");
            }
        }
        /// <summary>
        /// Rebuilds the DrText with the new wrapping; ReCrearTextoyUI is not called here.
        /// </summary>
        public double ivvalRatioHWenTexto
        {
            get { return mioIshiRamaViewPref.ivvalRatioHWenTexto; }
            set
            {
                if (mioIshiRamaViewPref.ivvalRatioHWenTexto == value) return;
                mioIshiRamaViewPref.ivvalRatioHWenTexto = value;
                CrearDrText();
                OnPropertyChanged("ivvalRatioHWenTexto");
            }
        }
        /// <summary>
        /// Updates the TextBlock padding only; box and line positions pick up the new margin at the
        /// next relayout.
        /// </summary>
        public double ivvalMargenTexto
        {
            get { return mioIshiRamaViewPref.ivvalMargenTexto; }
            set
            {
                if (mioIshiRamaViewPref.ivvalMargenTexto == value) return;
                mioIshiRamaViewPref.ivvalMargenTexto = value;
                if (mioTB != null)
                {
                    mioTB.Padding = new Thickness(mioIshiRamaViewPref.ivvalMargenTexto);
                }
                OnPropertyChanged("ivvalMargenTexto");
            }
        }
        /// <summary>
        /// Only the live Border thickness changes here; the layout formulas, which also use this
        /// width, apply it on the next relayout.
        /// </summary>
        public double ivvalAnchoBorderTexto
        {
            get { return mioIshiRamaViewPref.ivvalAnchoBorderTexto; }
            set
            {
                if (mioIshiRamaViewPref.ivvalAnchoBorderTexto == value) return;
                mioIshiRamaViewPref.ivvalAnchoBorderTexto = value;
                if (mioRectShapeContent != null) ((Border)mioRectShapeContent.Content).BorderThickness = new Thickness(mioIshiRamaViewPref.ivvalAnchoBorderTexto);                
                OnPropertyChanged("ivvalAnchoBorderTexto");
            }
        }
        /// <summary>
        /// Branch angle in radians, turning anticlockwise on screen because sin is subtracted from
        /// Y; the setter stores only and nothing moves until a relayout.
        /// </summary>
        public double ivvalFi
        {
            get { return mioIshiRamaViewPref.ivvalFi; }            
            set 
            {
                if (mioIshiRamaViewPref.ivvalFi == value) return;
                mioIshiRamaViewPref.ivvalFi = value;
                OnPropertyChanged("ivvalFi");
            }
        }
        /// <summary>
        /// For the root, a larger ivvalRho moves InicioLinea left by the difference and writes the
        /// line's first point directly, so the root must already have its UI; 600 to 650 moves X
        /// from 400 to 350 on a 1000-wide host. For other branches InicioVector, centre and
        /// InicioLinea are recomputed from the unchanged FinLinea and Fi.
        /// </summary>
        public double ivvalRho
        {
            get { return mioIshiRamaViewPref.ivvalRho; }
            set 
            {
                if (mioIshiRamaViewPref.ivvalRho == value) return;
                double lvalsalva = mioIshiRamaViewPref.ivvalRho;
                mioIshiRamaViewPref.ivvalRho = value;                
                if (mivnumProfundidad == 0)
                {
                    mioPtInicioLinea.X -= value - lvalsalva;
                    mioDrLine.ioPoint1.X = mioPtInicioLinea.X;
                    mioLineShape.X1 = mioDrLine.ioPoint1.X;
                }
                else
                {
                    mioPtInicioVector = new System.Windows.Point(mioPtFinLinea.X - mioIshiRamaViewPref.ivvalRho * Math.Cos(mioIshiRamaViewPref.ivvalFi),
                                                                 mioPtFinLinea.Y + mioIshiRamaViewPref.ivvalRho * Math.Sin(mioIshiRamaViewPref.ivvalFi));
                    EstablecerCentroTextoEinicioLinea();
                    if (mioLineShape != null)
                    {
                        UbicarUITextoYLinea();
                    }
                }
                OnPropertyChanged("ivvalRho");
            }
        }
        
        /// <summary>
        /// Read by PosicionarHijos: Extremo changes how much of the line is offered to children.
        /// </summary>
        public eUbicacionTexto ieUbicacionTexto
        {
            get { return mioIshiRamaViewPref.ieUbicacionTexto; }
            set
            {
                if (mioIshiRamaViewPref.ieUbicacionTexto == value) return;
                mioIshiRamaViewPref.ieUbicacionTexto = value;
                OnPropertyChanged("ieUbicacionTexto");
            }
        }

        #region mecanismos referidos a INotifyPropertyChanged
        //------------------------------------------------------
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Each setter calls this last, after the settings object and any live UI are updated, so
        /// handlers see the new state.
        /// </summary>
        private void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
            //Si se ha cambiado alguna propiedad, comunicarlo a la instancia de graph 
            //que lo contiene, para poder avisar su viewmodel
            mioIshikawa.ivblnModificado = true;
        }
        //------------------------------------------------------ 
        #endregion

        public Point ioPtInicioLinea
        {
            get{ return mioPtInicioLinea;}
        }
        public Point ioPtFinLinea
        {
            get{ return mioPtFinLinea;}
        }
        public int ivnumProfundidad
        {
            get{ return mivnumProfundidad;}
        }
        public IshiRamaView ioIshiRamaViewParent
        {
            get{ return mioIshiRamaViewParent;}
        }
        /// <summary>
        /// Exposed as IEnumerable; the tree grows through AddIshiRamaView or deserialization.
        /// </summary>
        internal IEnumerable<IshiRamaView> coIshiRamaViews
        {
            get{ return mcoIshiRamaViews;}
        }

        /// <summary>
        /// Es necesario hacerlo en 2 vueltas, primero todos los que se quedan con resultado vivalRho
        /// mientras el restante, y después otra vuelta al restante, para ajustarse a los remanentes, de modo que
        /// conservan su cálculo anterior, pero ajustado a un nuevo valor de vivalRho que resulta de disminuir vivalRho
        /// anterior del valor requerido para la vuelta 1
        /// </summary>
        /// <param name="vivvalRhoTransversalDisponible">Tamaño, proyectado sobre rho, disponible al colocar los hijos de este nodo.-</param>
        internal void PosicionarHijos(double vivvalRhoTransversalDisponible)
        {
            double lvivFi1=0;
            double lvivFi2=0;
            // Starts as this branch's ivvalRho and is reduced to the length actually offered to
            // children.
            double lvirho0 = mioIshiRamaViewPref.ivvalRho;
            // Root: the text box sits at the host's right edge and the line ends just left of it.
            // Example: width 1000, text width 80, margin 10, border 2 give centre X 920, box left
            // 828, FinLinea X 827 and InicioLinea X 1000 − ivvalRho.
            if (mivnumProfundidad == 0)
            {
                mioPtCentroTexto.X = mioIshikawa.ivvalWidth - mioDrText.ioFormattedText.Width;
                mioPtCentroTexto.Y = mioIshiRamaViewPref.ivvalPuntoDeInsercion;
                mioPtInicioLinea.X = mioIshikawa.ivvalWidth - ivvalRho;
                mioPtInicioLinea.Y = mioIshiRamaViewPref.ivvalPuntoDeInsercion;
                mioPtFinLinea.X = mioIshikawa.ivvalWidth - (2 * mioDrText.ioFormattedText.Width + mioIshiRamaViewPref.ivvalMargenTexto + 3);
                mioPtFinLinea.Y = mioPtInicioLinea.Y;
                // Children are spread over the line minus the text width.
                lvirho0 -= mioDrText.ioFormattedText.Width;
            }
            else
            {                
                //vivvalRhoTransversalDisponible es la componente transversal de la longitud de la flecha principal de la ishikawa                
                mioPtFinLinea.X = mioIshiRamaViewParent.ioPtInicioLinea.X + mioIshiRamaViewPref.ivvalPuntoDeInsercion * Math.Cos(mioIshiRamaViewParent.ivvalFi);
                mioPtFinLinea.Y = mioIshiRamaViewParent.ioPtInicioLinea.Y - mioIshiRamaViewPref.ivvalPuntoDeInsercion * Math.Sin(mioIshiRamaViewParent.ivvalFi);
                mioPtCentroTexto = new Point();
                    // InicioVector, and from it the centre and InicioLinea, follow from ivvalRho
                    // and this branch's own Fi.
                    mioPtInicioVector = new System.Windows.Point(
                        mioPtFinLinea.X - mioIshiRamaViewPref.ivvalRho * Math.Cos(mioIshiRamaViewPref.ivvalFi),
                        mioPtFinLinea.Y + mioIshiRamaViewPref.ivvalRho * Math.Sin(mioIshiRamaViewPref.ivvalFi));
                    EstablecerCentroTextoEinicioLinea();
                    // The distance from InicioLinea to InicioVector is the length the text box
                    // takes along the branch. When it exceeds half of ivvalRho, ivvalRho becomes
                    // 1.5 times that distance and the points are recomputed; a box length of 80
                    // with ivvalRho 100 gives 120.
                    double lvirhoEfectivo = DrPoint.ivvalDistanciaEntrePuntos(mioPtInicioLinea, mioPtInicioVector);
                    if (2 * lvirhoEfectivo > mioIshiRamaViewPref.ivvalRho)
                    {
                        mioIshiRamaViewPref.ivvalRho = 1.5 * lvirhoEfectivo;
                        mioPtInicioVector = new System.Windows.Point(
                            mioPtFinLinea.X - mioIshiRamaViewPref.ivvalRho * Math.Cos(mioIshiRamaViewPref.ivvalFi),
                            mioPtFinLinea.Y + mioIshiRamaViewPref.ivvalRho * Math.Sin(mioIshiRamaViewPref.ivvalFi));
                        EstablecerCentroTextoEinicioLinea();
                    }
                
                // With Extremo placement, horizontal branches offer ivvalRho minus twice the text
                // width and sloped ones offer the visible line length |ΔY / sin Fi|, so ΔY 70.7 at
                // Fi π/4 gives 100. Other placements keep the full ivvalRho.
                if(mioIshiRamaViewPref.ieUbicacionTexto == eUbicacionTexto.Extremo)
                {
                    if (mioIshiRamaViewPref.ivvalFi == 0 || mioIshiRamaViewPref.ivvalFi == Math.PI)  
                    {
                        lvirho0 -= mioDrText.ioFormattedText.Width * 2;
                    }
                    else
                    {
                        lvirho0 = Math.Abs((mioPtFinLinea.Y - mioPtInicioLinea.Y) / Math.Sin(mioIshiRamaViewPref.ivvalFi));
                    }
                }
                // Records the side of the parent line for later drag checks.
                double vvrossProduct = Vector.CrossProduct(mioPtCentroTexto - mioIshiRamaViewParent.ioPtInicioLinea, mioIshiRamaViewParent.ioPtInicioLinea - mioIshiRamaViewParent.ioPtFinLinea);
                mivnumLadoActualRespectoARamaPadre = Math.Sign (vvrossProduct); 
            }

            int livnumHijos = mcoIshiRamaViews.Count;
            // A leaf stops here after its own geometry.
            if (livnumHijos == 0) return;


            // Fi1 goes to the first group of children and Fi2 to the rest, so they fan out on both
            // sides of this line.
            DeterminarAnguloHijos(out lvivFi1, out lvivFi2);

            // The first ceil(n/2) children form the first group; 5 children split into 3 and 2.
            int livnum = System.Convert.ToInt32(Math.Ceiling(livnumHijos / 2.0));
            double livalPaso;
            // The step between insertion points is the offered length divided by group size + 1,
            // using only 90 % of it under the root. Example: 120 with 3 children gives 30, 60 and
            // 90; a root length of 500 with 3 gives steps of 112.5.
            if (mioIshiRamaViewParent == null) livalPaso = lvirho0 * 0.9 / (livnum+1);
            else livalPaso = lvirho0 / (1 + livnum);
            
            double livirho0 = 0;
            // Grandchildren get half a step as their transversal room.
            double livRhoTransversalDisponible = livalPaso / 2;
            List<double> lcopuntosDeAngulosHijos = new List<double>();
            for (int i = 0; i < livnum; i++)
            {
                mcoIshiRamaViews[i].ivvalFi = lvivFi1;
                livirho0 += livalPaso;
                mcoIshiRamaViews[i].ivvalPuntoDeInsercion = livirho0;
                lcopuntosDeAngulosHijos.Add(livirho0);
                // Each child's ivvalRho is this node's own transversal room; the child then lays
                // out its own children with half a step.
                mcoIshiRamaViews[i].ivvalRho = vivvalRhoTransversalDisponible;
                mcoIshiRamaViews[i].PosicionarHijos(livRhoTransversalDisponible);
            }
            // The second group is spaced on its own step.
            if (livnumHijos > livnum)
            {
                if (mioIshiRamaViewParent == null) livalPaso = lvirho0 * 0.9 / (livnumHijos - livnum + 1);
                else livalPaso = lvirho0 / (1 + livnumHijos - livnum);
                livirho0 = 0;
                livRhoTransversalDisponible = livalPaso / 2;
                for (int i = livnum; i < livnumHijos; i++)
                {
                    mcoIshiRamaViews[i].ivvalFi = lvivFi2;
                    livirho0 += livalPaso;
                    // A point that exactly matches a first-group point is pulled back by a tenth
                    // of a step. For a non-root branch with 4 children both groups step by L/3, so
                    // the second group lands at L/3 − 0.1·L/3 = 0.9·L/3 and 1.9·L/3.
                    if (lcopuntosDeAngulosHijos.Contains(livirho0))
                    {
                        mcoIshiRamaViews[i].ivvalPuntoDeInsercion = livirho0 - 0.1 * livalPaso;
                    }
                    else
                    {
                        mcoIshiRamaViews[i].ivvalPuntoDeInsercion = livirho0;
                    }
                    mcoIshiRamaViews[i].ivvalRho = vivvalRhoTransversalDisponible;
                    mcoIshiRamaViews[i].PosicionarHijos(livRhoTransversalDisponible);
                }
            }
        }
        /// <summary>
        /// Returns the two angles children take. A branch at Fi 0 sends children to ±ivvalAngulo,
        /// ordered by the parent's Fi sign (the root gives +ivvalAngulo first, so π/4 then −π/4); a
        /// branch at π uses π − ivvalAngulo and −π + ivvalAngulo and reads the parent; any other
        /// angle gives 0 and π, so children of sloped branches are horizontal. All comparisons are
        /// exact.
        /// </summary>
        private void DeterminarAnguloHijos (out double rivvalFi1, out double rivvalFi2)
        {
            if (mioIshiRamaViewPref.ivvalFi == 0)
            {
                if (mioIshiRamaViewParent != null)
                {
                    if (mioIshiRamaViewParent.ivvalFi > 0)
                    {
                        rivvalFi1 = -mioIshikawa.ivvalAngulo;
                        rivvalFi2 = mioIshikawa.ivvalAngulo;
                    }
                    else
                    {
                        rivvalFi1 = mioIshikawa.ivvalAngulo;
                        rivvalFi2 = -mioIshikawa.ivvalAngulo;
                    }
                }
                else
                {
                    rivvalFi1 = mioIshikawa.ivvalAngulo;
                    rivvalFi2 = -mioIshikawa.ivvalAngulo;
                }
            }
            else if (mioIshiRamaViewPref.ivvalFi == Math.PI)
            {
                if (mioIshiRamaViewParent.ivvalFi > 0)
                {
                    rivvalFi1 = Math.PI - mioIshikawa.ivvalAngulo;
                    rivvalFi2 = -Math.PI + mioIshikawa.ivvalAngulo;
                }
                else
                {
                    rivvalFi1 = -Math.PI + mioIshikawa.ivvalAngulo;
                    rivvalFi2 = Math.PI - mioIshikawa.ivvalAngulo;
                }
            }
            else
            {
                rivvalFi1 = 0;
                rivvalFi2 = Math.PI;
            }
        }
               
        /// <summary>
        /// Does nothing before the first text exists. Rebuilds the DrText, moves the root's
        /// FinLinea to match the new text width, recomputes centre and start, and pushes positions
        /// and font settings to the UI when it exists.
        /// </summary>
        private void ReCrearTextoyUI ()
        {
            if (mioDrText == null) return;
            CrearDrText ();
            if (mivnumProfundidad == 0)
            {
                mioPtFinLinea.X = mioIshikawa.ivvalWidth - (2 * mioDrText.ioFormattedText.Width + mioIshiRamaViewPref.ivvalMargenTexto + 3);
                mioPtFinLinea.Y = mioPtInicioLinea.Y;
            }
            EstablecerCentroTextoEinicioLinea ();
            if (mioLineShape != null)
            {
                UbicarUITextoYLinea();                
            }
            if (mioTB != null)
            {
                mioTB.FontFamily = mioDrText.ioFont.FontFamily;                
                mioTB.Foreground = mioIshiRamaViewStyle.ioBrush;
                mioTB.Background = mioIshiRamaViewStyle.ioBrushBg;
                mioTB.FontSize = mioDrText.ivvalSize;
                mioTB.FontStyle = mioDrText.ioFont.Style;
                mioTB.FontWeight = mioDrText.ioFont.Weight;
                mioTB.Text = mioDrText.ioFormattedText.Text;
                mioTB.TextAlignment = mioDrText.ioTextAlignment;    
                mioTB.Text = mioDrText.ioFormattedText.Text;    
            }
        }
        /// <summary>
        /// Skips when a centre coordinate is infinite, leaving the elements where they were. The
        /// box is placed from the centre: left = centre X − text width − margin − border, top =
        /// centre Y − half text height − margin − border, size (2·width + 2·margin) by (height +
        /// 2·margin). Needs the model and UI objects from AddElements.
        /// </summary>
        private void UbicarUITextoYLinea ()
        {
            if (double.IsInfinity (mioPtCentroTexto.X) || double.IsInfinity(mioPtCentroTexto.Y))       return;
           
            Rect loRect = new Rect(new System.Windows.Point(mioPtCentroTexto.X - mioDrText.ioFormattedText.Width - mioIshiRamaViewPref.ivvalMargenTexto - mioIshiRamaViewPref.ivvalAnchoBorderTexto,
                                                            mioPtCentroTexto.Y - mioDrText.ioFormattedText.Height / 2 - mioIshiRamaViewPref.ivvalMargenTexto - mioIshiRamaViewPref.ivvalAnchoBorderTexto), 
                                   new System.Windows.Size(mioDrText.ioFormattedText.Width * 2 + 2 * mioIshiRamaViewPref.ivvalMargenTexto,
                                                           mioDrText.ioFormattedText.Height + 2 * mioIshiRamaViewPref.ivvalMargenTexto));
            mioDrRectangle.ioRect = loRect;
            Canvas.SetLeft(mioRectShapeContent, loRect.Left);
            Canvas.SetTop(mioRectShapeContent, loRect.Top);
            // Icons stay pinned to the box's right corners: the note at the bottom, the cause type
            // at the top.
            if (mioImgObs != null)
            {                
                Canvas.SetLeft(mioImgObs, mioDrRectangle.ioRect.Right - 8);
                Canvas.SetTop(mioImgObs, mioDrRectangle.ioRect.Bottom - 8);
            }
            if (mioImgTipoCausa != null)
            {                
                Canvas.SetLeft(mioImgTipoCausa, mioDrRectangle.ioRect.Right - 8);
                Canvas.SetTop(mioImgTipoCausa, mioDrRectangle.ioRect.Top - 8);
            }

            // The model line and the drawn ArrowLine both run from InicioLinea to FinLinea.
            mioDrLine.ioPoint1 = mioPtInicioLinea;
            mioDrLine.ioPoint2 = mioPtFinLinea;
            mioLineShape.X1 = mioPtInicioLinea.X;
            mioLineShape.X2 = mioPtFinLinea.X;
            mioLineShape.Y1 = mioPtInicioLinea.Y;
            mioLineShape.Y2 = mioPtFinLinea.Y;
        }
        /// <summary>
        /// Root: same points as in PosicionarHijos. Other branches: the text box takes the stretch
        /// from InicioVector toward FinLinea whose vertical extent equals the box height (or whose
        /// length equals its width when horizontal); the centre sits halfway along it and
        /// InicioLinea at its end, so the line starts where the box ends.
        /// </summary>
        private void EstablecerCentroTextoEinicioLinea ()
        {
            if (mivnumProfundidad == 0)
            {
                mioPtCentroTexto.X = mioIshikawa.ivvalWidth - mioDrText.ioFormattedText.Width;
                mioPtCentroTexto.Y = mioIshiRamaViewPref.ivvalPuntoDeInsercion;
                mioPtInicioLinea.X = mioIshikawa.ivvalWidth - ivvalRho;
                mioPtInicioLinea.Y = mioIshiRamaViewPref.ivvalPuntoDeInsercion;
            }
            else
            {
                // Angles between π and 2π are folded into the range −π to 0, so 3π/2 becomes −π/2
                // and the sign tests below work.
                if (mioIshiRamaViewPref.ivvalFi > Math.PI && mioIshiRamaViewPref.ivvalFi < 2 * Math.PI) mioIshiRamaViewPref.ivvalFi = -2 * Math.PI + mioIshiRamaViewPref.ivvalFi;
                // Box size including margins and borders; the width counts the text twice, as the
                // drawn box does.
                double lvalTextoAnchoEnFormaDeDiagonal = 
                            mioDrText.ioFormattedText.Width * 2 +
                            2 * ivvalMargenTexto +
                            2 * mioIshiRamaViewPref.ivvalAnchoBorderTexto;
                double lvalTextoAltoEnFormaDeDiagonal = 
                            mioDrText.ioFormattedText.Height +
                            2 * ivvalMargenTexto +
                            2 * mioIshiRamaViewPref.ivvalAnchoBorderTexto;

                //El centro de rotación está en: 
                //A) En la línea que contiene la prolongación de la linea de fin hasta mioPtInicioVector,cuando el angulo es 0 o 180
                //B) En la línea que pasa por mioPtInicioVector, perpendicular a linea, cuando el ángulo no es 0 o 180. 
                // En AmbOs casos la distacia de mioPtInicioVector hasta el centro es aceptablemente igual para todos los ángulos, 
                // respetando el escalar de la ishikawa actual, y se ha calculado preliminarmente el ángulo de la diagonal.
                // En el caso de centro calculado en la perpendicular, se calcula tomando el coseno entre el cateto mitad de la diagonal
                // y el ángulo entre la hipotenusa (diagonal) y el cateto (altura - diferencia con la recta de arriba) 
                if (mioIshiRamaViewPref.ivvalFi == Math.PI / 2 || mioIshiRamaViewPref.ivvalFi == -Math.PI / 2)
                {
                    mioPtCentroTexto.X = mioPtInicioVector.X;                    
                }
                else if (mioIshiRamaViewPref.ivvalFi == 0)
                {
                    mioPtCentroTexto.X = mioPtInicioVector.X + lvalTextoAnchoEnFormaDeDiagonal / 2;
                }
                else if (mioIshiRamaViewPref.ivvalFi == Math.PI)
                {
                    mioPtCentroTexto.X = mioPtInicioVector.X - lvalTextoAnchoEnFormaDeDiagonal / 2;                    
                }
                else if (mioIshiRamaViewPref.ivvalFi > 0)
                {
                    // Sloped branches shift half the box height vertically and height/(2·tan Fi)
                    // horizontally, which keeps the centre on the branch direction; Fi π/4 and
                    // height 40 shift the centre by (+20, −20) from InicioVector.
                    mioPtCentroTexto.X = mioPtInicioVector.X + (lvalTextoAltoEnFormaDeDiagonal/2) / Math.Tan (mioIshiRamaViewPref.ivvalFi);
                }
                else
                {
                    // Negative angles mirror that: X moves by −h/(2·tan Fi), which is positive
                    // between −π/2 and 0, and Y moves down.
                    mioPtCentroTexto.X = mioPtInicioVector.X - (lvalTextoAltoEnFormaDeDiagonal / 2) / Math.Tan (mioIshiRamaViewPref.ivvalFi);
                }
                if (mioIshiRamaViewPref.ivvalFi > 0 && mioIshiRamaViewPref.ivvalFi != Math.PI)
                {
                    mioPtCentroTexto.Y = mioPtInicioVector.Y - (lvalTextoAltoEnFormaDeDiagonal / 2);                    
                }
                else if (mioIshiRamaViewPref.ivvalFi == 0 || mioIshiRamaViewPref.ivvalFi == Math.PI)
                {
                    mioPtCentroTexto.Y = mioPtInicioVector.Y;
                }
                else
                {
                    mioPtCentroTexto.Y = mioPtInicioVector.Y + (lvalTextoAltoEnFormaDeDiagonal / 2);                    
                }
                // InicioLinea uses the same rules with the full box size, placing it at the far
                // end of the box from InicioVector.
                if(mioIshiRamaViewPref.ivvalFi == Math.PI/2 || mioIshiRamaViewPref.ivvalFi == -Math.PI/2)
                    mioPtInicioLinea.X = mioPtInicioVector.X;                    
                else if (mioIshiRamaViewPref.ivvalFi == 0)
                {
                    mioPtInicioLinea.X = mioPtInicioVector.X + lvalTextoAnchoEnFormaDeDiagonal;
                }
                else if (mioIshiRamaViewPref.ivvalFi == Math.PI)
                {
                    mioPtInicioLinea.X = mioPtInicioVector.X - lvalTextoAnchoEnFormaDeDiagonal;                    
                }
                else if (mioIshiRamaViewPref.ivvalFi > 0)
                {
                    mioPtInicioLinea.X = mioPtInicioVector.X + lvalTextoAltoEnFormaDeDiagonal / Math.Tan (mioIshiRamaViewPref.ivvalFi);
                }
                else
                {
                    mioPtInicioLinea.X = mioPtInicioVector.X - lvalTextoAltoEnFormaDeDiagonal / Math.Tan (mioIshiRamaViewPref.ivvalFi);
                }
                if (mioIshiRamaViewPref.ivvalFi > 0 && mioIshiRamaViewPref.ivvalFi != Math.PI)
                {
                    mioPtInicioLinea.Y = mioPtInicioVector.Y - lvalTextoAltoEnFormaDeDiagonal;                    
                }
                else if (mioIshiRamaViewPref.ivvalFi == 0 || mioIshiRamaViewPref.ivvalFi == Math.PI)
                {
                    mioPtInicioLinea.Y = mioPtInicioVector.Y;
                }
                else
                {
                    mioPtInicioLinea.Y = mioPtInicioVector.Y + lvalTextoAltoEnFormaDeDiagonal;                    
                }
            }
        }
        /// <summary>
        /// Appends export shapes for this branch and, after them, its subtree: rectangle, line and
        /// text, then an optional cause marker. Each point is first offset by the translation and
        /// then multiplied by the compression, so X 100 with translation −20 and compression 0.5
        /// becomes 40; sizes scale by the smaller compression.
        /// </summary>
        internal void AddDrShapes (List<CyladorShape> vcoCyladorShapes, double vivvalTraslationX, double vivvalTraslationY, double vivvalCompresionX, double vivvalCompresionY)
        {
            DrText loDrText = new DrText(
                mioDrText.ioFormattedText, 
                mioPtCentroTexto, 
                mioDrText.ioFont, 
                mioDrText.ivvalSize * Math.Min (vivvalCompresionX, vivvalCompresionY), 
                mioIshiRamaViewStyle.ioBrush);
            // The text origin is raised by 0.6 of the new text's scaled size before translation.
            loDrText.ioPointOrigen.Y -= loDrText.ivvalSize * 0.6;
            loDrText.ioPointOrigen.X += vivvalTraslationX;
            loDrText.ioPointOrigen.Y += vivvalTraslationY;
            loDrText.ioPointOrigen.X *= vivvalCompresionX;
            loDrText.ioPointOrigen.Y *= vivvalCompresionY;            
            // The exported rectangle grows by twice the border width in both directions; its fill
            // comes from this node's background brush and its pen from the host's branch brush.
            DrRectangle loDrRec = new DrRectangle (
                new Rect (mioDrRectangle.ioRect.X, mioDrRectangle.ioRect.Y, 
                          mioDrRectangle.ioRect.Width + 2 * mioIshiRamaViewPref.ivvalAnchoBorderTexto,
                          mioDrRectangle.ioRect.Height + 2 * mioIshiRamaViewPref.ivvalAnchoBorderTexto),
                mioDrRectangle.ioPen, mioDrRectangle.ioBrush);
            loDrRec.ioRect.Offset (vivvalTraslationX, vivvalTraslationY);
            loDrRec.ioRect.Scale (vivvalCompresionX, vivvalCompresionY);
            loDrRec.ioBrush = mioIshiRamaViewStyle.ioBrushBg;
            loDrRec.ioPen = new Pen(mioIshikawa.ioIshikawaStyle.ioBrushRama, mioIshiRamaViewPref.ivvalAnchoBorderTexto);
                            
            // The line copies the model line's points with a 1-px pen in the branch brush.
            DrLine loDrLine = new DrLine(
                mioDrLine.ioPoint1, 
                mioDrLine.ioPoint2, 
                new Pen(mioIshikawa.ioIshikawaStyle.ioBrushRama, 1), 
                5 * Math.Min(vivvalCompresionX, vivvalCompresionY));
            loDrLine.ioPoint1.Offset(vivvalTraslationX, vivvalTraslationY);
            loDrLine.ioPoint2.Offset(vivvalTraslationX, vivvalTraslationY);            
            loDrLine.ioPoint1.X *= vivvalCompresionX;
            loDrLine.ioPoint1.Y *= vivvalCompresionY;
            loDrLine.ioPoint2.X *= vivvalCompresionX;
            loDrLine.ioPoint2.Y *= vivvalCompresionY;            
            vcoCyladorShapes.Add(loDrRec);
            vcoCyladorShapes.Add(loDrLine);            
            vcoCyladorShapes.Add(loDrText);
            
            // Raiz exports a green Tilde point and Descartada a red Cruz45 point at the
            // rectangle's top-right corner, size 16 scaled; for any other type loDrPoint stays
            // null and that is what is added.
            if (mioIshiRamaViewPref.ieTipoIshikawaCausa != eTipoIshikawaCausa.SinIdentificar)
            {
                DrPoint loDrPoint = null;
                switch (mioIshiRamaViewPref.ieTipoIshikawaCausa)
                {
                    case eTipoIshikawaCausa.Raiz:                        
                        loDrPoint = new DrPoint(loDrRec.ioRect.TopRight, eTipoDrPoint.Tilde, new Pen(Brushes.Green, 3), null, 16 * Math.Min(vivvalCompresionX, vivvalCompresionY));                        
                        break;
                    case eTipoIshikawaCausa.Descartada:                        
                        loDrPoint = new DrPoint(loDrRec.ioRect.TopRight, eTipoDrPoint.Cruz45, new Pen(Brushes.Red, 3), null, 16 * Math.Min(vivvalCompresionX, vivvalCompresionY));                        
                        break;
                }
                vcoCyladorShapes.Add(loDrPoint);
            }

            foreach (IshiRamaView lo in mcoIshiRamaViews)
            {
                lo.AddDrShapes(vcoCyladorShapes, vivvalTraslationX, vivvalTraslationY, vivvalCompresionX, vivvalCompresionY);
            }
        }
        /// <summary>
        /// Grows the caller's bounding corners to include this branch's text rectangle and those of
        /// its whole subtree; lines are not considered. Example: corners (10, 10)–(500, 300) and a
        /// rectangle from (0, 50) to (520, 80) give (0, 10)–(520, 300).
        /// </summary>
        internal void CorregirExtremos (ref System.Windows.Point vioPtTopLeft, ref System.Windows.Point vioPtBottomRight)
        {
            if (mioDrRectangle.ioRect.Left < vioPtTopLeft.X) vioPtTopLeft.X = mioDrRectangle.ioRect.Left;
            if (mioDrRectangle.ioRect.Top < vioPtTopLeft.Y) vioPtTopLeft.Y = mioDrRectangle.ioRect.Top;
            if (mioDrRectangle.ioRect.Right > vioPtBottomRight.X) vioPtBottomRight.X = mioDrRectangle.ioRect.Right;
            if (mioDrRectangle.ioRect.Bottom > vioPtBottomRight.Y) vioPtBottomRight.Y = mioDrRectangle.ioRect.Bottom;
            foreach (IshiRamaView lo in mcoIshiRamaViews)
            {
                lo.CorregirExtremos(ref vioPtTopLeft, ref vioPtBottomRight);
            }
        }

        /// <summary>
        /// Creates the WPF objects for this branch and its subtree and puts them on the host
        /// canvas. Text and geometry must already exist; DrLine and DrRectangle start empty and get
        /// real coordinates from UbicarUITextoYLinea.
        /// </summary>
        internal void AddElements(ControlTemplate vioControlTemplate)
        {
            Pen loPenRama = mioIshikawa.ioIshikawaStyle.ioPenRama;
            mioDrText.ioPointOrigen = mioPtCentroTexto;
            mioDrLine = new DrLine(new Point(), new Point(), loPenRama, loPenRama.Thickness);
            mioDrRectangle = new DrRectangle(new Rect(), mioIshikawa.ioIshikawaStyle.ioPenRama, null);

            mioTB = new TextBlock();            
            mioTB.FontFamily = mioDrText.ioFont.FontFamily;
            mioTB.Foreground = mioIshiRamaViewStyle.ioBrush;
            mioTB.Background = mioIshiRamaViewStyle.ioBrushBg;
            mioTB.FontSize = mioDrText.ivvalSize;
            mioTB.FontStyle = mioDrText.ioFont.Style;
            mioTB.FontWeight = mioDrText.ioFont.Weight;
            mioTB.Text = mioDrText.ioFormattedText.Text;
            mioTB.TextAlignment = mioDrText.ioTextAlignment;
            mioTB.VerticalAlignment = VerticalAlignment.Center;
            // TextBlock and Border ignore hit testing so mouse input lands on the ContentControl,
            // whose Tag leads back to this node.
            mioTB.IsHitTestVisible = false;
            mioTB.Padding = new Thickness(mioIshiRamaViewPref.ivvalMargenTexto);
            Border loBor = new Border();
            loBor.BorderBrush = loPenRama.Brush;
            loBor.Child = mioTB;
            loBor.BorderThickness = new Thickness(mioIshiRamaViewPref.ivvalAnchoBorderTexto);
            loBor.IsHitTestVisible = false;
            loBor.VerticalAlignment = VerticalAlignment.Center;
            loBor.Name = "micbor";

            mioRectShapeContent = new ContentControl();
            mioRectShapeContent.Content = loBor;
            // The template wraps the Border; selection later sets Selector.IsSelected on this
            // ContentControl.
            mioRectShapeContent.Template = vioControlTemplate;
            mioRectShapeContent.VerticalAlignment = VerticalAlignment.Center;
            mioRectShapeContent.Tag = this;

            mioLineShape = new ArrowLine();
            mioLineShape.Stroke = loPenRama.Brush;
            mioLineShape.StrokeThickness = loPenRama.Thickness;
            mioLineShape.ArrowEnds = ArrowEnds.End;

            // Box and line go on the canvas before positioning; icons come after
            // UbicarUITextoYLinea because they read the rectangle it sets.
            mioIshikawa.Children.Add(mioRectShapeContent);
            mioIshikawa.Children.Add(mioLineShape);

            EstablecerCentroTextoEinicioLinea();
            UbicarUITextoYLinea();
            MostrarUOcultarIconoObs ();
            MostrarUOcultarIconoTipoCausa();

            // Children are built after their parent, from geometry PosicionarHijos has already
            // computed.
            foreach (IshiRamaView lo in mcoIshiRamaViews)
            {
                lo.AddElements(vioControlTemplate);
            }
        }
        /// <summary>
        /// Takes the subtree's elements off the canvas but keeps fields, settings and children, so
        /// the objects still reference the removed UI.
        /// </summary>
        internal void RemoveElements()
        {
            mioIshikawa.Children.Remove(mioRectShapeContent);
            mioIshikawa.Children.Remove(mioLineShape);
            if (mioImgObs != null) mioIshikawa.Children.Remove(mioImgObs);
            if (mioImgTipoCausa != null) mioIshikawa.Children.Remove(mioImgTipoCausa);

            foreach (IshiRamaView lo in mcoIshiRamaViews)
            {
                lo.RemoveElements();
            }
        }
        /// <summary>
        /// Deselection covers the whole subtree; Select marks only this node.
        /// </summary>
        internal void DeSelect()
        {
            Selector.SetIsSelected(mioRectShapeContent, false);
            foreach (IshiRamaView lo in mcoIshiRamaViews)
            {
                lo.DeSelect();
            }
        }
        internal void Select()
        {
            Selector.SetIsSelected(mioRectShapeContent, true);
        }

        public void OptimizarEspacio ()
        {
        }
        /// <summary>
        /// Root: ivvalRho grows by the length, moving the line start left, and each direct child's
        /// stored insertion point grows by the same amount without relayout here. Other branches
        /// are dragged away from their parent line along (−cos Fi, sin Fi); the 0 and π cases give
        /// exactly horizontal moves. Their children follow with 90 % of the length each level, so
        /// 100 becomes 90, then 81.
        /// </summary>
        public void Escalar (double vivvalLength)
        {
            if (mivnumProfundidad == 0)
            {
                ivvalRho += vivvalLength;
                foreach (IshiRamaView lo in mcoIshiRamaViews)
                {
                    lo.ivvalPuntoDeInsercion += vivvalLength;
                }
            }
            else
            {
                if (ivvalFi == Math.PI)
                {
                    AplicarDrag(vivvalLength, 0);
                }
                else if (ivvalFi == 0)
                {
                    AplicarDrag(-vivvalLength, 0);
                }
                else
                {
                    AplicarDrag(vivvalLength * Math.Cos(Math.PI + ivvalFi), -vivvalLength * Math.Sin(Math.PI + ivvalFi));
                }

                foreach (IshiRamaView lo in mcoIshiRamaViews)
                {
                    lo.Escalar(vivvalLength * 0.9);
                }
            }
        }

        /// <summary>
        /// Moves a branch by a drag offset. The root translates its whole tree. Other branches keep
        /// their angle and slide along the parent line: a line through the dragged InicioLinea with
        /// this branch's direction meets the parent's line at the new FinLinea. Crossing to the
        /// other side of the parent line flips the branch instead. The stored insertion point is
        /// then recomputed from the result.
        /// </summary>
        internal void AplicarDrag(double vivvalH, double vivvalV)
        {            
            if (mivnumProfundidad == 0)
            {
                Trasladar (vivvalH, vivvalV);
            }
            else
            {
                // Old line length, used to keep each child's relative position after the move.
                double lvivLineLength = DrPoint.ivvalDistanciaEntrePuntos (mioPtFinLinea, mioPtInicioLinea);
                Point loNewCentroTexto;
                loNewCentroTexto = new Point();
                loNewCentroTexto.X = mioPtCentroTexto.X + vivvalH;
                loNewCentroTexto.Y = mioPtCentroTexto.Y + vivvalV;
                                
                // A drag that would bring the line start within 20 units of the parent line is
                // ignored.
                if (DrPoint.ivvalDistanciaALinea(new Point(mioPtInicioLinea.X + vivvalH, mioPtInicioLinea.Y + vivvalV ), mioIshiRamaViewParent.ioPtInicioLinea, mioIshiRamaViewParent.ioPtFinLinea) < 20)
                {
                    return;
                }
                Point loPtIntersec;
                loPtIntersec = new Point();

                //Hallar centro de rotación: intersección entre la linea de inicioPt del padre a finPt del padre y la de M1 a M2.
                //Formulas en http://mathworld.wolfram.com/Line-LineIntersection.html
                double lviB1 = mioIshiRamaViewParent.ioPtInicioLinea.Y - mioIshiRamaViewParent.ioPtFinLinea.Y;
                // Each line is written as B·x + A·y = C; the second keeps this branch's direction
                // but passes through the dragged InicioLinea, and lviy is the determinant, zero
                // when the lines are parallel.
                double lviA1 = mioIshiRamaViewParent.ioPtFinLinea.X - mioIshiRamaViewParent.ioPtInicioLinea.X;
                double lviC1 = mioIshiRamaViewParent.ioPtInicioLinea.Y * lviA1 + mioIshiRamaViewParent.ioPtInicioLinea.X * lviB1;
                double lviB2 = mioPtInicioLinea.Y - mioPtFinLinea.Y;
                double lviA2 = mioPtFinLinea.X - mioPtInicioLinea.X;
                double lviC2 = (mioPtInicioLinea.Y + vivvalV) * lviA2 + (mioPtInicioLinea.X + vivvalH) * lviB2;
                double lviy = (lviB1 * lviA2 - lviA1 * lviB2);                

                //Si giramos pasando por 0, a partir de nuevoPtTextoEnSuLinea, cambia de signo el CrossProduct
                double lvivProduct = Vector.CrossProduct(loNewCentroTexto - mioIshiRamaViewParent.ioPtInicioLinea, mioIshiRamaViewParent.ioPtInicioLinea - mioIshiRamaViewParent.ioPtFinLinea);
                // A sign change means the text centre would cross the parent line, so the branch
                // is mirrored to the other side rather than moved.
                if (Math.Sign (lvivProduct) != mivnumLadoActualRespectoARamaPadre) 
                {                    
                    mivnumLadoActualRespectoARamaPadre = Math.Sign (lvivProduct);
                    Point loAux;
                    // At π the branch flips to 0 and InicioVector jumps to the opposite side of
                    // FinLinea horizontally, so FinLinea X 300 and InicioVector X 400 give 200; 0
                    // flips to π the other way.
                    if (ivvalFi == Math.PI)
                    {
                        mioIshiRamaViewPref.ivvalFi = 0;
                        loAux = new Point(mioPtInicioVector.X - 2 * Math.Abs (mioPtInicioVector.X - mioPtFinLinea.X), mioPtInicioVector.Y);
                    }
                    else if (ivvalFi == 0)
                    {
                        mioIshiRamaViewPref.ivvalFi = Math.PI;
                        loAux = new Point(mioPtInicioVector.X + 2 * Math.Abs(mioPtInicioVector.X - mioPtFinLinea.X), mioPtInicioVector.Y);
                    }
                    else
                    {
                        
                        // Sloped branches negate Fi and reflect InicioVector over the parent's
                        // line through DrPoint.Mirror.
                        mioIshiRamaViewPref.ivvalFi = -ivvalFi;
                        loAux = DrPoint.Mirror(mioPtInicioVector,
                                               mioIshiRamaViewParent.ioPtInicioLinea.X, mioIshiRamaViewParent.ioPtInicioLinea.Y,
                                               mioIshiRamaViewParent.ioPtFinLinea.X, mioIshiRamaViewParent.ioPtFinLinea.Y);
                    }

                    double lvalTextoAnchoEnFormaDeDiagonal =
                                mioDrText.ioFormattedText.Width * 2 +
                                2 * ivvalMargenTexto;
                    double lvalTextoAltoEnFormaDeDiagonal =
                                mioDrText.ioFormattedText.Height +
                                2 * ivvalMargenTexto;
                    // ivvalRho is rederived from the new InicioVector before the box and line are
                    // recomputed and placed.
                    mioPtInicioVector = loAux;
                    mioIshiRamaViewPref.ivvalRho = DrPoint.ivvalDistanciaEntrePuntos(mioPtInicioVector, mioPtFinLinea);                    
                    EstablecerCentroTextoEinicioLinea();
                    UbicarUITextoYLinea();
                    foreach (IshiRamaView lo in mcoIshiRamaViews)
                    {                        
                        double livDif = 0;
                        Point loPointAux;
                        loPointAux = new Point();
                        // Horizontal flips turn the children's standard angles into their
                        // counterparts on the new heading and relay each subtree, so −ivvalAngulo
                        // becomes −π + ivvalAngulo; children with other angles are left as they
                        // were.
                        if (ivvalFi == Math.PI)
                        {
                            //El caso anterior es inválido (era hacia la izquierda, ahora va a producir giro a la derecha)
                            if (lo.ivvalFi == -mioIshikawa.ivvalAngulo)     //Antes era desde padre a hijo un ángulo negativo hacia la derecha
                            {
                                lo.ReUbicarConNuevoFi(-Math.PI - lo.ivvalFi);
                            }
                            if (lo.ivvalFi == mioIshikawa.ivvalAngulo)      //Antes era desde padre a hijo un ángulo positivo hacia la derecha
                            {
                                lo.ReUbicarConNuevoFi(Math.PI - lo.ivvalFi);
                            }
                        }
                        else if (ivvalFi == 0)
                        {
                            //El caso anterior era inválido (era hacia la derecha, ahora va a producir giro a la izquierda)
                            if (lo.ivvalFi == Math.PI - mioIshikawa.ivvalAngulo)     //Antes era desde padre a hijo un ángulo positivo hacia la izquierda
                            {
                                lo.ReUbicarConNuevoFi(mioIshikawa.ivvalAngulo);
                            }
                            if (lo.ivvalFi == -Math.PI + mioIshikawa.ivvalAngulo)    //Antes era desde padre a hijo un ángulo negativo hacia la izquierda
                            {
                                lo.ReUbicarConNuevoFi(-mioIshikawa.ivvalAngulo);
                            }
                        }
                        else
                        {
                            // Under a sloped branch each child is translated so its FinLinea lands
                            // on that point's reflection over this node's parent line.
                            loPointAux = DrPoint.Mirror(lo.ioPtFinLinea,
                                                   mioIshiRamaViewParent.ioPtInicioLinea.X, mioIshiRamaViewParent.ioPtInicioLinea.Y,
                                                   mioIshiRamaViewParent.ioPtFinLinea.X, mioIshiRamaViewParent.ioPtFinLinea.Y);
                            livDif = loPointAux.Y - lo.ioPtFinLinea.Y;
                            lo.Trasladar(loPointAux.X - lo.ioPtFinLinea.X, livDif);
                        }                        
                    }                    
                }
                else
                {
                    // Parallel lines have no intersection, so the drag is dropped.
                    if (lviy == 0) return;
                    loPtIntersec.X = (lviC1 * lviA2 - lviC2 * lviA1) / lviy;
                    loPtIntersec.Y = (lviB1 * lviC2 - lviB2 * lviC1) / lviy;                    
                    //Fin del cálculo de Centro de rotación

                    Vector loVectorPadre = mioIshiRamaViewParent.ioPtFinLinea - loPtIntersec;
                    // Vectors from the intersection to both ends of the parent line; a positive
                    // dot product means both ends lie on the same side, so the intersection is
                    // outside the parent segment and the drag is refused. With ends (0, 0) and
                    // (100, 0), (50, 0) is accepted and (150, 0) refused.
                    Vector loVectorActual = mioIshiRamaViewParent.ioPtInicioLinea - loPtIntersec;

                    //Comprobar que el valor de la proporción de los vectores a ambos lados de mioPtInicioLinea, tomados
                    //con respecto a loPtIntersec
                    if (loVectorPadre * loVectorActual > 0 )                    
                    {
                        return;
                    }

                    // Box, centre, InicioVector and InicioLinea move by the drag while FinLinea
                    // jumps to the intersection, so the line changes length but not angle;
                    // ivvalRho is rederived.
                    mioDrRectangle.ioRect.Offset(vivvalH, vivvalV );
                    mioPtCentroTexto.X += vivvalH;
                    mioPtCentroTexto.Y += vivvalV;
                    mioPtFinLinea.X = loPtIntersec.X;
                    mioPtFinLinea.Y = loPtIntersec.Y;                                        
                    mioPtInicioVector.X += vivvalH;
                    mioPtInicioVector.Y += vivvalV;
                    mioPtInicioLinea.X += vivvalH;
                    mioPtInicioLinea.Y += vivvalV;
                    mioIshiRamaViewPref.ivvalRho = DrPoint.ivvalDistanciaEntrePuntos(mioPtInicioVector, mioPtFinLinea);
                    mioDrLine.ioPoint1 = mioPtInicioLinea;
                    mioDrLine.ioPoint2 = mioPtFinLinea;
                    Canvas.SetLeft(mioRectShapeContent, mioDrRectangle.ioRect.Left);
                    Canvas.SetTop(mioRectShapeContent, mioDrRectangle.ioRect.Top);
                    if (mioImgObs != null)
                    {                        
                        Canvas.SetLeft(mioImgObs, mioDrRectangle.ioRect.Right - 8);
                        Canvas.SetTop(mioImgObs, mioDrRectangle.ioRect.Bottom - 8);
                    }
                    if (mioImgTipoCausa != null)
                    {                        
                        Canvas.SetLeft(mioImgTipoCausa, mioDrRectangle.ioRect.Right - 8);
                        Canvas.SetTop(mioImgTipoCausa, mioDrRectangle.ioRect.Top - 8);
                    }
                    mioLineShape.X1 = mioDrLine.ioPoint1.X;
                    mioLineShape.Y1 = mioDrLine.ioPoint1.Y;
                    mioLineShape.X2 = mioDrLine.ioPoint2.X;
                    mioLineShape.Y2 = mioDrLine.ioPoint2.Y;
                    //Mover los hijos conforme al cambio de familiares
                    foreach (IshiRamaView lo in mcoIshiRamaViews)
                    {
                        // Each child keeps its fraction of the line: insertion 50 on an old length
                        // of 200 is 0.25, which on a new length of 160 becomes 40.
                        double livPaso = lo.ivvalPuntoDeInsercion / lvivLineLength;
                     
                        double lvalPuntoInsercion = DrPoint.ivvalDistanciaEntrePuntos(mioPtFinLinea, mioPtInicioLinea) * livPaso;
                        if (lvalPuntoInsercion < 0)
                        {
                            lvalPuntoInsercion = DrPoint.ivvalDistanciaEntrePuntos(mioPtFinLinea, mioPtInicioLinea) * (new Random()).NextDouble();
                        }
                        lo.ivvalPuntoDeInsercion = lvalPuntoInsercion;

                        Point loPtInicioLineaAux;
                        loPtInicioLineaAux = new Point();
                        // The child's subtree is then translated so its FinLinea sits at that
                        // distance along this branch's Fi from InicioLinea.
                        loPtInicioLineaAux.X = ioPtInicioLinea.X + lo.ivvalPuntoDeInsercion * Math.Cos(ivvalFi);
                        loPtInicioLineaAux.Y = ioPtInicioLinea.Y - lo.ivvalPuntoDeInsercion * Math.Sin(ivvalFi);
                        double lvivDifX = loPtInicioLineaAux.X - lo.ioPtFinLinea.X;
                        double lvivDifY = loPtInicioLineaAux.Y - lo.ioPtFinLinea.Y;
                        lo.Trasladar (lvivDifX, lvivDifY);

                    }                    
                }
            }
            // Refreshed through the setter, which raises PropertyChanged: the distance from the
            // parent's InicioLinea, or the line's Y for the root.
            if (mioIshiRamaViewParent != null) ivvalPuntoDeInsercion = DrPoint.ivvalDistanciaEntrePuntos(mioIshiRamaViewParent.ioPtInicioLinea, mioPtFinLinea);
            else ivvalPuntoDeInsercion = ioPtInicioLinea.Y;
        }
        /// <summary>
        /// Rigid move of this branch and its whole subtree: model points, canvas positions, icons
        /// and the drawn line shift by the same offset. Children move after this node, so their
        /// side test sees the moved parent. Moving the root also sets the host width to the right
        /// edge of its text rectangle.
        /// </summary>
        private void Trasladar (double vivvalH, double vivvalV)
        {            
            mioDrRectangle.ioRect.Offset(vivvalH, vivvalV);
            mioPtCentroTexto.X += vivvalH;
            mioPtCentroTexto.Y += vivvalV;

            mioPtFinLinea.X += vivvalH;
            mioPtFinLinea.Y += vivvalV;
            mioPtInicioLinea.X += vivvalH;
            mioPtInicioLinea.Y += vivvalV;
            mioPtInicioVector.X += vivvalH;
            mioPtInicioVector.Y += vivvalV;

            mioDrLine.ioPoint1 = mioPtInicioLinea;
            mioDrLine.ioPoint2 = mioPtFinLinea;

            Canvas.SetLeft(mioRectShapeContent, mioDrRectangle.ioRect.Left);
            Canvas.SetTop(mioRectShapeContent, mioDrRectangle.ioRect.Top);
            
            if (mioImgObs != null)
            {                
                Canvas.SetLeft(mioImgObs, mioDrRectangle.ioRect.Right - 8);
                Canvas.SetTop(mioImgObs, mioDrRectangle.ioRect.Bottom - 8);
            }
            if (mioImgTipoCausa != null)
            {                
                Canvas.SetLeft(mioImgTipoCausa, mioDrRectangle.ioRect.Right - 8);
                Canvas.SetTop(mioImgTipoCausa, mioDrRectangle.ioRect.Top - 8);
            }

            // The drawn line is shifted by the offset rather than reassigned from the model
            // points, so both must already agree.
            mioLineShape.X1 += vivvalH;
            mioLineShape.X2 += vivvalH;
            mioLineShape.Y1 += vivvalV;
            mioLineShape.Y2 += vivvalV;

                foreach (IshiRamaView lo in mcoIshiRamaViews)
                {
                    lo.Trasladar(vivvalH, vivvalV);
                }
            if (mioIshiRamaViewParent != null)
            {
                double vvrossProduct = Vector.CrossProduct(mioPtCentroTexto - mioIshiRamaViewParent.ioPtInicioLinea, mioIshiRamaViewParent.ioPtInicioLinea - mioIshiRamaViewParent.ioPtFinLinea);
                mivnumLadoActualRespectoARamaPadre = Math.Sign(vvrossProduct);
            }
            else  //Es el hueso principal de la ishikawa
            {
                mioIshikawa.ivvalWidth = mioDrRectangle.ioRect.Right;
            }

        }

        #region serialización
        /// <summary>
        /// Getter: a config that shares this node's three settings objects by reference, with
        /// children nested under keys IRV0, IRV1 and so on in collection order.
        /// </summary>
        public CyladorChartConfig ioCyladorChartConfig
        {
            get
            {
                CyladorChartConfig loCyladorChartConfig = new CyladorChartConfig();
                loCyladorChartConfig.ioData = mioIshiRamaViewData;
                loCyladorChartConfig.ioPref = mioIshiRamaViewPref;
                loCyladorChartConfig.ioStyle = mioIshiRamaViewStyle;
                int livnum = 0;
                foreach (IshiRamaView lo in mcoIshiRamaViews)
                {
                    loCyladorChartConfig.coCyladorChartConfigs.Add("IRV" + livnum.ToString(), lo.ioCyladorChartConfig);
                    livnum++;
                }
                return loCyladorChartConfig;
            }
            // Setter: adopts the three settings objects (null if of another type), rebuilds text
            // and geometry the same way XmlRead does, then creates a child per nested entry. The
            // parent's geometry is set before children are built because they read its InicioLinea
            // and Fi. Children are appended to the existing collection and no UI is created, so
            // AddElements must follow.
            set
            {
                mioIshiRamaViewPref = value.ioPref as IshiRamaViewPref;
                mioIshiRamaViewStyle = value.ioStyle as IshiRamaViewStyle;
                mioIshiRamaViewData = value.ioData as IshiRamaViewData;


                CrearDrText();
                if (mivnumProfundidad == 0)
                {
                    mioPtFinLinea.X = mioIshikawa.ivvalWidth - (2 * mioDrText.ioFormattedText.Width + mioIshiRamaViewPref.ivvalMargenTexto + 3);
                    mioPtFinLinea.Y = mioIshiRamaViewPref.ivvalPuntoDeInsercion;
                }
                else
                {
                    mioPtFinLinea.X = mioIshiRamaViewParent.ioPtInicioLinea.X + mioIshiRamaViewPref.ivvalPuntoDeInsercion * Math.Cos(mioIshiRamaViewParent.ivvalFi);
                    mioPtFinLinea.Y = mioIshiRamaViewParent.ioPtInicioLinea.Y - mioIshiRamaViewPref.ivvalPuntoDeInsercion * Math.Sin(mioIshiRamaViewParent.ivvalFi);
                    mioPtInicioVector = new System.Windows.Point(
                        mioPtFinLinea.X - mioIshiRamaViewPref.ivvalRho * Math.Cos(mioIshiRamaViewPref.ivvalFi),
                        mioPtFinLinea.Y + mioIshiRamaViewPref.ivvalRho * Math.Sin(mioIshiRamaViewPref.ivvalFi));
                }
                EstablecerCentroTextoEinicioLinea();
                if (mioIshiRamaViewParent != null)
                {
                    double vvrossProduct = Vector.CrossProduct(mioPtCentroTexto - mioIshiRamaViewParent.ioPtInicioLinea, mioIshiRamaViewParent.ioPtInicioLinea - mioIshiRamaViewParent.ioPtFinLinea);
                    mivnumLadoActualRespectoARamaPadre = Math.Sign(vvrossProduct);
                }
                foreach (KeyValuePair<string, CyladorChartConfig> lo in value.coCyladorChartConfigs)
                {
                    IshiRamaView loIshiRamaView = new IshiRamaView(mioIshikawa, this, mivnumProfundidad + 1);
                    loIshiRamaView.ioCyladorChartConfig = lo.Value;
                    mcoIshiRamaViews.Add(loIshiRamaView);
                }
            }
        }

        /// <summary>
        /// Writes an IshiRamaView element holding the data, preference and style objects in that
        /// order, then an IshiRamaViews element only when there are children, each written
        /// recursively.
        /// </summary>
        internal void XmlWrite(XmlSerializer vioSerPref, XmlSerializer vioSerStyle, XmlSerializer vioSerData, XmlWriter vioXmlW, XmlSerializerNamespaces vioNs)
        {
            vioXmlW.WriteStartElement("IshiRamaView");
            vioSerData.Serialize(vioXmlW, mioIshiRamaViewData, vioNs);
            vioSerPref.Serialize(vioXmlW, mioIshiRamaViewPref, vioNs);
            vioSerStyle.Serialize(vioXmlW, mioIshiRamaViewStyle, vioNs);           
            if (mcoIshiRamaViews.Count > 0)
            {
                vioXmlW.WriteStartElement("IshiRamaViews");
                foreach (IshiRamaView lo in mcoIshiRamaViews)
                {
                    lo.XmlWrite (vioSerPref, vioSerStyle, vioSerData, vioXmlW, vioNs);
                }
                vioXmlW.WriteEndElement();
            }
            vioXmlW.WriteEndElement();
        }
        /// <summary>
        /// Reads back what XmlWrite produced: the three settings objects in the same order, then
        /// text and geometry before any child, because each child positions itself from this node's
        /// line.
        /// </summary>
        internal void XmlRead(XmlSerializer vioSerPref, XmlSerializer vioSerStyle, XmlSerializer vioSerData, XmlReader vioXmlR)
        {
            // ReadToFollowing positions on the element start that Deserialize expects, so these
            // names must match what the serializers write.
            vioXmlR.ReadToFollowing("IshiRamaViewData");
            mioIshiRamaViewData = (IshiRamaViewData)vioSerData.Deserialize(vioXmlR);
            vioXmlR.ReadToFollowing("IshiRamaViewPref");
            mioIshiRamaViewPref = (IshiRamaViewPref)vioSerPref.Deserialize(vioXmlR);
            vioXmlR.ReadToFollowing("IshiRamaViewStyle");
            mioIshiRamaViewStyle = (IshiRamaViewStyle)vioSerStyle.Deserialize(vioXmlR);

            CrearDrText();
            if (mivnumProfundidad == 0)
            {
                mioPtFinLinea.X = mioIshikawa.ivvalWidth - (2 * mioDrText.ioFormattedText.Width + mioIshiRamaViewPref.ivvalMargenTexto + 3);
                mioPtFinLinea.Y = mioIshiRamaViewPref.ivvalPuntoDeInsercion;
            }
            else
            {
                mioPtFinLinea.X = mioIshiRamaViewParent.ioPtInicioLinea.X + mioIshiRamaViewPref.ivvalPuntoDeInsercion * Math.Cos(mioIshiRamaViewParent.ivvalFi);
                mioPtFinLinea.Y = mioIshiRamaViewParent.ioPtInicioLinea.Y - mioIshiRamaViewPref.ivvalPuntoDeInsercion * Math.Sin(mioIshiRamaViewParent.ivvalFi);
                mioPtInicioVector = new System.Windows.Point(
                    mioPtFinLinea.X - mioIshiRamaViewPref.ivvalRho * Math.Cos(mioIshiRamaViewPref.ivvalFi),
                    mioPtFinLinea.Y + mioIshiRamaViewPref.ivvalRho * Math.Sin(mioIshiRamaViewPref.ivvalFi));
            }
            EstablecerCentroTextoEinicioLinea();
            if (mioIshiRamaViewParent != null)
            {
                double vvrossProduct = Vector.CrossProduct(mioPtCentroTexto - mioIshiRamaViewParent.ioPtInicioLinea, mioIshiRamaViewParent.ioPtInicioLinea - mioIshiRamaViewParent.ioPtFinLinea);
                mivnumLadoActualRespectoARamaPadre = Math.Sign(vvrossProduct);
            }


            // Each child is read through ReadSubtree so the recursive call sees only its own
            // element; closing that subtree leaves this reader past the child, so the next
            // ReadToFollowing finds the next sibling rather than a grandchild.
            if (vioXmlR.ReadToFollowing("IshiRamaViews"))
            {

                vioXmlR.ReadToFollowing("IshiRamaView");
                do
                {
                    XmlReader loXmlR = vioXmlR.ReadSubtree();
                    IshiRamaView loIshiRamaView = new IshiRamaView(mioIshikawa, this, mivnumProfundidad + 1);
                    loIshiRamaView.XmlRead(vioSerPref, vioSerStyle, vioSerData, loXmlR);
                    mcoIshiRamaViews.Add(loIshiRamaView);
                    loXmlR.Close();
                }
                while (vioXmlR.ReadToFollowing("IshiRamaView"));
            }
        }
        #endregion
    }
}
