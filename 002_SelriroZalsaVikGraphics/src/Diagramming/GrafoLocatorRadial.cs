/*
 * Lays out a tree of IUbic nodes on a canvas by giving each node a polar offset from its parent
 * and turning it into a center point. Ubicar mirrors the tree into private UbicExt wrappers and a
 * lookup map, pins the root at the canvas's right edge, and places the descendants recursively. It
 * then measures the layout's bounding box to report how the canvas size compares with it.
 * UbicarNuevaUbic later adds one child to a parent that is already placed, using the root and map
 * left by the last Ubicar call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    internal class GrafoLocatorRadial : IGrafoLocator
    {
        /// <summary>
        /// Shared by all instances; it supplies the angles for children beyond the seventh.
        /// </summary>
        private static readonly Random moRandom = new Random();
        /// <summary>
        /// Set by Ubicar; while it is null, UbicarNuevaUbic throws.
        /// </summary>
        UbicExt mioUbicExt = null; //el UbicExt raiz
        /// <summary>
        /// Lets UbicarNuevaUbic find a parent's wrapper; it is rebuilt on every Ubicar call.
        /// </summary>
        Dictionary<IUbic, UbicExt> mcoUbicExtDeUbic = new Dictionary<IUbic, UbicExt>();

        /// <summary>
        /// Each ratio is the canvas size divided by the layout's extent on that axis, or 1 when the
        /// extent is zero: a canvas 600 wide with nodes spanning 1200 in X gives 0.5.
        /// </summary>
        public void Ubicar(IUbic vioUbic, Rect vioLienzoSize, eUbicacionNodoOrigen vieUbicacionNodoOrigen, out double rivvalProporcionOcupacionEnLienzoX, out double rivvalProporcionOcupacionEnLienzoY)
        {
            if (vieUbicacionNodoOrigen != eUbicacionNodoOrigen.Right) throw new Exception("ieUbicacionNodoOrigen solo puede ser Left en este Locator");

            mcoUbicExtDeUbic = new Dictionary<IUbic, UbicExt>();
            mioUbicExt = UbicExt.GetUbicExt(vioUbic, out mcoUbicExtDeUbic);
            mioUbicExt.ivvalFi = 0d;
            mioUbicExt.ivvalRho = vioLienzoSize.Width * 0.8d;
            mioUbicExt.ivvalPuntoDeInsercion = vioLienzoSize.Y + vioLienzoSize.Height / 2d;
            // The root's right edge meets the canvas's right edge, and the root is centered
            // vertically: canvas X 0, width 600 and a node 100 wide give a center X of 550.
            mioUbicExt.ioUbic.ioPtCentro = new Point(vioLienzoSize.X + vioLienzoSize.Width - mioUbicExt.ioUbic.ioSize.Width / 2d, vioLienzoSize.Y + vioLienzoSize.Height / 2d);
            UbicarHijos(mioUbicExt);
            
            double ivvalMinX = double.PositiveInfinity;
            double ivvalMaxX = double.NegativeInfinity;
            double ivvalMinY = double.PositiveInfinity;
            double ivvalMaxY = double.NegativeInfinity;
            VerificarLimites(mioUbicExt, ref ivvalMinX, ref ivvalMaxX, ref ivvalMinY, ref ivvalMaxY);
            if (ivvalMaxX == ivvalMinX) rivvalProporcionOcupacionEnLienzoX = 1d;
            else rivvalProporcionOcupacionEnLienzoX = vioLienzoSize.Width / (ivvalMaxX - ivvalMinX);
            if (ivvalMaxY == ivvalMinY) rivvalProporcionOcupacionEnLienzoY = 1d;
            else rivvalProporcionOcupacionEnLienzoY = vioLienzoSize.Height / (ivvalMaxY - ivvalMinY);
        }

        /// <summary>
        /// Angles are in a fixed frame and are not turned by the parent's own angle. X = parent X −
        /// ρ·cos φ and Y = parent Y + ρ·sin φ, so 0 is to the left, π/2 is below and −π/2 is above.
        /// Each child's subtree is placed before the next sibling.
        /// </summary>
        private void UbicarHijos(UbicExt vioUbicExt)
        {
            List<double> ivcoAngulos = new List<double>();
            ivcoAngulos.Add(0d);
            ivcoAngulos.Add(Math.PI / 2d);
            ivcoAngulos.Add(-Math.PI / 2d);
            ivcoAngulos.Add(Math.PI / 2d + Math.PI / 6d);
            ivcoAngulos.Add(-Math.PI / 2d - Math.PI / 6d);
            ivcoAngulos.Add(Math.PI / 4d);
            ivcoAngulos.Add(-Math.PI / 4d);

            // The first seven children take the fixed angles in list order. Any further child gets
            // a random angle in [-π/2, π/2), so repeated layouts can differ.
            for (int i = 0; i < vioUbicExt.coUbicExts.Count; i++)
            {
                UbicExt voCh = vioUbicExt.coUbicExts[i];
                if (i < ivcoAngulos.Count) voCh.ivvalFi = ivcoAngulos[i];
                else
                    voCh.ivvalFi = Math.PI * moRandom.NextDouble() - Math.PI / 2d;
                voCh.ivvalRho = 200d;
                voCh.ioUbic.ioPtCentro = new Point(vioUbicExt.ioUbic.ioPtCentro.X - voCh.ivvalRho * Math.Cos(voCh.ivvalFi), vioUbicExt.ioUbic.ioPtCentro.Y + voCh.ivvalRho * Math.Sin(voCh.ivvalFi));
                UbicarHijos(voCh);
            }
        }

        /// <summary>
        /// Widens the running limits by each node's box (its center plus and minus half its size),
        /// going depth-first through all descendants.
        /// </summary>
        private void VerificarLimites(UbicExt vioUbicExt, ref double rivvalMinX, ref double rivvalMaxX, ref double rivvalMinY, ref double rivvalMaxY)
        {
            rivvalMinX = Math.Min(rivvalMinX, vioUbicExt.ioUbic.ioPtCentro.X - vioUbicExt.ioUbic.ioSize.Width / 2d);
            rivvalMaxX = Math.Max(rivvalMaxX, vioUbicExt.ioUbic.ioPtCentro.X + vioUbicExt.ioUbic.ioSize.Width / 2d);
            rivvalMinY = Math.Min(rivvalMinY, vioUbicExt.ioUbic.ioPtCentro.Y - vioUbicExt.ioUbic.ioSize.Height / 2d);
            rivvalMaxY = Math.Max(rivvalMaxY, vioUbicExt.ioUbic.ioPtCentro.Y + vioUbicExt.ioUbic.ioSize.Height / 2d);
            foreach (UbicExt voUbicExt in vioUbicExt.coUbicExts) VerificarLimites(voUbicExt, ref rivvalMinX, ref rivvalMaxX, ref rivvalMinY, ref rivvalMaxY);
        }

        /// <summary>
        /// Only the new node is positioned; other nodes and the earlier ratios stay as they were. A
        /// child that is already in the map makes Dictionary.Add throw after its center has been
        /// set.
        /// </summary>
        public void UbicarNuevaUbic(IUbic vioUbicPadre, IUbic vioUbicHija)
        {
            UbicExt voUbicExtDePadre = null;
            if (mioUbicExt == null) throw new Exception("GrafoLocator no inicializado con 'Ubicar()'!");
            if (!(mcoUbicExtDeUbic.TryGetValue(vioUbicPadre, out voUbicExtDePadre))) throw new Exception("UbicHija no hallada!");

            double ivvalFi = 0d;
            // With no siblings the angle stays 0, straight to the left of the parent; with one
            // sibling it is that sibling's angle plus π/2.
            if (voUbicExtDePadre.coUbicExts.Count > 0)
            {
                if (voUbicExtDePadre.coUbicExts.Count == 1) ivvalFi = voUbicExtDePadre.coUbicExts[0].ivvalFi + Math.PI / 2d;
                else
                {
                    List<double> ivcoAngulosDeHermanas = new List<double>();
                    foreach (UbicExt voUbic in voUbicExtDePadre.coUbicExts)
                    {
                        // Both branches add π, so a sibling at −π/2 becomes π/2 and one at π/2
                        // becomes 3π/2. The checks below compare these values exactly.
                        if (voUbic.ivvalFi > 0d) ivcoAngulosDeHermanas.Add(voUbic.ivvalFi + Math.PI);
                        else ivcoAngulosDeHermanas.Add(voUbic.ivvalFi + Math.PI);
                    }
                    if (!(ivcoAngulosDeHermanas.Contains(Math.PI / 2d))) ivvalFi = -Math.PI / 2; //es el caso mas comun: hermanas solo en un cuadrante: en -90 pongo al tio
                    else
                        if (!(ivcoAngulosDeHermanas.Contains(3d * Math.PI / 2d))) ivvalFi = +Math.PI / 2; //muy raro el caso en el que hermanas estan solo en el cuadrante -90/-180: en +90 pongo al tio
                    else
                    {
                        //El caso mas raro de todos: hermanas llenan todo el panorama. Hay que ubicarse en donde hay menos (o más lejano)
                        ivcoAngulosDeHermanas.Sort();
                        // Only gaps between neighbours in sorted order are compared, and the first
                        // of equal gaps wins. For siblings at −π/2, 0 and π/2, the shifted angles
                        // are π/2, π and 3π/2, the first gap's midpoint is 3π/4, and φ = −π/4.
                        double ivvalMaxDistanciaAngular = 0;
                        for (int i = 0; i < ivcoAngulosDeHermanas.Count - 1; i++)
                        {
                            double ivvalDistanciaAngular = ivcoAngulosDeHermanas[i + 1] - ivcoAngulosDeHermanas[i];
                            if (ivvalDistanciaAngular > ivvalMaxDistanciaAngular)
                            {
                                ivvalMaxDistanciaAngular = ivvalDistanciaAngular;
                                ivvalFi = -(Math.PI - (ivcoAngulosDeHermanas[i + 1] + ivcoAngulosDeHermanas[i]) / 2d);
                            }
                        }
                    }
                }
            }

            UbicExt voUbicExtDeHija = new UbicExt() { ioUbic = vioUbicHija, ivvalFi = ivvalFi, ivvalRho = 200d };
            voUbicExtDeHija.ioUbic.ioPtCentro = new Point(vioUbicPadre.ioPtCentro.X - voUbicExtDeHija.ivvalRho * Math.Cos(voUbicExtDeHija.ivvalFi), vioUbicPadre.ioPtCentro.Y + voUbicExtDeHija.ivvalRho * Math.Sin(voUbicExtDeHija.ivvalFi));
            // The node is registered in the map and appended to the parent's coUbicExts, so
            // later additions to the same parent count it as a sibling.
            mcoUbicExtDeUbic.Add(vioUbicHija, voUbicExtDeHija);
            voUbicExtDePadre.coUbicExts.Add(voUbicExtDeHija);
        }

        /// <summary>
        /// The order of coUbicExts follows the node's coUbics, which decides which fixed angle each
        /// child gets.
        /// </summary>
        private class UbicExt //ubicación externa: atributos de ioUbic que usan los locators para proyectar las ubics
        {
            public IUbic ioUbic;
            public double ivvalFi; //ángulo del vector desde padre hasta self
            public double ivvalRho; //radio del vector desde padre hasta self
            public double ivvalPuntoDeInsercion;
            public List<UbicExt> coUbicExts = new List<UbicExt>();

            /// <summary>
            /// Builds a new wrapper tree and map, one wrapper per node reached. A node that is
            /// reachable twice makes Dictionary.Add throw.
            /// </summary>
            public static UbicExt GetUbicExt(IUbic vioUbic, out Dictionary<IUbic, UbicExt> rco)
            {
                rco = new Dictionary<IUbic, UbicExt>();
                UbicExt voRes = new UbicExt();
                AddUbic(voRes, vioUbic, rco);
                return voRes;
            }

            private static void AddUbic(UbicExt vioUbicExt, IUbic vioUbic, Dictionary<IUbic, UbicExt> vco)
            {
                vco.Add(vioUbic, vioUbicExt);
                vioUbicExt.ioUbic = vioUbic;
                foreach (IUbic voUbic in vioUbic.coUbics)
                {
                    UbicExt voUbicExtHija = new UbicExt();
                    vioUbicExt.coUbicExts.Add(voUbicExtHija);
                    AddUbic(voUbicExtHija, voUbic, vco);
                }
            }
        }
    }
}
