/*
 * Declares three uint-based enums of shutdown reason, exit and beep codes. They hold no logic, so
 * what matters is the bit layout that callers combine.
 */
using System;

namespace Draberix.Framework.Windows.Management
{
    #region Flags
    /// <summary>
    /// Major codes sit in the third byte, minor codes in the low byte and the two flags in the top
    /// bits, so a reason is built with OR. For example, MajorHardware | MinorDisk | FlagPlanned
    /// gives 0x80010007. MajorOther and MinorOther are both zero, so ToString on a zero value can
    /// show either name.
    /// </summary>
    [System.FlagsAttribute]
    public enum ShutdownReason : uint // Planned Shutdowns must be accompanied by a minor reason code (e.g.  SHTDN_REASON_MINOR_MAINTENANCE)
    {
        MajorOther = 0x00000000,
        MajorHardware = 0x00010000,
        MajorOperatingSystem = 0x00020000,
        MajorSoftware = 0x00030000,
        MajorApplication = 0x00040000,
        MajorSystem = 0x00050000,
        MajorPower = 0x00060000,
        MajorLegacyApi = 0x00070000,
        MinorOther = 0x00000000,
        MinorMaintenance = 0x00000001,
        MinorInstallation = 0x00000002,
        MinorUpgrade = 0x00000003,
        MinorReconfig = 0x00000004,
        MinorHung = 0x00000005,
        MinorUnstable = 0x00000006,
        MinorDisk = 0x00000007,
        MinorProcessor = 0x00000008,
        MinorNetworkCard = 0x00000009,
        MinorPowerSupply = 0x0000000A,
        MinorCordUnplugged = 0x0000000B,
        MinorEnvironment = 0x0000000C,
        MinorHardwareDriver = 0x0000000D,
        MinorOtherDriver = 0x0000000E,
        MinorBlueScreen = 0x0000000F,
        MinorServicePack = 0x00000010,
        MinorHotfix = 0x00000011,
        MinorSecurityFix = 0x00000012,
        MinorSecurity = 0x00000013,
        MinorNetworkConnectivity = 0x00000014,
        MinorWMI = 0x00000015,
        MinorServicePackUninstall = 0x00000016,
        MinorHotfixUninstall = 0x00000017,
        MinorSecurityFixUninstall = 0x00000018,
        MinorMMC = 0x00000019,
        MinorTermSrv = 0x00000020,
        FlagUserDefined = 0x40000000,
        /// <summary>
        /// 0x80000000 is beyond the int range, so this value needs the uint base type.
        /// </summary>
        FlagPlanned = 0x80000000            
    }

    /// <summary>
    /// LogOff is zero, meaning no action bits are set, so OR-ing it in changes nothing. The other
    /// members combine, e.g. Reboot | Force gives 0x06.
    /// </summary>
    [System.FlagsAttribute]
    public enum ExitWindows : uint
    {
        LogOff = 0x00,
        ShutDown = 0x01,
        Reboot = 0x02,
        Force = 0x04,
        PowerOff = 0x08,
        ForceIfHung = 0x10,
        RestartApps = 0x40
    }

    /// <summary>
    /// Not marked as flags: each value is a single code. SimpleBeep sets every bit, 0xFFFFFFFF, the
    /// largest uint.
    /// </summary>
    public enum OldBeepTypes : uint
    {
        Ok = 0x00000000,
        IconAsterisk = 0x00000040,
        IconExclamation = 0x00000030,
        IconHand = 0x00000010,
        IconQuestion = 0x00000020,
        SimpleBeep = 0xffffffff
    }

    #endregion
}
