using CamBam.Geom;

namespace Profile2Surface
{
    class Params
    {
        /// <summary>
        /// Facet spacing along the profile. setunits sets it to 0.1 for inch drawings.
        /// </summary>
        public static double ZResolution = 2;
        public static int RadialResolution = 100;
        public static Point3F Min;  // Origin of Part, Start of Profile
        public static int Z_align = 1;  // 1 = Top, 2 = Bottom, 3 = Start
        public static Form1 uiForm;
        public static double ClearanceOffset = 0;
    }
}
