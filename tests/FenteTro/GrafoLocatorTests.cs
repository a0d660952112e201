using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Selriro.ZalsaVik.Graphics.Diagramming;
using Xunit;

namespace Selriro.Tests.FenteTro
{
    public class GrafoLocatorTests
    {
        private class Nodo : IUbic
        {
            public readonly List<Nodo> coHijos = new List<Nodo>();
            public Size ioSize { get; set; }
            public Point ioPtCentro { get; set; }
            public IEnumerable<IUbic> coUbics { get { return coHijos; } }
            /// <summary>
            /// The spacing numbers the tests use, 40 between centres and margins of 20 and 10, come
            /// from this fixed size.
            /// </summary>
            public Nodo(params Nodo[] vao) { ioSize = new Size(40, 20); coHijos.AddRange(vao); }
        }

        // Root with three children; the first has three, the third has two leaves (9 nodes).
        private static Nodo Arbol(out Nodo a, out Nodo b, out Nodo c)
        {
            a = new Nodo(new Nodo(), new Nodo(), new Nodo());
            b = new Nodo();
            c = new Nodo(new Nodo(), new Nodo());
            return new Nodo(a, b, c);
        }

        /// <summary>
        /// Yields the node and then each subtree in child order, so all 9 nodes of Arbol.
        /// </summary>
        private static IEnumerable<Nodo> Todos(Nodo vo) { return new[] { vo }.Concat(vo.coHijos.SelectMany(Todos)); }

        private static IGrafoLocator Radial()
        {
            // The type is found by its full name in GrafoLocatorTree's assembly. CreateInstance
            // with nonPublic true also accepts a constructor that is not public.
            Type t = typeof(GrafoLocatorTree).Assembly.GetType("Selriro.ZalsaVik.Graphics.Diagramming.GrafoLocatorRadial");
            return (IGrafoLocator)Activator.CreateInstance(t, true);
        }

        [Fact]
        public void Tree_FromTop_PutsLevelsDownward_ParentsOverTheirChildren_AndCentresTheLayout()
        {
            Nodo a, b, c;
            Nodo root = Arbol(out a, out b, out c);
            Rect lienzo = new Rect(0, 0, 800, 600);
            double px, py;
            new GrafoLocatorTree().Ubicar(root, lienzo, eUbicacionNodoOrigen.Top, out px, out py);

            Assert.True(px > 0 && px <= 1 && py > 0 && py <= 1);
            foreach (Nodo p in Todos(root))
                foreach (Nodo h in p.coHijos) Assert.True(h.ioPtCentro.Y > p.ioPtCentro.Y);
            // a must sit halfway between its first and last child, to 6 decimals.
            Assert.Equal((a.coHijos[0].ioPtCentro.X + a.coHijos[2].ioPtCentro.X) / 2, a.ioPtCentro.X, 6);
            // Nodes of one level never overlap.
            var nivel2 = a.coHijos.Concat(c.coHijos).Select(n => n.ioPtCentro.X).OrderBy(x => x).ToList();
            // Sorted neighbours must be at least one node width (40) apart, so their boxes cannot
            // overlap.
            for (int i = 1; i < nivel2.Count; i++) Assert.True(nivel2[i] - nivel2[i - 1] >= 40);
            var todos = Todos(root).ToList();
            // Half width 20 and half height 10 turn the centres into the outer edges of the
            // drawing. The middle of that box must fall on the canvas centre (400, 300).
            double izq = todos.Min(n => n.ioPtCentro.X - 20), der = todos.Max(n => n.ioPtCentro.X + 20);
            double arr = todos.Min(n => n.ioPtCentro.Y - 10), aba = todos.Max(n => n.ioPtCentro.Y + 10);
            Assert.Equal(400, (izq + der) / 2, 6);
            Assert.Equal(300, (arr + aba) / 2, 6);
        }

        [Fact]
        public void Tree_ParentPushedRight_LaterSubtreesClearItsShiftedDescendants()
        {
            // p is pushed right past the leaf before it; q's subtree is laid out after it.
            Nodo pp = new Nodo(), p1 = new Nodo(pp), q1 = new Nodo(new Nodo(), new Nodo(), new Nodo());
            // The root's children are a leaf, then p1 with child pp, then q1 with three leaves.
            Nodo root = new Nodo(new Nodo(), new Nodo(p1), new Nodo(q1));
            double px, py;
            new GrafoLocatorTree().Ubicar(root, new Rect(0, 0, 800, 600), eUbicacionNodoOrigen.Top, out px, out py);
            Assert.True(q1.ioPtCentro.X - p1.ioPtCentro.X >= 40);
            Assert.True(q1.coHijos[0].ioPtCentro.X - pp.ioPtCentro.X >= 40);
        }

        [Theory]
        [InlineData(eUbicacionNodoOrigen.Bottom)]
        [InlineData(eUbicacionNodoOrigen.Left)]
        [InlineData(eUbicacionNodoOrigen.Right)]
        public void Tree_OtherOrigins_GrowAwayFromTheOriginSide(eUbicacionNodoOrigen vie)
        {
            Nodo a, b, c;
            Nodo root = Arbol(out a, out b, out c);
            double px, py;
            new GrafoLocatorTree().Ubicar(root, new Rect(0, 0, 800, 600), vie, out px, out py);
            foreach (Nodo p in Todos(root))
                foreach (Nodo h in p.coHijos)
                {
                    // Compared with the top case, children are expected above their parent from
                    // the bottom, to its right from the left, and to its left from the right.
                    if (vie == eUbicacionNodoOrigen.Bottom) Assert.True(h.ioPtCentro.Y < p.ioPtCentro.Y);
                    if (vie == eUbicacionNodoOrigen.Left) Assert.True(h.ioPtCentro.X > p.ioPtCentro.X);
                    if (vie == eUbicacionNodoOrigen.Right) Assert.True(h.ioPtCentro.X < p.ioPtCentro.X);
                }
        }

        [Fact]
        public void Radial_PutsRootAtTheRightEdge_AndChildrenAtFixedAnglesAndDistance()
        {
            Nodo a, b, c;
            Nodo root = Arbol(out a, out b, out c);
            double px, py;
            Radial().Ubicar(root, new Rect(0, 0, 600, 500), eUbicacionNodoOrigen.Right, out px, out py);

            // On a 600 by 500 canvas laid out from the right, the root centre is 20 (half its
            // width) in from the right edge and at half height: (580, 250). Each child is 200 away
            // from it, giving a at X 380, b at Y 450 and c at Y 50.
            Assert.Equal(new Point(580, 250), root.ioPtCentro);
            Assert.Equal(new Point(380, 250), a.ioPtCentro);   // angle 0: straight left
            Assert.Equal(580, b.ioPtCentro.X, 6);               // angle π/2: straight below
            Assert.Equal(450, b.ioPtCentro.Y, 6);
            Assert.Equal(50, c.ioPtCentro.Y, 6);                // angle -π/2: above
            Assert.True(px > 0 && py > 0);
        }

        [Fact]
        public void Radial_RejectsOtherOrigins_AndNewNodesBeforeLayout()
        {
            double px, py;
            Assert.ThrowsAny<Exception>(() => Radial().Ubicar(new Nodo(), new Rect(0, 0, 600, 500), eUbicacionNodoOrigen.Left, out px, out py));
            // A fresh instance that has laid nothing out is expected to throw.
            Assert.ThrowsAny<Exception>(() => Radial().UbicarNuevaUbic(new Nodo(), new Nodo()));
        }

        [Fact]
        public void Radial_NewNode_GoesAQuarterTurnPastAnOnlySibling()
        {
            Nodo hijo = new Nodo();
            Nodo root = new Nodo(hijo);
            IGrafoLocator lo = Radial();
            double px, py;
            lo.Ubicar(root, new Rect(0, 0, 600, 500), eUbicacionNodoOrigen.Right, out px, out py);
            Nodo nuevo = new Nodo();
            lo.UbicarNuevaUbic(root, nuevo);
            // With the only child at angle 0, straight left, the new node is expected a quarter
            // turn on, straight below the root at 200: (root X, root Y + 200).
            Assert.Equal(root.ioPtCentro.X, nuevo.ioPtCentro.X, 6);
            Assert.Equal(root.ioPtCentro.Y + 200, nuevo.ioPtCentro.Y, 6);
            // A second new node counts the first as a sibling and goes elsewhere.
            Nodo otro = new Nodo();
            lo.UbicarNuevaUbic(root, otro);
            Assert.NotEqual(nuevo.ioPtCentro, otro.ioPtCentro);
        }

        [Fact]
        public void Radial_ChildrenPastTheSeventh_StayLeftOfTheParent()
        {
            Nodo root = new Nodo(Enumerable.Range(0, 8).Select(i => new Nodo()).ToArray());
            double px, py;
            Radial().Ubicar(root, new Rect(0, 0, 600, 500), eUbicacionNodoOrigen.Right, out px, out py);
            // Index 7 is the eighth child, and it is expected to lie left of the root.
            Assert.True(root.coHijos[7].ioPtCentro.X < root.ioPtCentro.X);
        }
    }
}
