/*
 * Holds the numeric codes a ZIP archive writes into its headers: the compression method, the
 * encryption algorithm identifier, the general-purpose bit flags and the host system that made an
 * entry. It also holds the choice between a safe and a direct update of an archive file. The
 * numbers are the values stored in the archive itself, so none of them may be renumbered.
 */
using System;

namespace ICSharpCode.SharpZipLib.Zip
{
    public enum CompressionMethod
    {
        Stored = 0,
        Deflated = 8,
        Deflate64 = 9,
        BZip2 = 12,
        WinZipAES = 99
    }

    /// <summary>
    /// PkzipClassic is 1, while the strong-encryption algorithms use the 0x66xx and 0x67xx
    /// identifiers. Unknown marks an identifier that none of the listed members covers.
    /// </summary>
    public enum EncryptionAlgorithm
    {
        None = 0,
        PkzipClassic = 1,
        Des = 0x6601,
        RC2 = 0x6602,
        TripleDes168 = 0x6603,
        TripleDes112 = 0x6609,
        Aes128 = 0x660E,
        Aes192 = 0x660F,
        Aes256 = 0x6610,
        RC2Corrected = 0x6702,
        Blowfish = 0x6720,
        Twofish = 0x6721,
        RC4 = 0x6801,
        Unknown = 0xFFFF
    }

    public enum FileUpdateMode
    {
        Safe = 0,
        Direct = 1
    }

    /// <summary>
    /// Members combine bitwise, so several can be set in one header field.
    /// </summary>
    [Flags]
    public enum GeneralBitFlags
    {
        Encrypted = 0x0001,
        /// <summary>
        /// Method spans two bits (0x0006), so it is a mask to test with &amp; rather than a single
        /// flag.
        /// </summary>
        Method = 0x0006,
        Descriptor = 0x0008,
        ReservedPKware4 = 0x0010,
        Patched = 0x0020,
        StrongEncryption = 0x0040,
        Unused7 = 0x0080,
        Unused8 = 0x0100,
        Unused9 = 0x0200,
        Unused10 = 0x0400,
        UnicodeText = 0x0800,
        EnhancedCompress = 0x1000,
        HeaderMasked = 0x2000,
        ReservedPkware14 = 0x4000,
        ReservedPkware15 = 0x8000
    }

    public enum HostSystemID
    {
        Msdos = 0,
        Amiga = 1,
        OpenVms = 2,
        Unix = 3,
        VMCms = 4,
        AtariST = 5,
        OS2 = 6,
        Macintosh = 7,
        ZSystem = 8,
        Cpm = 9,
        WindowsNT = 10,
        MVS = 11,
        Vse = 12,
        AcornRisc = 13,
        Vfat = 14,
        AlternateMvs = 15,
        BeOS = 16,
        Tandem = 17,
        OS400 = 18,
        OSX = 19,
        /// <summary>
        /// This member shares the value 99 with the CompressionMethod member of the same name.
        /// </summary>
        WinZipAES = 99
    }
}
