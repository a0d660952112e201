/*
 * Builds a fishbone diagram on a WPF canvas and keeps its data, size preferences and line style
 * alongside a tree of branch views rooted at the main bone. A diagram is either started with Crear
 * or read back with Load. Both reset the canvas first, then build the root branch, add the branch
 * elements and select the root. EndEdit writes the same parts in the same order that Load reads
 * them. Render and the EMF export both go through coDrShapes, which scales every branch shape into
 * a target rectangle.
 */
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using Siberix.Report;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    /// <summary>
    /// Written under an "IshikawaData" element by EndEdit and found again by that name in Load; it
    /// declares no members of its own.
    /// </summary>
    [DataContract()]
    public class IshikawaData : IIshikawaData
    {
        public IshikawaData() { }

        public IshikawaData(bool vivblnCargarDefaults)
        {
            if (vivblnCargarDefaults)
            {
            }
        }
    }

    /// <summary>
    /// Holds the canvas size saved with each diagram, so a loaded diagram reopens at the size it
    /// was saved with.
    /// </summary>
    [DataContract()]
    public class IshikawaPref : IIshikawaPref
    {
        [DataMember()]
        public double ivvalWidth { get; set; }

        [DataMember()]
        public double ivvalHeight { get; set; }

        [DataMember()]
        public double ivvalAngulo { get; set; }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor when Load rebuilds the object; it
        /// leaves every value at zero.
        /// </summary>
        public IshikawaPref() { }

        public IshikawaPref(bool vivblnCargarDefaults)
        {
            if (vivblnCargarDefaults)
            {
                ivvalHeight = 500;
                ivvalWidth = 600;
                // 150 degrees becomes about 2.618 radians. The Ishikawa canvas reads its angle
                // from IshikawaStyle, not from this value.
                ivvalAngulo = 150.0 * Math.PI / 180.0;
            }
        }
    }

    /// <summary>
    /// Fishbone canvas. The effect is the main bone (depth 0) and the causes hang from it as
    /// IshiRamaViews. Saved as XML to ivstrStorageName: the diagram's data, preferences and style,
    /// then the branch tree written by IshiRamaView.
    /// </summary>
    public class Ishikawa : Canvas
    {
        private IshikawaData mioIshikawaData;
        private IshikawaPref mioIshikawaPref;
        private IshikawaStyle mioIshikawaStyle;
        /// <summary>
        /// Root of the branch tree. It stays null until Crear or Load runs, which is why
        /// ReposicionarHijos and AsignarSchema check for null.
        /// </summary>
        private IshiRamaView mioIshiRamaView = null;
        /// <summary>
        /// Select keeps at most one branch highlighted here.
        /// </summary>
        private IshiRamaView mioSelectedItem = null;

        public Ishikawa()
        {
            // Holds the "DesignerItemTemplate" that the branch boxes take.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/FenteTro;component/src/WpfRes/IshikawaDesignerItem.xaml") });
            AsignarDefaults();
        }

        public string ivstrStorageName { get; set; }
        public bool ivblnModificado { get; set; }
        public IshikawaStyle ioIshikawaStyle { get { return mioIshikawaStyle; } }
        public IshiRamaView ioIshiRamaView { get { return mioIshiRamaView; } }
        public IshiRamaView SelectedItem { get { return mioSelectedItem; } }
        public string ivcodSchema { get { return mioIshikawaStyle.ivcodSchema; } }

        public double ivvalWidth
        {
            get { return mioIshikawaPref.ivvalWidth; }
            // Writing the preference and the Canvas Width together keeps the saved size and the
            // laid-out size equal.
            set { mioIshikawaPref.ivvalWidth = value; Width = value; }
        }
        public double ivvalHeight
        {
            get { return mioIshikawaPref.ivvalHeight; }
            set { mioIshikawaPref.ivvalHeight = value; Height = value; }
        }
        /// <summary>
        /// The branch angle is the style's: 60 degrees leans the causes toward the effect.
        /// </summary>
        public double ivvalAngulo
        {
            get { return mioIshikawaStyle.ivvalAngulo; }
            set { mioIshikawaStyle.ivvalAngulo = value; }
        }

        /// <summary>
        /// The preferences must exist before ivvalWidth and ivvalHeight are set below, because
        /// those setters write into mioIshikawaPref. Clearing Children removes the previous
        /// diagram's elements; the old root reference itself is replaced by the caller.
        /// </summary>
        private void AsignarDefaults()
        {
            Children.Clear();
            mioSelectedItem = null;
            mioIshikawaData = new IshikawaData(true);
            mioIshikawaPref = new IshikawaPref(true);
            mioIshikawaStyle = new IshikawaStyle(true);
            ivvalWidth = mioIshikawaPref.ivvalWidth;
            ivvalHeight = mioIshikawaPref.ivvalHeight;
        }

        /// <summary>
        /// Starts a new, unsaved diagram whose main bone carries the effect and spans the width.
        /// </summary>
        public void Crear(string vivstrEfecto)
        {
            AsignarDefaults();
            // A null parent and depth 0 make this branch the main bone.
            mioIshiRamaView = new IshiRamaView(this, null, 0);
            mioIshiRamaView.ivstr = vivstrEfecto;
            mioIshiRamaView.ivvalPuntoDeInsercion = ivvalHeight / 2;
            mioIshiRamaView.ioIshiRamaViewPref.ivvalRho = ivvalWidth - 20;
            mioIshiRamaView.PosicionarHijos(0);
            MostrarRamas();
            // A new diagram has no file yet, so ivstrStorageName must be set before EndEdit, whose
            // XmlWriter.Create needs a path.
            ivstrStorageName = null;
            ivblnModificado = false;
        }

        public void Load(string vivstrStorageName)
        {
            AsignarDefaults();
            // Each ReadToFollowing moves to the next element by name, and Deserialize consumes
            // that element. The reads therefore must follow the write order in EndEdit: data,
            // preferences, style, then the branch tree.
            using (XmlReader loXmlR = XmlReader.Create(vivstrStorageName))
            {
                loXmlR.ReadToFollowing("IshikawaData");
                mioIshikawaData = (IshikawaData)new XmlSerializer(typeof(IshikawaData)).Deserialize(loXmlR);
                loXmlR.ReadToFollowing("IshikawaPref");
                mioIshikawaPref = (IshikawaPref)new XmlSerializer(typeof(IshikawaPref)).Deserialize(loXmlR);
                loXmlR.ReadToFollowing("IshikawaStyle");
                mioIshikawaStyle = (IshikawaStyle)new XmlSerializer(typeof(IshikawaStyle)).Deserialize(loXmlR);
                // Applied after the preferences are read, so the canvas takes the saved size
                // rather than the defaults.
                ivvalWidth = mioIshikawaPref.ivvalWidth;
                ivvalHeight = mioIshikawaPref.ivvalHeight;
                mioIshiRamaView = new IshiRamaView(this, null, 0);
                // The branch tree reads the rest of the stream from where the style element ended.
                mioIshiRamaView.XmlRead(new XmlSerializer(typeof(IshiRamaViewPref)), new XmlSerializer(typeof(IshiRamaViewStyle)), new XmlSerializer(typeof(IshiRamaViewData)), loXmlR);
            }
            MostrarRamas();
            ivstrStorageName = vivstrStorageName;
            ivblnModificado = false;
        }

        /// <summary>
        /// Saves the diagram to ivstrStorageName.
        /// </summary>
        public void EndEdit()
        {
            // An empty prefix and namespace keep the serializers from adding xsi and xsd
            // declarations to each element.
            XmlSerializerNamespaces loNs = new XmlSerializerNamespaces();
            loNs.Add("", "");
            using (XmlWriter loXmlW = XmlWriter.Create(ivstrStorageName, new XmlWriterSettings() { Indent = true }))
            {
                // Load never checks this wrapper; it only searches for the child elements by name.
                loXmlW.WriteStartElement("Ishikawa");
                new XmlSerializer(typeof(IshikawaData)).Serialize(loXmlW, mioIshikawaData, loNs);
                new XmlSerializer(typeof(IshikawaPref)).Serialize(loXmlW, mioIshikawaPref, loNs);
                new XmlSerializer(typeof(IshikawaStyle)).Serialize(loXmlW, mioIshikawaStyle, loNs);
                mioIshiRamaView.XmlWrite(new XmlSerializer(typeof(IshiRamaViewPref)), new XmlSerializer(typeof(IshiRamaViewStyle)), new XmlSerializer(typeof(IshiRamaViewData)), loXmlW, loNs);
                loXmlW.WriteEndElement();
            }
            // The flag is cleared only after the writer has closed, so a failed write leaves the
            // diagram marked as modified.
            ivblnModificado = false;
        }

        private void MostrarRamas()
        {
            // FindResource throws when "DesignerItemTemplate" cannot be found.
            mioIshiRamaView.AddElements(FindResource("DesignerItemTemplate") as ControlTemplate);
            Select(mioIshiRamaView);
        }

        public void Select(IshiRamaView vioIshiRamaView)
        {
            // The previous branch is deselected first. Passing null just clears the selection.
            if (mioSelectedItem != null) mioSelectedItem.DeSelect();
            mioSelectedItem = vioIshiRamaView;
            if (mioSelectedItem != null) mioSelectedItem.Select();
        }

        /// <summary>
        /// Lays the causes out again from the main bone, with the branch lengths new causes get;
        /// before any diagram there is nothing to lay out.
        /// </summary>
        public void ReposicionarHijos()
        {
            if (mioIshiRamaView == null) return;
            // The length is half the height times |sin(angle)|. At 500 high and 1.047 radians that
            // is 250 × 0.866 ≈ 216.5. Abs keeps it positive for angles past 180 degrees.
            mioIshiRamaView.PosicionarHijos(Math.Abs(ivvalHeight / 2 * Math.Sin(ivvalAngulo)));
            // Only the root's direct children are told to relocate here.
            foreach (IshiRamaView lo in mioIshiRamaView.coIshiRamaViews) lo.ReUbicar();
        }

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            // The style is updated before the tree, and the diagram is marked modified even when
            // no tree exists yet.
            mioIshikawaStyle.AsignarSchema(vioColorSchema);
            if (mioIshiRamaView != null) mioIshiRamaView.AsignarSchema(vioColorSchema);
            ivblnModificado = true;
        }

        /// <summary>
        /// The branches' shapes, scaled evenly so that the text boxes and the main bone fit in
        /// vioRect.
        /// </summary>
        private List<CyladorShape> coDrShapes(Rect vioRect)
        {
            // The box starts as a single point at the bone's start, and CorregirExtremos adjusts
            // both corners by reference to give the drawing's extents.
            Point loPtTopLeft = mioIshiRamaView.ioPtInicioLinea;
            Point loPtBottomRight = loPtTopLeft;
            mioIshiRamaView.CorregirExtremos(ref loPtTopLeft, ref loPtBottomRight);
            // One factor for both axes keeps proportions. A 300×200 target over 600×500 extents
            // gives min(0.5, 0.4) = 0.4, so height limits the scale.
            double lvalCompresion = Math.Min(vioRect.Width / (loPtBottomRight.X - loPtTopLeft.X), vioRect.Height / (loPtBottomRight.Y - loPtTopLeft.Y));
            List<CyladorShape> lcoDrShapes = new List<CyladorShape>();
            // The offsets are in unscaled units, the target origin divided by the scale minus the
            // drawing's top-left, and the same factor is passed for both axes.
            mioIshiRamaView.AddDrShapes(lcoDrShapes, vioRect.X / lvalCompresion - loPtTopLeft.X, vioRect.Y / lvalCompresion - loPtTopLeft.Y, lvalCompresion, lvalCompresion);
            return lcoDrShapes;
        }

        public void Render(ICanvas vioCanvas, Rect vioRect)
        {
            foreach (CyladorShape lo in coDrShapes(vioRect)) lo.Render(vioCanvas);
        }

        /// <summary>
        /// Exports the diagram to a temporary EMF file and returns its path.
        /// </summary>
        public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight)
        {
            // A temporary name with ".emf" appended becomes the metafile path.
            string lvstrPathEmf = TmpFileMgr.GetTmpFile() + ".emf";
            // The form only supplies a screen Graphics whose device context serves as the
            // metafile's reference device.
            System.Windows.Forms.Form loForm = new System.Windows.Forms.Form();
            System.Drawing.Graphics loG = loForm.CreateGraphics();
            System.Drawing.Imaging.Metafile loMeta = new System.Drawing.Imaging.Metafile(lvstrPathEmf, loG.GetHdc());
            System.Drawing.Graphics loGFinal = System.Drawing.Graphics.FromImage(loMeta);
            loGFinal.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            loGFinal.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            foreach (CyladorShape lo in coDrShapes(new Rect(0, 0, vivvalWidth, vivvalHeight))) lo.Render(loGFinal);
            // Disposing the drawing Graphics and then the metafile finishes the file before the
            // reference device context is released.
            loGFinal.Dispose();
            loMeta.Dispose();
            loG.ReleaseHdc();
            loG.Dispose();
            return lvstrPathEmf;
        }
    }
}
