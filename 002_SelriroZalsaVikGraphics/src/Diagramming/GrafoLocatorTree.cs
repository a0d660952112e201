using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    /// <summary>
    /// Lays out a tree of IUbic in levels. Depth runs along Y for Top and Bottom and along X for
    /// Left and Right. Each call to Ubicar rebuilds all state, so one instance can be reused.
    /// </summary>
    public class GrafoLocatorTree : IGrafoLocator
    {
        #region Constructor (1) 

        /// <summary>
        /// Constructor public vacío
        /// </summary>
        public GrafoLocatorTree()
        {
            mivvalLayerGapX = 0;
            mivvalLayerGapY = 0;
        }

        #endregion Constructor 

        #region Other Members (26) 

        private List<Layer> miolayers;          // Layers of nodes sharing the same rank.
        private double mivvalLayerGapY;         // Vertical spacing between layers.
        private double mivvalLayerGapX;         // Horizontal spacing between nodes within a layer.
        private Rect mioLienzoSize;             // Lienzo

        private eUbicacionNodoOrigen mieUbicacionNodoOrigen;
        private Nodo mioArbol;
        private Rect mioAreaOcupada;

        /// <summary>
        /// True si las ubicaciones leftright
        /// </summary>
        private bool mivblnChangeCoordinates
        {
            get
            {
                return mieUbicacionNodoOrigen == eUbicacionNodoOrigen.Right ||
                    mieUbicacionNodoOrigen == eUbicacionNodoOrigen.Left;
            }
        }

        /// <summary>
        /// +1 for Left and Top, -1 for Right and Bottom. Negative depths are shifted back by
        /// NormalizarPosiciones.
        /// </summary>
        private int mivnumDireccion
        {
            //La dirección implica que es un Right To Left o un Bottom to Top
            get
            {
                return mieUbicacionNodoOrigen == eUbicacionNodoOrigen.Left ||
                    mieUbicacionNodoOrigen == eUbicacionNodoOrigen.Top ? 1 : -1;
            }
        }

        /// <summary>
        /// Agrega una nueva ubicación a la figura padre <paramref name="vioUbicPadre"/>
        /// </summary>
        /// <param name="vioUbicPadre">Padre de la nueva ubicación</param>
        /// <param name="vioUbicHija">Nueva ubicación</param>
        public void UbicarNuevaUbic(IUbic vioUbicPadre, IUbic vioUbicHija)
        {

        }

        /// <summary>
        /// Ubica una figura en un área determinadapara el cálculo del layout
        /// </summary>
        /// <param name="vioUbic">figura a ubicar</param>
        /// <param name="vioLienzoSize">tamaño del espacio lienzo</param>
        /// <param name="vieUbicacionNodoOrigen">Ubicación del nodo de origen</param>
        /// <param name="rivvalProporcionOcupacionEnLienzoX">Proporción % que ocupa en x del lienzo las ubiciones</param>
        /// <param name="rivvalProporcionOcupacionEnLienzoY">Proporción % que ocupa en y del lienzo las ubiciones</param>
        public void Ubicar(
            IUbic vioUbic, Rect vioLienzoSize, eUbicacionNodoOrigen vieUbicacionNodoOrigen,
            out double rivvalProporcionOcupacionEnLienzoX, out double rivvalProporcionOcupacionEnLienzoY)
        {
            // The order matters. Levels must exist before the gaps can be sized, gaps before
            // positions, and positions must be normalised before Centrar measures the occupied
            // area.
            mioArbol = new Nodo() { ioUbic = vioUbic };
            miolayers = new List<Layer>();
            mioLienzoSize = vioLienzoSize;
            mieUbicacionNodoOrigen = vieUbicacionNodoOrigen;
            GenerarNiveles(mioArbol, 0);
            rivvalProporcionOcupacionEnLienzoX = 0;
            rivvalProporcionOcupacionEnLienzoY = 0;
            GenerarGap(out rivvalProporcionOcupacionEnLienzoX, out rivvalProporcionOcupacionEnLienzoY);
            CalcularPosiciones(mioArbol, null, 0);
            // The area is reset to an empty Rect at (0,0) so it does not keep values from a
            // previous call. Because it starts at the origin, the merged area always contains
            // (0,0).
            mioAreaOcupada = new Rect();
            AsignarPosiciones(mioArbol, null, 0, 0);
            NormalizarPosiciones(mioArbol);
            Centrar(mioArbol);
        }

        /// <summary>
        /// Genera los layer A partir de los nodos
        /// </summary>
        /// <param name="lioArbol"></param>
        /// <param name="vivNumNivel"></param>
        private void GenerarNiveles(Nodo lioArbol, int vivNumNivel)
        {
            //Verifica nuevo level  
            if (miolayers.Count() == vivNumNivel)
            {
                miolayers.Add(new Layer());
                miolayers[vivNumNivel].ivvalTotalWidthNodos = 0;
                miolayers[vivNumNivel].ivvalMaxHeightNodo = 0;
            }
            //Incrementa cantidad de nodos de este nivel
            miolayers[vivNumNivel].ivNumQnodes += 1;
            //Incrementa tamaño del width de los nodos del nuevo nivel
            miolayers[vivNumNivel].ivvalTotalWidthNodos += lioArbol.ioUbic.ioSize.Width;
            miolayers[vivNumNivel].ivvalMaxHeightNodo = System.Math.Max(miolayers[vivNumNivel].ivvalMaxHeightNodo, lioArbol.ioUbic.ioSize.Height);
            //Recorre nuevos nodos
            foreach (IUbic loUbic in lioArbol.ioUbic.coUbics)
            {
                Nodo loNodo = new Nodo() { ioUbic = loUbic };
                lioArbol.coNodoHijos.Add(loNodo);
                this.GenerarNiveles(loNodo, vivNumNivel + 1);
            }

        }

        /// <summary>
        /// Genera el gap del árbol del grafo
        /// </summary>
        /// <returns>True si se pudo generar gaps</returns>
        private bool GenerarGap(out double rivvalProporcionOcupacionEnLienzoX, out double rivvalProporcionOcupacionEnLienzoY)
        {
            //Gap Y
            mivvalLayerGapY = //Altura total del espacio lienzo/#layers  (#layer - 1 para espacios + 1 para el nodo origen al inicio)
            mivblnChangeCoordinates ? mioLienzoSize.Width / (miolayers.Count + 1) : mioLienzoSize.Height / (miolayers.Count + 1);

            //Gap X  (sumatoria total de lo ancho de los nodos del layer / cantidad nodos mayor) / cantidad de layers
            mivvalLayerGapX = 0;

            double lioSpaceMin = 2;
            double livvalMaxHeight = 0;
            double livTMPMaxWidth = 0;
            int livQnodesMaxHeight = 0;
            int livQnodesMaxWidth = 0;
            foreach (Layer loLayer in miolayers)
            {
                if (loLayer.ivvalTotalWidthNodos > livTMPMaxWidth)
                {
                    livTMPMaxWidth = loLayer.ivvalTotalWidthNodos;
                    livQnodesMaxWidth = loLayer.ivNumQnodes;
                }
                if (loLayer.ivvalMaxHeightNodo > livvalMaxHeight)
                {
                    livvalMaxHeight = loLayer.ivvalMaxHeightNodo;
                    livQnodesMaxHeight = loLayer.ivNumQnodes;
                }
                // Mean node width per layer, then averaged over layers. Example: a layer with
                // width 100 over 2 nodes gives 50, and one with 90 over 3 gives 30, so gapX = 40.
                mivvalLayerGapX += loLayer.ivvalTotalWidthNodos / loLayer.ivNumQnodes;
            }
            mivvalLayerGapX /= miolayers.Count();

            // The depth gap is never smaller than the tallest node, so adjacent layers do not
            // overlap.
            mivvalLayerGapY = System.Math.Max(livvalMaxHeight, mivvalLayerGapY);

            bool livSpaceX = false;
            bool livSpaceY = false;
            //preserva ancho y alto en valores seguros
            double livvalTmpOcupacionEnX = 0;
            double livvalTmpOcupacionEnY = 0;

            // Each pass shrinks whichever gap overflows by 1 unit, until both fit or a gap reaches
            // 2 or less. If the loop never runs, both occupancies stay 0 and so do the reported
            // proportions. Example: gapX 40 and a widest layer of 3 nodes totalling 150 give 40*2
            // + 150 = 230.
            while ((!livSpaceX || !livSpaceY) && mivvalLayerGapX > lioSpaceMin && mivvalLayerGapY > lioSpaceMin)
            {
                //Ancho Total = sumatoria de anchos de todos nodos de layer con mas nodos , sumatoria ancho de nodos dentro de layer
                livvalTmpOcupacionEnX = mivvalLayerGapX * (livQnodesMaxWidth - 1) + livTMPMaxWidth;
                //Alto Total = sumatoria de alto todos los layers, sumatoria de altos de los layers
                livvalTmpOcupacionEnY = (miolayers.Count() + 1) * mivvalLayerGapY;

                //Verifica si se deja por fuera algún nodo
                livSpaceX = mivblnChangeCoordinates ? livvalTmpOcupacionEnX < mioLienzoSize.Height : livvalTmpOcupacionEnX < mioLienzoSize.Width;
                livSpaceY = mivblnChangeCoordinates ? livvalTmpOcupacionEnY < mioLienzoSize.Width : livvalTmpOcupacionEnY < mioLienzoSize.Height;
                //Hay que disminuir el espacio para que se puedan acomodar
                if (!livSpaceX) mivvalLayerGapX--;
                if (!livSpaceY) mivvalLayerGapY--;
            }

            //Si cambia coordenadas se intercambian las variables
            if (mivblnChangeCoordinates)
            {
                // With swapped axes, depth occupancy is measured against the canvas in X and
                // in-layer occupancy in Y. The ratios are assigned crosswise so the outputs stay
                // in canvas X/Y terms.
                rivvalProporcionOcupacionEnLienzoX = livvalTmpOcupacionEnY / mioLienzoSize.Width;
                rivvalProporcionOcupacionEnLienzoY = livvalTmpOcupacionEnX / mioLienzoSize.Height;
            }
            else
            {
                rivvalProporcionOcupacionEnLienzoX = livvalTmpOcupacionEnX / mioLienzoSize.Width;
                rivvalProporcionOcupacionEnLienzoY = livvalTmpOcupacionEnY / mioLienzoSize.Height;
            }

            return livSpaceX && livSpaceY;
        }

        /// <summary>
        /// Generates unit and zero-based position assignments for in-layer nodes.
        /// </summary>
        /// <param name="vioNodo"></param>
        /// <param name="vioPadre"></param>
        /// <param name="vivNumNivel"></param>
        private double CalcularPosiciones(Nodo vioNodo, Nodo vioPadre, int vivNumNivel)
        {
            Layer loLayer = miolayers[vivNumNivel];
            Size loSizeNodo = vioNodo.ioUbic.ioSize;

            vioNodo.ivvalNextPosition += mivvalLayerGapX;
            if (vivNumNivel > 0)
            {
                vioNodo.ivvalNextPosition += vioPadre.ivvalTranslate;
                vioPadre.ivvalTranslate = 0;
            }

            // A leaf takes the next free slot of its own layer.
            if (vioNodo.ioUbic.coUbics == null || vioNodo.ioUbic.coUbics.Count() == 0) vioNodo.ivvalPosition = loLayer.ivvalNextPosition;
            else
            {
                double livvalMin = double.MaxValue;
                double livvalMax = double.MinValue;
                foreach (Nodo loNodo in vioNodo.coNodoHijos)
                {
                    double livvalPosicionHijo = CalcularPosiciones(loNodo, vioNodo, vivNumNivel + 1);

                    // Children whose position is negative are left out of the span used to centre
                    // the parent.
                    if (livvalPosicionHijo >= 0)
                    {
                        livvalMin = System.Math.Min(livvalMin, livvalPosicionHijo);
                        livvalMax = System.Math.Max(livvalMax, livvalPosicionHijo);
                    }
                }

                // The parent is centred over its children. Example: children at 40 and 120 put the
                // parent at 80.
                if (livvalMin != double.MaxValue) vioNodo.ivvalPosition = (livvalMin + livvalMax) / 2;
                else vioNodo.ivvalPosition = loLayer.ivvalNextPosition;

                // If the centred parent would overlap earlier nodes in its layer, it is pushed
                // right. Example: next free slot 150 and centre 80 give a translate of 70, so the
                // parent moves to 150. AsignarPosiciones later applies the same shift to the whole
                // subtree, so the next free slot of every deeper layer moves on by it too.
                vioNodo.ivvalTranslate = System.Math.Max(loLayer.ivvalNextPosition - vioNodo.ivvalPosition, 0);

                loLayer.ivvalLastTranslate = vioNodo.ivvalTranslate;
                for (int i = vivNumNivel + 1; i < miolayers.Count; i++) miolayers[i].ivvalNextPosition += vioNodo.ivvalTranslate;

                vioNodo.ivvalPosition += vioNodo.ivvalTranslate;

                loLayer.ivvalNextPosition = vioNodo.ivvalPosition;
            }
            // Reserves the node's width plus one gap, so the next node in this layer starts after
            // it.
            loLayer.ivvalNextPosition += loSizeNodo.Width + mivvalLayerGapX;
            return vioNodo.ivvalPosition;
        }

        /// <summary>
        /// Final assignment of in-layer node positioning.
        /// </summary>
        /// <param name="lioNodo"></param>
        /// <param name="lioPadre"></param>
        /// <param name="livNivel"></param>
        /// <param name="liovalLayersize"></param>
        private void AsignarPosiciones(Nodo lioNodo, Nodo lioPadre, int livNivel, double liovalLayersize)
        {
            if (lioPadre != null)
            {
                // Shifts accumulate down the tree. A grandchild moves by its parent's and
                // grandparent's translates combined.
                lioNodo.ivvalPosition += lioPadre.ivvalTranslate;
                lioNodo.ivvalTranslate += lioPadre.ivvalTranslate;
            } 
            //Si cambia la ubicación cambia la posición de los nodos
         
            lioNodo.ioPtCentroTMP = mivblnChangeCoordinates ?
                new Point(mivnumDireccion * liovalLayersize, lioNodo.ivvalPosition) : new Point(lioNodo.ivvalPosition, mivnumDireccion * liovalLayersize);
            //Avanza hacia el otro nivel
            liovalLayersize += mivvalLayerGapY;

            foreach (Nodo loNodo in lioNodo.coNodoHijos)
                this.AsignarPosiciones(loNodo, lioNodo, livNivel + 1, liovalLayersize);
        }

        /// <summary>
        /// Normaliza la posición de los nodos respecto al point left top en caso de ser bottom a top
        /// </summary>
        /// <param name="lioNodo">Nodo en análisis</param>
        private void NormalizarPosiciones(Nodo lioNodo)
        {
            // Only negative-direction trees need shifting back into positive space.
            if (mivnumDireccion > 0) return;

            // The minimum is taken over node centres, not node edges. After subtracting it, the
            // smallest centre coordinate on each axis is 0.
            Point loPuntoSuperiorIzquierdo = this.PuntoSuperiorIzquierdo(lioNodo, new Point(double.PositiveInfinity, double.PositiveInfinity));
            this.InvertirPosiciones(lioNodo, loPuntoSuperiorIzquierdo);
        }

        /// <summary>
        /// Obtiene las coordenas del punto superior izquierdo
        /// </summary>
        /// <param name="lioNodo">Cordenadas del Nodo actual</param>
        /// <param name="vioMaxPoint">posible punto superior izquierdo</param>
        /// <returns>El punto superior izquierda del área formada por los demás nodos</returns>
        private Point PuntoSuperiorIzquierdo(Nodo lioNodo, Point vioMaxPoint)
        {
            Point loPuntoSuperiorIzquierdo = new Point(
                System.Math.Min(vioMaxPoint.X, lioNodo.ioPtCentroTMP.X), //Cuál es el punto X más pequeño
                System.Math.Min(vioMaxPoint.Y, lioNodo.ioPtCentroTMP.Y)); //Cuál es el punto Y más pequeño

            foreach (Nodo loNodo in lioNodo.coNodoHijos)
                loPuntoSuperiorIzquierdo = this.PuntoSuperiorIzquierdo(loNodo, loPuntoSuperiorIzquierdo);

            return loPuntoSuperiorIzquierdo;
        }

        /// <summary>
        /// Invierte las posiciones
        /// </summary>
        /// <param name="lioNodo">Nodo a dibujar</param>
        /// <param name="vioPuntoSuperiorIzquierdo">punto superior izquierdo del área formada por los demás nodos</param>
        private void InvertirPosiciones(Nodo lioNodo, Point vioPuntoSuperiorIzquierdo)
        {
            Point loPosicion = new Point(lioNodo.ioPtCentroTMP.X, lioNodo.ioPtCentroTMP.Y);

            loPosicion.X -= vioPuntoSuperiorIzquierdo.X;
            loPosicion.Y -= vioPuntoSuperiorIzquierdo.Y;
            lioNodo.ioPtCentroTMP = new Point(loPosicion.X, loPosicion.Y);

            foreach (Nodo loNodo in lioNodo.coNodoHijos)
                this.InvertirPosiciones(loNodo, vioPuntoSuperiorIzquierdo);
        }

        /// <summary>
        /// Centra el arbol en el Lienzo y además se halla el area ocupada
        /// </summary>
        /// <param name="lioNodo"></param>
        private void Centrar(Nodo lioNodo)
        {
            //Despalzar
            this.ObtenerAreaOcupada(lioNodo);
            Point livDelta = new Point();
            // Moves the area's centre onto the canvas centre. Example: canvas width 800 with the
            // area at X 0 and width 400 gives a delta of 200.
            livDelta.X = mioLienzoSize.Width / 2 - (mioAreaOcupada.X + mioAreaOcupada.Width / 2);
            livDelta.Y = mioLienzoSize.Height / 2 - (mioAreaOcupada.Y + mioAreaOcupada.Height / 2);
            DesplazarArbol(lioNodo, livDelta);
        }

        /// <summary>
        /// Obtiene el área ocupada deacuerdo a los globos
        /// </summary>
        /// <param name="lioNodo"></param>
        private void ObtenerAreaOcupada(Nodo lioNodo)
        {
            // Each node's rectangle is measured around its centre, using half its width and
            // height.
            double livLeft = System.Math.Min(mioAreaOcupada.Left, lioNodo.ioPtCentroTMP.X - lioNodo.ioUbic.ioSize.Width / 2);
            double livTop = System.Math.Min(mioAreaOcupada.Top, lioNodo.ioPtCentroTMP.Y - lioNodo.ioUbic.ioSize.Height / 2);
            double livRight = System.Math.Max(mioAreaOcupada.Right, lioNodo.ioPtCentroTMP.X + lioNodo.ioUbic.ioSize.Width / 2);
            double livBottom = System.Math.Max(mioAreaOcupada.Bottom, lioNodo.ioPtCentroTMP.Y + lioNodo.ioUbic.ioSize.Height / 2);
            mioAreaOcupada.X = livLeft;
            mioAreaOcupada.Width = livRight - livLeft;
            mioAreaOcupada.Y = livTop;
            mioAreaOcupada.Height = livBottom - livTop;

            foreach (Nodo ioNodo in lioNodo.coNodoHijos)
                this.ObtenerAreaOcupada(ioNodo);
        }

        /// <summary>
        /// Desplaza el arbol una determinada distancia
        /// </summary>
        /// <param name="lioNodo"></param>
        /// <param name="vivDelta">Distancia a la que se desplaza</param>
        private static void DesplazarArbol(Nodo lioNodo, Point vivDelta)
        {
            double livLeft = lioNodo.ioPtCentroTMP.X + vivDelta.X;
            double livTop = lioNodo.ioPtCentroTMP.Y + vivDelta.Y;

            // This is the only place where results are written back to the IUbic. Every earlier
            // step works on ioPtCentroTMP.
            lioNodo.ioUbic.ioPtCentro = new Point(livLeft, livTop);

            foreach (Nodo loNodo in lioNodo.coNodoHijos)
                DesplazarArbol(loNodo, vivDelta);
        }


        #endregion Other Members 

        #region Other Types (2) 

        /// <summary>
        /// Working copy of one IUbic. Its children are built by GenerarNiveles in the same order as
        /// coUbics.
        /// </summary>
        private class Nodo
        {
            #region Propiedades 
            public IUbic ioUbic { get; set; }

            public double ivvalNextPosition { get; set; }

            public double ivvalPosition { get; set; }

            public double ivvalTranslate { get; set; }

            public Point ioPtCentroTMP { get; set; }
            #endregion Propiedades 

            #region Atributos 
            public List<Nodo> coNodoHijos = new List<Nodo>();
            #endregion Atributos

            
        }
        public class Layer
        {
            #region Constructor (1) 

            public Layer()
            {
                ivvalLastTranslate = 0;
            }

            #endregion Constructor 

            #region Public Fields (5) 

            public double ivvalTotalWidthNodos;  // las medidas de las ubicn
            public double ivvalMaxHeightNodo;

            public double ivvalNextPosition;     // Position on the layer available for the next nodes position (x coordinate).
            public double ivvalLastTranslate;    // Last translation applied on the layer (x axis).
            public int ivNumQnodes;            // ubicaciones en en la capa

            #endregion Public Fields 
        }

        #endregion Other Types 
    }
}
