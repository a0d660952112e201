/*
 * Builds a tree of project items and keeps it shown as nested WPF elements. Each item holds
 * serialized data, preferences, style, optional attached bytes and a list of children. Items come
 * only from the static Nuevo* factories. Agregar then adds an item to its parent's list and calls
 * Asignar, which links it to the project and parent, builds its Border and recurses into its
 * children. Property setters and AsignarImagen go through Cambio, which flags the project modified
 * and redraws the item. Clicks on an item are passed to the project's Pulsar.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.Cylador.SpacPrj
{
    /// <summary>
    /// One item of a project: a canvas (a phase), an attachment or an image. Data, preferences,
    /// style, the attached bytes (an attachment, or an image chosen from a file, under ivuidAdj) and
    /// the children are stored; the children are shown below the item.
    /// </summary>
    [DataContract]
    public class PrjItem
    {
        [DataMember]
        PrjItemData mioPrjItemData;
        [DataMember]
        PrjItemPref mioPrjItemPref;
        [DataMember]
        PrjItemStyle mioPrjItemStyle;
        /// <summary>
        /// Holds the bytes of an attachment, or of an image file chosen through AsignarImagen;
        /// ivuidAdj in the data names them.
        /// </summary>
        [DataMember]
        byte[] mvbytAdj;
        [DataMember]
        List<PrjItem> mcoPrjItems = new List<PrjItem>();

        /// <summary>
        /// These fields are not serialized: the owner, parent and WPF elements are set by Asignar,
        /// so they are null on an item that has not been attached yet.
        /// </summary>
        Prj mioPrj;
        PrjItem mioPrjItemParent;
        Border mioBor;
        Image mioImg;
        Image mioImgAvance;
        TextBlock mioTB;
        StackPanel mioPnlHijos;

        /// <summary>
        /// The constructor is private, so items are built only by the Nuevo* factories, which then
        /// set the fields specific to each type.
        /// </summary>
        PrjItem(eTipoPrjItem vie, string vivnom, eEstadoAvance vieEstadoAvance)
        {
            mioPrjItemData = new PrjItemData { ivnom = vivnom, ieEstadoAvance = vieEstadoAvance };
            mioPrjItemPref = new PrjItemPref(true) { ieTipoPrjItem = vie };
            mioPrjItemStyle = new PrjItemStyle(true);
        }

        public Prj ioPrj { get { return mioPrj; } }
        public PrjItem ioPrjItemParent { get { return mioPrjItemParent; } }

        /// <summary>
        /// Each setter writes through to the data or preference object and calls Cambio, so once
        /// the item is attached the project is flagged modified and the display is redrawn.
        /// </summary>
        public string ivnom { get { return mioPrjItemData.ivnom; } set { mioPrjItemData.ivnom = value; Cambio(); } }
        public string ivobs { get { return mioPrjItemData.ivobs; } set { mioPrjItemData.ivobs = value; Cambio(); } }
        public eEstadoAvance ieEstadoAvance { get { return mioPrjItemData.ieEstadoAvance; } set { mioPrjItemData.ieEstadoAvance = value; Cambio(); } }
        public double ivvalCompresionImagen { get { return mioPrjItemPref.ivvalCompresionImagen; } set { mioPrjItemPref.ivvalCompresionImagen = value; Cambio(); } }
        public eTipoToolsPrjItem ieTipoToolsPrjItem { get { return mioPrjItemPref.ieTipoToolsPrjItem; } set { mioPrjItemPref.ieTipoToolsPrjItem = value; Cambio(); } }

        /// <summary>
        /// A pack URI is kept as it is; a file is copied into the item and named by a new ivuidAdj.
        /// </summary>
        public void AsignarImagen(string vivstrUriOrFileName)
        {
            // ToLower makes the pack test case-insensitive, and a null argument skips the branch
            // and clears the image URI. A file path instead has its bytes read, and a path such as
            // img.png is replaced by a 32-character hex GUID in both ivuidAdj and the style URI.
            if (vivstrUriOrFileName != null && !vivstrUriOrFileName.ToLower().Contains("pack://application:"))
            {
                mvbytAdj = File.ReadAllBytes(vivstrUriOrFileName);
                mioPrjItemData.ivuidAdj = Guid.NewGuid().ToString("N");
                vivstrUriOrFileName = mioPrjItemData.ivuidAdj;
            }
            mioPrjItemStyle.ivstrUriImg = vivstrUriOrFileName;
            Cambio();
        }

        public void Editar(Window vioOwner)
        {
            new gifPrjItemCfg(this) { Owner = vioOwner }.ShowDialog();
        }

        public PrjItem AddPrjItemCanvas(string vivnom, eEstadoAvance vie, string vivstrUriImg = null, double vivvalX = 0, double vivvalY = 0)
        {
            // Each Add method builds the item with a factory and hands it to Agregar with this
            // item's child list and panel. It must therefore run after Asignar has set mioPrj and
            // mioPnlHijos.
            return Agregar(mioPrj, this, mcoPrjItems, mioPnlHijos, NuevoCanvas(vivnom, vie, vivstrUriImg, vivvalX, vivvalY));
        }
        public PrjItem AddPrjItemAdjunto(eEstadoAvance vie, string vivstrFileName, string vivnom = null)
        {
            return Agregar(mioPrj, this, mcoPrjItems, mioPnlHijos, NuevoAdjunto(vie, vivstrFileName, vivnom));
        }
        public PrjItem AddPrjItemAdjunto(eEstadoAvance vie, string vivnom, byte[] vvbytAdj, string vivnomExtension)
        {
            return Agregar(mioPrj, this, mcoPrjItems, mioPnlHijos, NuevoAdjunto(vie, vivnom, vvbytAdj, vivnomExtension));
        }
        public PrjItem AddPrjItemImagen(string vivnom, eEstadoAvance vie, string vivstrUriImg)
        {
            return Agregar(mioPrj, this, mcoPrjItems, mioPnlHijos, NuevoImagen(vivnom, vie, vivstrUriImg));
        }
        public void RemovePrjItemHijo(PrjItem vioPrjItemHijo)
        {
            Quitar(mioPrj, mcoPrjItems, mioPnlHijos, vioPrjItemHijo);
        }

        internal static PrjItem NuevoCanvas(string vivnom, eEstadoAvance vie, string vivstrUriImg, double vivvalX, double vivvalY)
        {
            PrjItem lo = new PrjItem(eTipoPrjItem.Canvas, vivnom, vie);
            lo.mioPrjItemPref.ivvalPtXLeft = vivvalX;
            lo.mioPrjItemPref.ivvalPtYTop = vivvalY;
            lo.AsignarImagen(vivstrUriImg);
            return lo;
        }
        internal static PrjItem NuevoAdjunto(eEstadoAvance vie, string vivstrFileName, string vivnom)
        {
            // Without a name, the file name is used, and the extension is kept without its dot:
            // report.pdf gives the name report.pdf and the extension pdf. A missing file makes
            // ReadAllBytes throw before any item exists.
            return NuevoAdjunto(vie, vivnom ?? Path.GetFileName(vivstrFileName), File.ReadAllBytes(vivstrFileName), Path.GetExtension(vivstrFileName).TrimStart('.'));
        }
        internal static PrjItem NuevoAdjunto(eEstadoAvance vie, string vivnom, byte[] vvbytAdj, string vivnomExtension)
        {
            PrjItem lo = new PrjItem(eTipoPrjItem.Attachment, vivnom, vie);
            lo.mvbytAdj = vvbytAdj;
            lo.mioPrjItemData.ivnomExtension = vivnomExtension;
            // Each attachment gets a fresh ivuidAdj, and its icon is a pack URI, so AsignarImagen
            // leaves the mvbytAdj set above untouched.
            lo.mioPrjItemData.ivuidAdj = Guid.NewGuid().ToString("N");
            lo.AsignarImagen("pack://application:,,,/SpacPrj;component/Resources/PrjItemAdjunto.png");
            return lo;
        }
        internal static PrjItem NuevoImagen(string vivnom, eEstadoAvance vie, string vivstrUriImg)
        {
            PrjItem lo = new PrjItem(eTipoPrjItem.Image, vivnom, vie);
            lo.AsignarImagen(vivstrUriImg);
            return lo;
        }

        internal static PrjItem Agregar(Prj vioPrj, PrjItem vioPadre, List<PrjItem> vcoPrjItems, Panel vioPnl, PrjItem vioNuevo)
        {
            // The list is updated before Asignar so the item is already in the tree when its
            // elements are built; the modified flag is set last.
            vcoPrjItems.Add(vioNuevo);
            vioNuevo.Asignar(vioPrj, vioPadre, vioPnl);
            vioPrj.ivblnModificado = true;
            return vioNuevo;
        }
        internal static void Quitar(Prj vioPrj, List<PrjItem> vcoPrjItems, Panel vioPnl, PrjItem vioHijo)
        {
            // An item not in this list is ignored, and the project stays unflagged.
            if (!vcoPrjItems.Remove(vioHijo)) return;
            vioPnl.Children.Remove(vioHijo.mioBor);
            // The selection may have been the removed item or one of its descendants.
            vioPrj.Select(null);
            vioPrj.ivblnModificado = true;
        }

        /// <summary>
        /// Searches depth first, testing each item before its own children, and returns the first
        /// match in that order, or null if nothing in the subtree matches.
        /// </summary>
        internal static PrjItem BuscarAdj(List<PrjItem> vcoPrjItems, string vivuidAdj)
        {
            foreach (PrjItem lo in vcoPrjItems)
            {
                PrjItem loEncontrado = lo.mioPrjItemData.ivuidAdj == vivuidAdj ? lo : BuscarAdj(lo.mcoPrjItems, vivuidAdj);
                if (loEncontrado != null) return loEncontrado;
            }
            return null;
        }
        internal byte[] vbytAdj { get { return mvbytAdj; } }

        /// <summary>
        /// Joins the item (new or just read) and its subtree to the project and builds their
        /// elements in vioPnl.
        /// </summary>
        internal void Asignar(Prj vioPrj, PrjItem vioPadre, Panel vioPnl)
        {
            mioPrj = vioPrj;
            mioPrjItemParent = vioPadre;
            mioPrjItemStyle.AsignarPrj(vioPrj);

            // The element tree is a Border around a StackPanel of the image, a row with the
            // progress icon and the name, and the indented child panel. Tag lets code holding the
            // Border get back to this item.
            mioImg = new Image { Stretch = Stretch.None };
            mioImgAvance = new Image { Width = 16, Height = 16 };
            mioTB = new TextBlock { Margin = new Thickness(2, 0, 0, 0) };
            StackPanel loPnlNom = new StackPanel { Orientation = Orientation.Horizontal };
            loPnlNom.Children.Add(mioImgAvance);
            loPnlNom.Children.Add(mioTB);
            mioPnlHijos = new StackPanel { Margin = new Thickness(10, 0, 0, 0) };
            StackPanel loPnl = new StackPanel();
            loPnl.Children.Add(mioImg);
            loPnl.Children.Add(loPnlNom);
            loPnl.Children.Add(mioPnlHijos);
            mioBor = new Border { Child = loPnl, BorderThickness = new Thickness(1), Background = Brushes.Transparent, Tag = this };
            // The innermost item takes the click; its parents don't see it.
            mioBor.MouseLeftButtonDown += (s, e) => { e.Handled = true; mioPrj.Pulsar(this, e); };
            // Seleccionar(false) starts with a transparent border, Mover(0, 0) applies the stored
            // position without changing it, and Refrescar fills in the name, tooltip and images
            // before the Border joins the panel.
            Seleccionar(false);
            Mover(0, 0);
            Refrescar();
            vioPnl.Children.Add(mioBor);

            // Children are attached after this Border, into mioPnlHijos, so an item that was read
            // along with its subtree gets its whole element tree.
            foreach (PrjItem lo in mcoPrjItems)
            {
                lo.Asignar(vioPrj, this, mioPnlHijos);
            }
        }

        internal void AsignarSchema(ColorSchema vioColorSchema)
        {
            mioPrjItemStyle.AsignarSchema(vioColorSchema);
            // The style's ioImg is set to null before Refrescar assigns it to mioImg; each
            // descendant then receives the same schema, parent before child.
            mioPrjItemStyle.ioImg = null;
            Refrescar();
            foreach (PrjItem lo in mcoPrjItems)
            {
                lo.AsignarSchema(vioColorSchema);
            }
        }

        internal void Seleccionar(bool vivblnSeleccionado)
        {
            mioBor.BorderBrush = vivblnSeleccionado ? SystemColors.HighlightBrush : Brushes.Transparent;
        }

        internal void Mover(double vivvalH, double vivvalV)
        {
            // Offsets are added to the stored position: from (100, 40), Mover(10, -5) gives (110,
            // 35). Canvas.Left and Canvas.Top take effect only when the Border's parent panel is a
            // Canvas.
            mioPrjItemPref.ivvalPtXLeft += vivvalH;
            mioPrjItemPref.ivvalPtYTop += vivvalV;
            Canvas.SetLeft(mioBor, mioPrjItemPref.ivvalPtXLeft);
            Canvas.SetTop(mioBor, mioPrjItemPref.ivvalPtYTop);
        }

        /// <summary>
        /// Opens a copy of an attachment, in a temporary file with its extension.
        /// </summary>
        internal void Abrir()
        {
            // Only attachment items that hold bytes open; any other item returns silently.
            if (mioPrjItemPref.ieTipoPrjItem != eTipoPrjItem.Attachment || mvbytAdj == null) return;
            string lvistrFileName = TmpFileMgr.GetTmpFile(mioPrjItemData.ivnomExtension);
            File.WriteAllBytes(lvistrFileName, mvbytAdj);
            // UseShellExecute lets the system open the file with the program registered for its
            // extension; a null ivstrCommandLineParams is passed as no arguments.
            Process.Start(new ProcessStartInfo(lvistrFileName, mioPrjItemData.ivstrCommandLineParams ?? "") { UseShellExecute = true });
        }

        void Cambio()
        {
            // Before Asignar there is no project to flag, and Refrescar returns while mioBor is
            // null, so edits to an unattached item are only stored.
            if (mioPrj != null) mioPrj.ivblnModificado = true;
            Refrescar();
        }

        void Refrescar()
        {
            if (mioBor == null) return;
            mioTB.Text = ivnom;
            mioBor.ToolTip = string.IsNullOrEmpty(ivobs) ? null : ivobs;
            // The progress icon is chosen by the numeric value of ieEstadoAvance, built into a
            // pack URI and read together with the style's ivcodSchemaYVersion.
            mioImgAvance.Source = ImgAux.ioImgFromUri("pack://application:,,,/ZalsaVik;component/Resources/metro.avance" + (int)ieEstadoAvance + "..png", mioPrjItemStyle.ivcodSchemaYVersion);
            mioImg.Source = mioPrjItemStyle.ioImg;
            // Both axes scale by ivvalCompresionImagen, so 0.5 halves the width and height of the
            // unstretched image.
            mioImg.LayoutTransform = new ScaleTransform(ivvalCompresionImagen, ivvalCompresionImagen);
        }
    }
}
