namespace CONTROLADOR
{
    /// <summary>
    /// The points each terminal of the measuring device connects to, indexed by the leakage
    /// settings DMT1 and DMT2.
    /// </summary>
    public static class DMTnomes
    {
        public static string[] strDMT1 = { "Gabinete", "Parte aplicada", "Terra de proteção" };
        public static string[] strDMT2 = { "Terra de proteção", "Neutro", "Gabinete" };
    }
}
