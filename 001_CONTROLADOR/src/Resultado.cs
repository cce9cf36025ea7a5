using System;

namespace CONTROLADOR
{
    /// <summary>
    /// One test result as the tester hands it over, read and written with XmlSerializer. Every
    /// string starts as "" and each typed-in set as six empty slots, because the report draws
    /// them unguarded. 65535 in a reading is the over-range marker.
    /// </summary>
    public class Resultado
    {
        public string id = "";
        public string tipoEquipamento = "";
        public string operador = "";
        public string temperaturaPreenchido = "";
        public string umidadePreenchido = "";
        public string equipSobTestePA = "";
        public string equipSobTesteClasseProt = "";
        public string equipSobTesteRede = "";
        public string arquivoEnsaio = "";
        public string referencia = "";
        public DateTime data;
        public bool resultadoFinal;

        /// <summary>
        /// Tester model code: 51, 54, 56, 104, 105, 112, 116...
        /// </summary>
        public int testador;

        /// <summary>
        /// Place of each test in the report, 1 to 5. 0 means the test is absent.
        /// </summary>
        public int ordemHP;
        public int ordemIR;
        public int ordemGB;
        public int ordemLC;
        public int ordemTF;

        public DadosEmpresa dadosEmpresa;
        public DadosCliente dadosCliente;
        public DadosTestador dadosTestador;
        public DadosDigitados dadosDigitados = new DadosDigitados();
        public DadosDigitados dadosDigitadosFinal = new DadosDigitados();

        public ResultadoHP resultadoHP;
        public ResultadoIR resultadoIR;
        public ResultadoGB resultadoGB;
        public ResultadoLC resultadoLC;
        public ResultadoTF resultadoTF;
    }

    public class DadosEmpresa
    {
        public bool mostrarRelatorio;
        public string linha1 = "";
        public string linha2 = "";
        public string linha3 = "";
        public string linha4 = "";
        public string linha5 = "";
    }

    public class DadosCliente
    {
        public bool mostrarRelatorio;
        public string nome = "";
        public string endereco = "";
    }

    public class DadosTestador
    {
        public bool mostrarRelatorio;
        public string modelo = "";
        public string numSerie = "";
        public string certCalibracao = "";
        public string dataCalibracao = "";
        public string validadeCalibracao = "";
        public string orgaoCalibrador = "";
    }

    /// <summary>
    /// Six typed-in fields; only the slots flagged in mostrar are printed.
    /// </summary>
    public class DadosDigitados
    {
        public bool[] mostrar = new bool[6];
        public string[] nome = { "", "", "", "", "", "" };
        public string[] valor = { "", "", "", "", "", "" };
    }

    /// <summary>
    /// Withstand (high-voltage) readings: voltage in V, current in mA.
    /// </summary>
    public class ResultadoHP
    {
        public int quantMedidas;
        public ResultadoMedidaHP[] medidas;
    }

    public class ResultadoMedidaHP
    {
        public int resultado;
        public int v;
        public double i;
    }

    /// <summary>
    /// Insulation readings: resistance in kΩ, voltage in V.
    /// </summary>
    public class ResultadoIR
    {
        public int quantMedidas;
        public ResultadoMedidaIR[] medidas;
    }

    public class ResultadoMedidaIR
    {
        public int resultado;
        public double r;
        public int v;
    }

    /// <summary>
    /// Ground-bond readings: resistance in mΩ, current in A (mA for testers 105 and 54).
    /// </summary>
    public class ResultadoGB
    {
        public int quantMedidas;
        public ResultadoMedidaGB[] medidas;
    }

    public class ResultadoMedidaGB
    {
        public int resultado;
        public int r;
        public double i;
    }

    /// <summary>
    /// Leakage readings in µA. vAlimF2 and vAlimF3 hold 65535 without a three-phase supply.
    /// </summary>
    public class ResultadoLC
    {
        public int vAlim;
        public int vAlimF2;
        public int vAlimF3;
        public int quantMedidas;
        public ResultadoMedidaLC[] medidas;
    }

    public class ResultadoMedidaLC
    {
        public int resultado;
        public int resultadoCA;
        public int resultadoCC;
        public int ifuga;
        public int ifugaCA;
        public int ifugaCC;
    }

    /// <summary>
    /// Functional-test readings. formaControle 1 means current control, otherwise power.
    /// </summary>
    public class ResultadoTF
    {
        public int formaControle;
        public int quantMedidas;
        public ResultadoMedidaTF[] medidas;
    }

    public class ResultadoMedidaTF
    {
        public int resultado;
        public double v;
        public double i_p;
        public double i;
        public int pap;
        public int pat;
        public double fp;
    }
}
