/*
 * Declares a managed binding for the DirectShow media detector COM interface, used to select a
 * stream in a media file, read its type, length and frame rate, and grab frames as bitmaps. Each
 * method keeps the native HRESULT as its int return value, so failures come back as codes to check
 * rather than as exceptions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using com.DORTEBEX.DirectShow;

namespace com.taldaza.Wizard
{
    /// <summary>
    /// Keep the methods in exactly this order to match the native vtable. IUnknown-based interop
    /// binds methods by slot position, not by name, so inserting or reordering a method breaks
    /// every later call.
    /// </summary>
    [ComImport, ComVisible(true), Guid("65BD0710-24D2-4FF7-9324-ED2E5D3ABAFA"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMediaDet
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_Filter(out IntPtr pVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int put_Filter(IntPtr newVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_OutputStreams(out int pVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_CurrentStream(out int pVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int put_CurrentStream(int newVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_StreamType(out Guid pVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_StreamTypeB(out string pVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_StreamLength(out double pVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_Filename(out string pVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int put_Filename(string newVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetBitmapBits(double StreamTime, out int pBufferSize, IntPtr pBuffer, int Width, int Height);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int WriteBitmapBits(double StreamTime, int Width, int Height, string Filename);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_StreamMediaType([Out, MarshalAs(UnmanagedType.LPStruct)] AMMediaType pVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetSampleGrabber(out ISampleGrabber ppVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_FrameRate(out double pVal);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int EnterBitmapGrabMode(double SeekTime);
    }
}
