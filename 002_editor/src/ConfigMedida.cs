namespace editor
{
    /// <summary>
    /// Base of the default settings of one measurement.
    /// </summary>
    public class ConfigMedida
    {
    }
}
