/*
 * Declares flag and option values for shell icons and for system image-list drawing. The Flags
 * enums combine with bitwise OR.
 */
using System;

namespace WindowForms
{
    /// <summary>
    /// ShellIconStateOpen (2) and ShellIconAddOverlays (32) are single bits that do not overlap the
    /// larger flags, so they can be combined freely.
    /// </summary>
    [FlagsAttribute()]
    public enum ShellIconStateConstants
    {
        ShellIconStateNormal = 0,
        ShellIconStateLinkOverlay = 32768,
        ShellIconStateSelected = 65536,
        ShellIconStateOpen = 2,
        ShellIconAddOverlays = 32
    }
    public enum ShellItemType
    {
        FileSystemFolder = 0,
        File = 1,
        SpecialFolder = 2
    }
    public enum SystemImageListSize
    {
        LargeIcons = 0,
        SmallIcons = 1,
        ExtraLargeIcons = 2
    }

    /// <summary>
    /// Match the Win32 ILD_ drawing flags. For example, ILD_TRANSPARENT | ILD_SELECTED gives 5.
    /// </summary>
    [Flags]
    public enum ImageListDrawItemConstants
    {
        ILD_NORMAL = 0,
        ILD_TRANSPARENT = 1,
        ILD_BLEND25 = 2,
        ILD_SELECTED = 4,
        ILD_MASK = 16,
        ILD_IMAGE = 32,
        ILD_ROP = 64,
        ILD_PRESERVEALPHA = 4096,
        ILD_SCALE = 8192,
        ILD_DPISCALE = 16384
    }

    /// <summary>
    /// ILS_NORMAL is zero, so it only means no state bits are set.
    /// </summary>
    [Flags]
    public enum ImageListDrawStateConstants
    {
        ILS_NORMAL = 0,
        ILS_GLOW = 1,
        ILS_SHADOW = 2,
        ILS_SATURATE = 4,
        ILS_ALPHA = 8
    }
}
