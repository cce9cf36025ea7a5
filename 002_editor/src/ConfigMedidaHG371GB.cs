/*
 * Extends ConfigMedida with four public fields, which the constructor fills with fixed defaults
 * after the base constructor runs.
 */
namespace editor
{
    public class ConfigMedidaHG371GB : ConfigMedida
    {
        public double i;
        public int tempo;
        public decimal rmax;
        public decimal rmin;

        public ConfigMedidaHG371GB() : base()
        {
            this.i = 12;
            this.tempo = 5;
            // Defaults leave rmin below rmax, 0 to 200.
            this.rmax = 200;
            this.rmin = 0;
        }
    }
    

}
