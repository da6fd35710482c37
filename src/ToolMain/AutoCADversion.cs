namespace AcShowCoordinates.ToolMain
{
    /// <summary>
    /// Globale Konstanten für die AutoCAD-Version
    /// </summary>
    public static class AutoCADversion
    {
        //Definiert die AutoCAD-Version, in der das Template erstellt wurde
        //bzw. zu der die angepasste AutoCAD-Version kompatibel blieben muss
        public const string Version = "R19.100";

    }

}
