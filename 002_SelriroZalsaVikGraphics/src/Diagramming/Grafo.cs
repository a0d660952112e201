using System;
using System.Windows;
using System.Windows.Controls;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    /// <summary>
    /// Node-graph canvas: a tree of GrafoElementos laid out by the locator that GrafoPref names,
    /// with the root on the side ieUbicacionNodoOrigen gives.
    /// </summary>
    public class Grafo : Canvas
    {
        private GrafoPref mioGrafoPref = new GrafoPref(true);
        private GrafoStyle mioGrafoStyle = new GrafoStyle(true);
        private GrafoElemento mioGrafoElemento = null;
        private GrafoElemento mioSelectedItem = null;
        private IGrafoLocator mioGrafoLocator = null;

        /// <summary>
        /// Raised on a double click on an element, with the element as sender.
        /// </summary>
        public event EventHandler GrafoElementoAccess;

        public Grafo()
        {
            // Holds the "DesignerItemTemplate" that the nodes take.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/FenteTro;component/src/WpfRes/GrafoDesignerItem.xaml") });
            Width = mioGrafoPref.ivvalWidth;
            Height = mioGrafoPref.ivvalHeight;
        }

        public bool ivblnModificado { get; set; }
        public GrafoStyle ioGrafoStyle { get { return mioGrafoStyle; } }
        public GrafoElemento ioGrafoElemento { get { return mioGrafoElemento; } }
        public GrafoElemento SelectedItem { get { return mioSelectedItem; } }
        public eUbicacionNodoOrigen ieUbicacionNodoOrigen { get { return mioGrafoPref.ieUbicacionNodoOrigen; } }

        public IGrafoLocator ioGrafoLocator
        {
            get
            {
                // The locator that laid the graph out is kept, so that it places the nodes added later.
                if (mioGrafoPref.ieGrafoLocatorType == eGrafoLocatorType.Radial && !(mioGrafoLocator is GrafoLocatorRadial)) mioGrafoLocator = new GrafoLocatorRadial();
                if (mioGrafoPref.ieGrafoLocatorType != eGrafoLocatorType.Radial && !(mioGrafoLocator is GrafoLocatorTree)) mioGrafoLocator = new GrafoLocatorTree();
                return mioGrafoLocator;
            }
        }

        /// <summary>
        /// Starts a new graph whose root node carries the text.
        /// </summary>
        public GrafoElemento Crear(string vivstr)
        {
            Children.Clear();
            mioSelectedItem = null;
            mioGrafoElemento = new GrafoElemento(this, null, new GrafoElementoData(true) { ivstr = vivstr }, null, null);
            ReposicionarHijos();
            ivblnModificado = false;
            return mioGrafoElemento;
        }

        /// <summary>
        /// Lays the whole tree out again on the canvas.
        /// </summary>
        public void ReposicionarHijos()
        {
            double lvalProporcionX, lvalProporcionY;
            ioGrafoLocator.Ubicar(mioGrafoElemento, new Rect(0, 0, mioGrafoPref.ivvalWidth, mioGrafoPref.ivvalHeight), ieUbicacionNodoOrigen, out lvalProporcionX, out lvalProporcionY);
            ivblnModificado = true;
        }

        public void Select(GrafoElemento vioGrafoElemento)
        {
            if (mioSelectedItem != null) mioSelectedItem.DeSelect();
            mioSelectedItem = vioGrafoElemento;
            if (mioSelectedItem != null) mioSelectedItem.Select();
        }

        public void Access(GrafoElemento vioGrafoElemento)
        {
            Select(vioGrafoElemento);
            if (GrafoElementoAccess != null) GrafoElementoAccess(vioGrafoElemento, EventArgs.Empty);
        }
    }
}
