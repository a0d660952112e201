/*
 * Each wrapper holds one COM object and turns its members into reflection calls by name on it. A
 * member that returns another object comes back wrapped in a new instance of the matching class on
 * every access, so the wrappers hold no other state. Enum arguments are sent as int, and numbers
 * are read back through Convert, so whatever numeric type the object returns is accepted. Callers
 * start from ApplicationClass and reach presentations, slides and shapes through these getters.
 */
using System;
using System.Reflection;
using Microsoft.Office.Core;

// The few PowerPoint automation types that the chart exports call. No interop assembly is
// served here, so they reach an installed PowerPoint late-bound, through its ProgID and
// IDispatch, under the names the interop assembly uses.
namespace Microsoft.Office.Interop.PowerPoint {
    /// <summary>
    /// Only the members in use are declared. Their values must match PowerPoint's own, since they
    /// are sent as plain ints.
    /// </summary>
    public enum PpSlideLayout { ppLayoutBlank = 12 }
    public enum PpParagraphAlignment { ppAlignLeft = 1, ppAlignCenter = 2, ppAlignRight = 3 }

    public abstract class PpObjeto {
        /// <summary>
        /// The wrapped COM object, set once in the constructor.
        /// </summary>
        protected readonly object mo;
        protected PpObjeto(object vo) { mo = vo; }
        /// <summary>
        /// InvokeMember on a COM object's runtime type goes through IDispatch by name, so a wrong
        /// member name fails only at run time, with an exception.
        /// </summary>
        protected object Get(string vivnom) { return mo.GetType().InvokeMember(vivnom, BindingFlags.GetProperty, null, mo, null); }
        protected void Set(string vivnom, object vo) { mo.GetType().InvokeMember(vivnom, BindingFlags.SetProperty, null, mo, new[] { vo }); }
        protected object Call(string vivnom, params object[] vao) { return mo.GetType().InvokeMember(vivnom, BindingFlags.InvokeMethod, null, mo, vao); }
        /// <summary>
        /// Convert.ToSingle accepts either a double or a float from the object.
        /// </summary>
        protected float GetF(string vivnom) { return Convert.ToSingle(Get(vivnom)); }
    }

    public class Application : PpObjeto {
        protected Application(object vo) : base(vo) { }
        /// <summary>
        /// MsoTriState is sent and read back as its int value.
        /// </summary>
        public MsoTriState Visible { get { return (MsoTriState)Convert.ToInt32(Get("Visible")); } set { Set("Visible", (int)value); } }
        public Presentations Presentations { get { return new Presentations(Get("Presentations")); } }
        /// <summary>
        /// Each read wraps a fresh object, so two reads give two distinct wrappers.
        /// </summary>
        public _Presentation ActivePresentation { get { return new _Presentation(Get("ActivePresentation")); } }
    }

    /// <summary>Starts PowerPoint ("PowerPoint.Application"); throws when it is not installed.</summary>
    public class ApplicationClass : Application {
        /// <summary>
        /// Because throwOnError is true, GetTypeFromProgID throws when the ProgID is not registered
        /// instead of returning null.
        /// </summary>
        public ApplicationClass() : base(Activator.CreateInstance(Type.GetTypeFromProgID("PowerPoint.Application", true))) { }
    }

    public class Presentations : PpObjeto {
        internal Presentations(object vo) : base(vo) { }
        public _Presentation Add(MsoTriState vieWithWindow) { return new _Presentation(Call("Add", (int)vieWithWindow)); }
    }

    public class _Presentation : PpObjeto {
        internal _Presentation(object vo) : base(vo) { }
        public Slides Slides { get { return new Slides(Get("Slides")); } }
        public PageSetup PageSetup { get { return new PageSetup(Get("PageSetup")); } }
    }

    public class PageSetup : PpObjeto {
        internal PageSetup(object vo) : base(vo) { }
        public float SlideWidth { get { return GetF("SlideWidth"); } }
        public float SlideHeight { get { return GetF("SlideHeight"); } }
    }

    public class Slides : PpObjeto {
        internal Slides(object vo) : base(vo) { }
        /// <summary>
        /// vivnumIndex is passed straight through as the slide position, and PowerPoint counts
        /// slides from 1.
        /// </summary>
        public _Slide Add(int vivnumIndex, PpSlideLayout vieLayout) { return new _Slide(Call("Add", vivnumIndex, (int)vieLayout)); }
    }

    public class _Slide : PpObjeto {
        internal _Slide(object vo) : base(vo) { }
        public Shapes Shapes { get { return new Shapes(Get("Shapes")); } }
    }

    public class Shapes : PpObjeto {
        internal Shapes(object vo) : base(vo) { }
        public Shape AddTextbox(MsoTextOrientation vieOrientation, float vivLeft, float vivTop, float vivWidth, float vivHeight) {
            // Positions and sizes are floats in PowerPoint's points.
            return new Shape(Call("AddTextbox", (int)vieOrientation, vivLeft, vivTop, vivWidth, vivHeight));
        }
        public Shape AddPicture(string vivstrFileName, MsoTriState vieLinkToFile, MsoTriState vieSaveWithDocument, float vivLeft, float vivTop, float vivWidth, float vivHeight) {
            // The link and save flags are sent as ints, like the other tri-states.
            return new Shape(Call("AddPicture", vivstrFileName, (int)vieLinkToFile, (int)vieSaveWithDocument, vivLeft, vivTop, vivWidth, vivHeight));
        }
    }

    public class Shape : PpObjeto {
        internal Shape(object vo) : base(vo) { }
        /// <summary>
        /// Setters send the float as given, and getters read it through GetF.
        /// </summary>
        public float Top { get { return GetF("Top"); } set { Set("Top", value); } }
        public float Left { get { return GetF("Left"); } set { Set("Left", value); } }
        public float Width { get { return GetF("Width"); } set { Set("Width", value); } }
        public float Height { get { return GetF("Height"); } set { Set("Height", value); } }
        public TextFrame TextFrame { get { return new TextFrame(Get("TextFrame")); } }
        /// <summary>
        /// The tri-state and scale-from arguments are cast to int before the call.
        /// </summary>
        public void ScaleHeight(float vivFactor, MsoTriState vieRelativeToOriginalSize, MsoScaleFrom vieScale) { Call("ScaleHeight", vivFactor, (int)vieRelativeToOriginalSize, (int)vieScale); }
        public void ScaleWidth(float vivFactor, MsoTriState vieRelativeToOriginalSize, MsoScaleFrom vieScale) { Call("ScaleWidth", vivFactor, (int)vieRelativeToOriginalSize, (int)vieScale); }
    }

    public class TextFrame : PpObjeto {
        internal TextFrame(object vo) : base(vo) { }
        public TextRange TextRange { get { return new TextRange(Get("TextRange")); } }
    }

    public class TextRange : PpObjeto {
        internal TextRange(object vo) : base(vo) { }
        /// <summary>
        /// The getter's cast assumes the object returns a string, and a null result stays null.
        /// </summary>
        public string Text { get { return (string)Get("Text"); } set { Set("Text", value); } }
        public int IndentLevel { get { return Convert.ToInt32(Get("IndentLevel")); } set { Set("IndentLevel", value); } }
        public Font Font { get { return new Font(Get("Font")); } }
        public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(Get("ParagraphFormat")); } }
    }

    public class Font : PpObjeto {
        internal Font(object vo) : base(vo) { }
        public string Name { get { return (string)Get("Name"); } set { Set("Name", value); } }
        public float Size { get { return GetF("Size"); } set { Set("Size", value); } }
    }

    public class ParagraphFormat : PpObjeto {
        internal ParagraphFormat(object vo) : base(vo) { }
        public PpParagraphAlignment Alignment { get { return (PpParagraphAlignment)Convert.ToInt32(Get("Alignment")); } set { Set("Alignment", (int)value); } }
    }
}
