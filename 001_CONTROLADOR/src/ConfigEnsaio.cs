namespace CONTROLADOR
{
    /// <summary>
    /// A test file: how results are saved and, per test, the settings of each measurement, read
    /// with XmlSerializer. measurement i of a result is printed with the settings at index i.
    /// Strings start as "" because the report measures and draws them unguarded.
    /// </summary>
    public class ConfigEnsaio
    {
        public GravacaoResultados gravacaoResultados = new GravacaoResultados();
        public ConfigHP configHP = new ConfigHP();
        public ConfigIR configIR = new ConfigIR();
        public ConfigGB configGB = new ConfigGB();
        public ConfigLC configLC = new ConfigLC();
        public ConfigTF configTF = new ConfigTF();
    }

    public class GravacaoResultados
    {
        public bool PDFmostraConfig;
        public bool PDFmostraInstru;
        public bool PDFmostraResponsavel;
        public bool PDFImprime;
        /// <summary>
        /// Puts the equipment model before the id in the file name.
        /// </summary>
        public bool tipoNome;
        /// <summary>
        /// Puts the date and time after the id in the file name.
        /// </summary>
        public bool dataHoraNome;
        public bool sobrescreveMesmoNome;
        /// <summary>
        /// Empty means the default folder beside the executable.
        /// </summary>
        public string diretorioResultados = "";
    }

    public class ConfigHP
    {
        public ConfigMedidaHP[] medidas;
    }

    /// <summary>
    /// Withstand settings. vI/tempoS are the ramp-up stage, v/tempo the main stage and vF/tempoD
    /// the ramp-down (testers 104 and 112); vMin/vMax the voltage range of the others. iMax in mA.
    /// </summary>
    public class ConfigMedidaHP
    {
        public string observacao = "";
        public string instrucao = "";
        public int vI;
        public int tempoS;
        public int v;
        public int tempo;
        public int vF;
        public int tempoD;
        public int vMin;
        public int vMax;
        public decimal iMax;
        public int freq;
    }

    public class ConfigIR
    {
        public ConfigMedidaIR[] medidas;
    }

    /// <summary>
    /// Insulation settings. tipo picks the connection figure (0, 1 or 2); limits in kΩ.
    /// </summary>
    public class ConfigMedidaIR
    {
        public string observacao = "";
        public string instrucao = "";
        public int tipo;
        public int r_min;
        public int r_max;
        public int tempo;
    }

    public class ConfigGB
    {
        public ConfigMedidaGB[] medidas;
    }

    /// <summary>
    /// Ground-bond settings: current in A, limits in mΩ.
    /// </summary>
    public class ConfigMedidaGB
    {
        public string observacao = "";
        public string instrucao = "";
        public double i;
        public int tempo;
        public int r_min;
        public int r_max;
        public int freq;
    }

    /// <summary>
    /// Leakage settings. temModTrif adds the three-phase switches SF1 to SF3.
    /// </summary>
    public class ConfigLC
    {
        public int valimMin;
        public int valimMax;
        public bool temModTrif;
        public ConfigMedidaLC[] medidas;
    }

    /// <summary>
    /// metodo, local and polaridade index LCMetodo, LCLocal and LCPolaridade; DMT1 and DMT2
    /// index DMTnomes. Currents in µA.
    /// </summary>
    public class ConfigMedidaLC
    {
        public string observacao = "";
        public string instrucao = "";
        public int metodo;
        public int local;
        public int polaridade;
        public int i_min;
        public int i_max;
        public int tempo1;
        public int tempo2;
        public int CAmax;
        public int CCmax;
        public int DMT1;
        public int DMT2;
        public bool S1;
        public bool S5;
        public bool S7;
        public bool S9;
        public bool S10;
        public bool S12;
        public bool S13;
        public bool SF1;
        public bool SF2;
        public bool SF3;
    }

    /// <summary>
    /// Functional-test settings. formaControle 1 means current limits, otherwise power limits.
    /// </summary>
    public class ConfigTF
    {
        public int formaControle;
        public ConfigMedidaTF[] medidas;
    }

    /// <summary>
    /// p_min/p_max are the power limits of testers 105 and 54; pap_* the apparent (VA) and
    /// pat_* the active (W) limits of the others.
    /// </summary>
    public class ConfigMedidaTF
    {
        public string instrucao = "";
        public int v_min;
        public int v_max;
        public double i_min;
        public double i_max;
        public double fp_min;
        public double fp_max;
        public int p_min;
        public int p_max;
        public int pap_min;
        public int pap_max;
        public int pat_min;
        public int pat_max;
    }
}
