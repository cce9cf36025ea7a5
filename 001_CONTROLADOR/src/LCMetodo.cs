namespace CONTROLADOR
{
    /// <summary>
    /// Leakage measuring methods, indexed by the setting metodo.
    /// </summary>
    public static class LCMetodo
    {
        public static string[] toString = { "Alternativo", "Direto", "Diferencial" };
    }
}
