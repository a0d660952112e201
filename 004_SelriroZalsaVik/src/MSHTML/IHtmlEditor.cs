/*
 * Declares the slice of the MSHTML document model that the program reaches through COM: document
 * body, root element, images, design mode, selection and execCommand, plus element markup and
 * style, image href and style background. Every interface is ComImport and TypeIdentifier, so each
 * binds to the COM interface with its GUID and is type-equivalent to other embedded declarations
 * of it. Members returned as plain object, such as collection items and selection ranges, must be
 * cast by the caller to the matching interface.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Reflection;

namespace MSHTML
{
    #region Interfaces

    /// <summary>
    /// Bound as a pure dispatch interface, so each call goes through IDispatch using the member's
    /// DispId; the DispIds, not declaration order, select the COM member and must match MSHTML's.
    /// Its execCommand defaults showUI to false and passes value as a VARIANT.
    /// </summary>
    [Guid("3050F55F-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier()]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DispHTMLDocument
    {
        // body

        [DispId(1004)]
        IHTMLElement body
        {
            // InternalCall with MethodCodeType.Runtime leaves the accessor without a managed body;
            // the runtime forwards it to COM and wraps the returned pointer.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1004)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        // images

        [DispId(1011)]
        IHTMLElementCollection images
        {
            // Items come back as object; image items are cast to IHTMLImgElement to read href.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1011)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        // designMode

        [DispId(1014)]
        string designMode
        {
            // Passed as a BSTR; MSHTML takes "on" or "off", and "on" makes the document editable.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1014)] [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1014)] [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        // selection

        [DispId(1017)]
        IHTMLSelectionObject selection
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1017)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        // execCommand

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1065)]
        bool execCommand([In, MarshalAs(UnmanagedType.BStr)] string cmdID, [In, Optional, DefaultParameterValue(false)] bool showUI, [In, Optional, MarshalAs(UnmanagedType.Struct)] object value);
        // documentElement

        [DispId(1075)]
        IHTMLElement documentElement
        {
            // Unlike body, this returns the root html element of the document.
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1075)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    /// <summary>
    /// Empty: it contributes only its GUID, as the base that IHTMLDocument2 derives from.
    /// </summary>
    [Guid("626FC520-A41E-11CF-A731-00A0C9082637"), TypeIdentifier()]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument
    {
    }
    /// <summary>
    /// The coclass interface that the browser's Document is cast to; it carries the GUID of its
    /// default interface, DispHTMLDocument.
    /// </summary>
    [Guid("3050F55F-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier()]
    [ComImport()]
    public interface HTMLDocument : DispHTMLDocument
    {
    }
    /// <summary>
    /// Lacking PreserveSig and InterfaceType, it is treated as a dual interface, and a failing
    /// HRESULT from execCommand is thrown as an exception; it shares DispId 1065 with
    /// DispHTMLDocument.
    /// </summary>
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119"), TypeIdentifier()]
    [ComImport()]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        // execCommand

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1065)]
        new bool execCommand([In, MarshalAs(UnmanagedType.BStr)] string cmdID, [In, Optional, DefaultParameterValue(false)] bool showUI, [In, Optional, MarshalAs(UnmanagedType.Struct)] object value);
    }
    /// <summary>
    /// Addressed by the negative DispIds shown, which must stay exactly as MSHTML defines them;
    /// markup crosses COM as BSTRs.
    /// </summary>
    [Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier()]
    [ComImport()]
    public interface IHTMLElement
    {
        // style

        [DispId(-2147418038)]
        IHTMLStyle style
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-2147418038)] [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        // innerHTML

        [DispId(-2147417086)]
        string innerHTML
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-2147417086)] [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Setting innerHTML replaces the element's children with the parsed markup.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-2147417086)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        // outerHTML

        [DispId(-2147417084)]
        string outerHTML
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-2147417084)] [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Setting outerHTML replaces the element itself along with its children.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-2147417084)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
    /// <summary>
    /// item is the default member for late-bound access and takes an optional name or index,
    /// returning an untyped IDispatch object. GetEnumerator uses DispId -4, the standard new-enum
    /// id, and its custom marshaler adapts COM IEnumVARIANT to IEnumerator so foreach works.
    /// </summary>
    [DefaultMember("item"), Guid("3050F21F-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier()]
    [ComImport()]
    public interface IHTMLElementCollection : IEnumerable
    {
        // GetEnumerator

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        // item

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object item([In, Optional, MarshalAs(UnmanagedType.Struct)] object name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object index);
    }
    [Guid("3050F240-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier()]
    [ComImport()]
    public interface IHTMLImgElement
    {
        // href

        [DispId(2016)]
        string href
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2016)] [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
    /// <summary>
    /// createRange returns the range for the current selection as an untyped IDispatch object,
    /// which the caller casts before use.
    /// </summary>
    [Guid("3050F25A-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier()]
    [ComImport()]
    public interface IHTMLSelectionObject
    {
        // createRange

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1001)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object createRange();
    }
    /// <summary>
    /// Only background is declared, read and written as a BSTR value.
    /// </summary>
    [Guid("3050F25E-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier()]
    [ComImport()]
    public interface IHTMLStyle
    {
        // background

        [DispId(-2147413080)]
        string background
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-2147413080)] [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-2147413080)] [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    #endregion
}
