namespace CONTROLADOR
{
    /// <summary>
    /// Supply polarity of a leakage measurement, indexed by the setting polaridade.
    /// </summary>
    public static class LCPolaridade
    {
        public static string[] toString = { "Direta", "Invertida" };
    }
}
