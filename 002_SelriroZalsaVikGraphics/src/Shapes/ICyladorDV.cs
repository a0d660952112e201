/*
 * One drawing object that renders to four targets: a GDI+ Graphics, a WPF DrawingContext, an
 * ICanvas, or an XmlWriter.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Selriro.ZalsaVik.Graphics.Shapes {
    using System.Drawing;
    using Siberix.Report;
    using System.Xml;
    public interface ICyladorDV {
        /// <summary>
        /// Graphics binds to System.Drawing.Graphics because that using sits inside this namespace,
        /// ahead of the enclosing Graphics namespace.
        /// </summary>
        void Render(Graphics vioG);
        void Render(DrawingContext vioCtx);
        void Render(ICanvas vioCanvas);
        void Render(XmlWriter vioXml);
    }
}
