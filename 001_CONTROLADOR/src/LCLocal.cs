namespace CONTROLADOR
{
    /// <summary>
    /// Where the leakage current is measured, indexed by the setting local.
    /// </summary>
    public static class LCLocal
    {
        public static string[] toString = { "Equipamento", "Parte aplicada" };
    }
}
