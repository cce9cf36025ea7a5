/*
 * Extends ConfigMedida with five public fields, which the constructor fills with fixed defaults
 * after the base constructor runs.
 */
namespace editor
{
    public class ConfigMedidaHG371HP : ConfigMedida
    {
        public int vmin;
        public int vmax;
        public int tempo;
        public decimal imax;
        public decimal imin;

        public ConfigMedidaHG371HP() : base()
        {
            // Defaults keep each min below its max: vmin 1000 and vmax 1500, imin 0 and imax 5.
            this.vmin = 1000;
            this.vmax = 1500;
            this.tempo = 10;
            this.imax = 5;
            this.imin = 0;
        }
    }
    

}
