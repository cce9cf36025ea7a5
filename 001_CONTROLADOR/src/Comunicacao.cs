namespace CONTROLADOR
{
    /// <summary>
    /// The link to the tester. The report only names it as the context of its log.
    /// </summary>
    public class Comunicacao
    {
    }
}
