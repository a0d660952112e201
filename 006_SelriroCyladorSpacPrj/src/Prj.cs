/*
 * A WPF canvas that holds one project: its data, preferences, style and a list of PrjItem. Load
 * reads these four parts in a fixed order and EndEdit writes them back in the same order. Iniciar
 * is the single place that replaces them, clears the visuals and attaches each item. Pulsar and
 * the mouse overrides drag a top-level item by the mouse movement while the canvas holds mouse
 * capture. ivblnModificado records unsaved changes.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.Cylador.SpacPrj
{
    /// <summary>
    /// The project canvas. Its top-level items sit at their own position and are dragged with the
    /// mouse; a .SpacPrj file is the element Prj holding the data, preferences, style and items,
    /// each written by a DataContractSerializer.
    /// </summary>
    public class Prj : Canvas
    {
        PrjData mioPrjData;
        PrjPref mioPrjPref;
        PrjStyle mioPrjStyle;
        List<PrjItem> mcoPrjItems;
        PrjItem mioSelectedItem;
        /// <summary>
        /// The item being dragged; Pulsar sets it and the left button release clears it, and null
        /// means no drag is in progress.
        /// </summary>
        PrjItem mioPrjItemArrastrado;
        /// <summary>
        /// The last mouse point in canvas coordinates; each move applies only the distance
        /// travelled since this point.
        /// </summary>
        Point mioPtArrastre;

        public Prj()
        {
            // A transparent background, rather than none, makes empty areas of the canvas
            // hit-testable, so presses there reach OnMouseLeftButtonDown.
            Background = Brushes.Transparent;
            Crear("");
        }

        public string ivstrStorageName { get; set; }
        public bool ivblnModificado { get; set; }
        public string ivnom { get { return mioPrjData.ivnom; } }
        public string ivcodSchemaYVersion { get { return mioPrjStyle.ivcodSchemaYVersion; } }
        /// <summary>
        /// Setting the width updates the saved preference, the on-screen Width and the modified
        /// flag together.
        /// </summary>
        public double ivvalWidth { get { return mioPrjPref.ivvalWidth; } set { mioPrjPref.ivvalWidth = value; Width = value; ivblnModificado = true; } }
        public PrjItem SelectedItem { get { return mioSelectedItem; } }

        public void Crear(string vivnom)
        {
            Iniciar(new PrjData { ivnom = vivnom }, new PrjPref(true), new PrjStyle(true), new List<PrjItem>());
            // A new project has no file yet, and EndEdit writes to ivstrStorageName, so a caller
            // must set it before saving.
            ivstrStorageName = null;
        }

        public void Load(string vivstrFileName)
        {
            using (XmlReader loXmlR = XmlReader.Create(vivstrFileName, new XmlReaderSettings { IgnoreWhitespace = true }))
            {
                // After the Prj start tag the four parts must follow in the order EndEdit writes
                // them: data, preferences, style, items.
                loXmlR.ReadStartElement("Prj");
                Iniciar(Leer<PrjData>(loXmlR), Leer<PrjPref>(loXmlR), Leer<PrjStyle>(loXmlR), Leer<List<PrjItem>>(loXmlR));
            }
            // If any part fails to read, Iniciar never runs, and the canvas keeps its previous
            // project and storage name.
            ivstrStorageName = vivstrFileName;
        }

        public void EndEdit()
        {
            using (XmlWriter loXmlW = XmlWriter.Create(ivstrStorageName, new XmlWriterSettings { Indent = true }))
            {
                loXmlW.WriteStartElement("Prj");
                Escribir(loXmlW, mioPrjData);
                Escribir(loXmlW, mioPrjPref);
                Escribir(loXmlW, mioPrjStyle);
                Escribir(loXmlW, mcoPrjItems);
                loXmlW.WriteEndElement();
            }
            // The flag is cleared only after the writer is disposed, so a failed write leaves it
            // set.
            ivblnModificado = false;
        }

        static T Leer<T>(XmlReader vioXmlR)
        {
            // Each call builds a serializer for T that reads the element at the reader's current
            // position, so calls must follow the order of the file.
            return (T)new DataContractSerializer(typeof(T)).ReadObject(vioXmlR);
        }
        static void Escribir<T>(XmlWriter vioXmlW, T vio)
        {
            new DataContractSerializer(typeof(T)).WriteObject(vioXmlW, vio);
        }

        void Iniciar(PrjData vioPrjData, PrjPref vioPrjPref, PrjStyle vioPrjStyle, List<PrjItem> vcoPrjItems)
        {
            // The selection is cleared before the items are replaced, so no item of the old
            // project stays selected.
            Select(null);
            // Removes the visuals of the old items; Asignar then attaches each new item.
            Children.Clear();
            mioPrjData = vioPrjData;
            mioPrjPref = vioPrjPref;
            mioPrjStyle = vioPrjStyle;
            mcoPrjItems = vcoPrjItems;
            Width = vioPrjPref.ivvalWidth;
            Height = vioPrjPref.ivvalHeight;
            foreach (PrjItem lo in mcoPrjItems)
            {
                lo.Asignar(this, null, this);
            }
            ivblnModificado = false;
        }

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            mioPrjStyle.AsignarSchema(vioColorSchema);
            foreach (PrjItem lo in mcoPrjItems)
            {
                lo.AsignarSchema(vioColorSchema);
            }
            // A schema change counts as an edit, so the project shows as needing a save.
            ivblnModificado = true;
        }

        public PrjItem AddPrjItemCanvas(string vivnom, eEstadoAvance vie, string vivstrUriImg = null, double vivvalX = 0, double vivvalY = 0)
        {
            // Each Add method builds its item with a PrjItem factory and hands it to
            // PrjItem.Agregar together with this canvas and the top-level list mcoPrjItems.
            return PrjItem.Agregar(this, null, mcoPrjItems, this, PrjItem.NuevoCanvas(vivnom, vie, vivstrUriImg, vivvalX, vivvalY));
        }
        public PrjItem AddPrjItemAdjunto(eEstadoAvance vie, string vivstrFileName, string vivnom = null)
        {
            return PrjItem.Agregar(this, null, mcoPrjItems, this, PrjItem.NuevoAdjunto(vie, vivstrFileName, vivnom));
        }
        public PrjItem AddPrjItemAdjunto(eEstadoAvance vie, string vivnom, byte[] vvbytAdj, string vivnomExtension)
        {
            return PrjItem.Agregar(this, null, mcoPrjItems, this, PrjItem.NuevoAdjunto(vie, vivnom, vvbytAdj, vivnomExtension));
        }
        public PrjItem AddPrjItemImagen(string vivnom, eEstadoAvance vie, string vivstrUriImg)
        {
            return PrjItem.Agregar(this, null, mcoPrjItems, this, PrjItem.NuevoImagen(vivnom, vie, vivstrUriImg));
        }
        public void RemovePrjItemHijo(PrjItem vioPrjItemHijo)
        {
            PrjItem.Quitar(this, mcoPrjItems, this, vioPrjItemHijo);
        }

        /// <summary>
        /// The image stored in the project under an ivuidAdj.
        /// </summary>
        public ImageSource ioImgDeUid(string vivuidAdj)
        {
            PrjItem lo = PrjItem.BuscarAdj(mcoPrjItems, vivuidAdj);
            // Gives null when no item holds that uid; otherwise decodes the image from the stored
            // bytes.
            return lo == null ? null : ImgAux.Load(new MemoryStream(lo.vbytAdj));
        }

        internal void Select(PrjItem vioPrjItem)
        {
            // At most one item is selected: the old one is unmarked before the new one is marked,
            // and null only clears the selection.
            if (mioSelectedItem != null) mioSelectedItem.Seleccionar(false);
            mioSelectedItem = vioPrjItem;
            if (vioPrjItem != null) vioPrjItem.Seleccionar(true);
        }

        /// <summary>
        /// A click selects the item, a double click opens an attachment, and a top-level item
        /// follows the mouse until the button is released.
        /// </summary>
        internal void Pulsar(PrjItem vioPrjItem, MouseButtonEventArgs e)
        {
            Select(vioPrjItem);
            // A double click opens the item and starts no drag; only items without a parent are
            // dragged.
            if (e.ClickCount == 2) vioPrjItem.Abrir();
            else if (vioPrjItem.ioPrjItemParent == null)
            {
                mioPrjItemArrastrado = vioPrjItem;
                mioPtArrastre = e.GetPosition(this);
                // Capture keeps move and release events coming to the canvas even when the pointer
                // leaves it, so the drag ends when the button is released.
                CaptureMouse();
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // A left button press that reaches the canvas clears the selection.
            Select(null);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (mioPrjItemArrastrado == null) return;
            Point loPt = e.GetPosition(this);
            // Example: a press at (100, 50) followed by a move to (110, 45) moves the item by (10,
            // -5); the next move is then measured from (110, 45).
            mioPrjItemArrastrado.Mover(loPt.X - mioPtArrastre.X, loPt.Y - mioPtArrastre.Y);
            mioPtArrastre = loPt;
            ivblnModificado = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Ends any drag before capture is released.
            mioPrjItemArrastrado = null;
            ReleaseMouseCapture();
        }
    }
}
