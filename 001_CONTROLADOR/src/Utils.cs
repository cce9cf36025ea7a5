using System;
using System.IO;

namespace CONTROLADOR
{
    public static class Utils
    {
        /// <summary>
        /// True when a file can be created in the folder. A missing folder gives false.
        /// </summary>
        public static bool IsDirectoryWritable(string diretorio)
        {
            try
            {
                using (File.Create(Path.Combine(diretorio, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// An insulation resistance in kΩ as text with the unit that fits its size: 850 gives
        /// "850kR", 2500 gives "2,5MR" or "2.5MR" by culture, 3000000 gives "3GR".
        /// </summary>
        public static string RIR2string(double r)
        {
            if (r < 1000)
                return r.ToString("0.##") + "kR";
            if (r < 1000000)
                return (r / 1000).ToString("0.##") + "MR";
            return (r / 1000000).ToString("0.##") + "GR";
        }
    }
}
