namespace Electre_Terra
{
    /// <summary>Log sources; ExtensionSystemLog gives their names.</summary>
    public enum ESystemLog
    {
        CPlusPLus,
        MainWindow,
        Monitoring,
        FullwaveConfig,
        TabCreation2D,
        TabViewSheet2D,
        TabConfiguration2D,
        Page2D,
        TabGraph2D,
        GraphData,
        Tutorial,
        GraphUserControl,
        TabRollAlong,
        WindowSP,
        ProgressViewModel,
    }

    /// <summary>Colour schemes of the report points; stored in the registry as their number.</summary>
    public enum EColorSchemes
    {
        SPECTRUM,
        WARM,
        COOL,
        BLUES,
        WILD_FLOWER,
        CITRUS,
        BREWER_DIVERGING_PURPLE_ORANGE,
        BREWER_DIVERGING_SPECTRAL,
        BREWER_DIVERGING_BROWN_BLUE_GREEN,
        BREWER_SEQUENTIAL_BLUE_GREEN,
        BREWER_SEQUENTIAL_YELLOW_ORANGE_BROWN,
        BREWER_SEQUENTIAL_BLUE_PURPLE,
        BREWER_QUALITATIVE_ACCENT,
        BREWER_QUALITATIVE_DARK2,
        BREWER_QUALITATIVE_SET2,
        BREWER_QUALITATIVE_PASTEL2,
        BREWER_QUALITATIVE_PASTEL1,
        BREWER_QUALITATIVE_SET1,
        BREWER_QUALITATIVE_PAIRED,
        BREWER_QUALITATIVE_SET3,
        RAINBOW,
        Rainbow = RAINBOW,
    }
}

namespace Electre_Terra.Enums
{
    public enum ItemType { File, Folder }

    public enum ItemState { Undefined, Open }

    public enum IconSize { Small, Large }
}

namespace Electre_Terra.PopupMonitoring
{
    /// <summary>Self-potential modes: external reference, internal reference, or expert (with a sequence).</summary>
    public enum ModeSP { ExtRef, IntRef, Expert }
}
