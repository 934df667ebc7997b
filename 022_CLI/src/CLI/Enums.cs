/*
 * Declares integer-backed enums for the CLI layer, each with explicit values starting at zero.
 * Some are cast straight to native enums by value elsewhere, so for those the numbers matter as
 * much as the names.
 */
namespace CLI
{
    public enum EDeviceType
    {
        Unknown = 0,
        IFullwaver = 1,
        VFullwaver = 2,
        Syscal = 3,
        Elrec = 4,
        SyscalTerra = 5,
        ElrecTerra = 6,
        GDas = 7,
        Xds = 8,
        SyscalR2ElectreII = 9,
        Ps2 = 10,
        SyscalElectre = 11,
        Elrec10 = 12,
        Elrec6_20 = 13,
        Elrec6 = 14,
        SyscalV9 = 15,
        SyscalKid1_1 = 16,
        SyscalKid = 17,
        SyscalPro = 18,
        CoreImager = 19,
    }

    /// <summary>
    /// TerraDeviceCli.FillGridLevels casts this to the native EElectArrayType by integer value, so
    /// the numbers, not the names, are what native code receives.
    /// </summary>
    public enum EElArray
    {
        MIXED_ARRAY = 0,
        DIPOLE_DIPOLE = 1,
        DIPOLE_DIPOLE_EQUATORIAL = 2,
        POLE_DIPOLE_FORWARD = 3,
        POLE_DIPOLE_REVERSE = 4,
        WENNER = 5,
        WENNER_SCHLUMBERGER = 6,
        SCHLUMBERGER_RECIPROCAL = 7,
        GRADIANT = 8,
        COMPLETE_POLE_POLE = 9,
        CROSS_DIAGONAL_POLE_POLE = 10,
        MULTI_GRADIANT = 11,
        DIPOLE_DIPOLE_DIAGONAL = 12,
        POLE_DIPOLE_DIAGONAL_FORWARD = 13,
        POLE_DIPOLE_DIAGONAL_REVERSE = 14,
        POLE_DIPOLE_COMPLETE = 15,
        NONE = 16,
        EDITED = 17,
        WENNER_ALPHA = 18,
        SCHLUMBERGER = 19,
        WENUMBERGER = 20,
        DOUBLEDIPOLE = 21,
        TIP_BACK = 22,
        PARAGRADIO = 23,
        GALeVY = 24,
        MATRIXKWAYS = 25,
        MIDPOINT = 26,
        ELECTRODEPOINT = 27,
    }

    /// <summary>
    /// ShowMessageCallback carries one of these along with its list of text lines.
    /// </summary>
    public enum EErrorCli
    {
        BadFileExtension = 0,
        FailedImportTxtSequence = 1,
    }

    public enum EFullWaveDataCLI
    {
        NotRecorded = 0,
        Recorded = 1,
        RecordedWithCurrent = 2,
        NECESSARY_DATA = 3,
    }

    public enum EInputSignalLevel
    {
        RhoLevel = 0,
        IpLevel = 1,
        ET_0_25 = 2,
    }

    public enum EIpTiming
    {
        Arithmetic = 0,
        SemiLogarithmic = 1,
        Logarithmic = 2,
        ColeCole = 3,
        Programmable = 4,
        IpRho = 5,
        VRho = 6,
        NONE = 7,
        READER = 8,
    }

    public enum EModeGrid
    {
        Auto = 0,
        Manual = 1,
    }

    public enum ENoiseRejectionCLI
    {
        Standard = 0,
        Lowpass40 = 1,
        Lowpass256 = 2,
        Off = 3,
    }

    public enum ENotch
    {
        Reject50Hz = 0,
        Reject60Hz = 1,
    }

    public enum EOriginFile
    {
        UNKNOWN = 0,
        TXT = 1,
        SQT = 2,
        SQZ = 3,
    }

    public enum ESendToFtpOption
    {
        LastDataFile = 0,
        LastFullwaveFile = 1,
    }

    /// <summary>
    /// In FillGridLevels only Rx100 and TxRx100 lead to Duty100, and all the other members lead to
    /// Duty50.
    /// </summary>
    public enum ETypeOfFullwaveStart
    {
        Rx100 = 0,
        Rx50 = 1,
        TxRx100 = 2,
        TxRx50 = 3,
        GMAX_POINT = 4,
        MPP = 5,
        QMAX_POINT = 6,
        QRHO_INLIMIT = 7,
    }

    /// <summary>
    /// FillGridLevels casts this by integer value to the native ETypeOfMeasurement, so reordering
    /// members changes what native code gets.
    /// </summary>
    public enum ETypeOfMeasurementCLI
    {
        Line = 0,
        Surface = 1,
        Borehole = 2,
        DIPOLE_DIPOLE = 3,
        E2DPLUS = 4,
        TOM_ROLLALONG = 5,
        TYPE_2_5D = 6,
        Time = 7,
    }

    public enum ETypeOfScript
    {
        StartSequenceAcq = 0,
        StartAcq = 1,
        FullwaveRecord = 2,
        FullwaveSequence = 3,
        WakeUpOnTime = 4,
        WakeUpOnDay = 5,
        SleepFor = 6,
        GoBackToLine = 7,
        SendAnEmail = 8,
        ForceMemoryTransfer = 9,
        LoadFromFtpServer = 10,
        ExploreFromPcByWifi = 11,
        StopMonitoring = 12,
        SelfPotential = 13,
    }

    public enum ETypeReg
    {
        VabRegulated = 0,
        IabRegulated = 1,
        SetFixedVab = 2,
        SetFixedIab = 3,
        ExternalDc = 4,
        AVG = 5,
        ET_undefined = 6,
        ON_TIME = 7,
    }

    /// <summary>
    /// Eight entries run from 0 to 7, with vMax last, and EVabV repeats these indexes before going
    /// past them.
    /// </summary>
    public enum VabVoltage
    {
        Volt12 = 0,
        Volt25 = 1,
        Volt50 = 2,
        Volt100 = 3,
        Volt200 = 4,
        Volt400 = 5,
        Volt800 = 6,
        vMax = 7,
    }

    /// <summary>
    /// Requested Vab of the transmitter, in the index order of VabVoltage.
    /// </summary>
    public enum EVabV
    {
        Vab12 = 0,
        Vab25 = 1,
        Vab50 = 2,
        Vab100 = 3,
        Vab200 = 4,
        Vab400 = 5,
        Vab800 = 6,
        Maximum = 7,
        /// <summary>
        /// ET_0_32 and NO_CONTROL, at 8 and 9, fall outside VabVoltage's 0 to 7 range and have no
        /// counterpart there.
        /// </summary>
        ET_0_32 = 8,
        NO_CONTROL = 9,
    }

    public enum SeverityLogger
    {
        Success = 0,
        Info = 1,
        Warning = 2,
        Debug = 3,
        Error = 4,
        Event = 5,
        Timer = 6,
        File = 7,
    }
}
