/*
 * Base for tap parts. GetDefaults sets the shared mask number and flags, which subclasses extend
 * with their own MasksSubNr. GetData maps tap property codes onto the fields, and subclasses
 * refine these afterwards. Subclasses call each base method first, so their assignments take
 * precedence.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    public class ptGenericTap : ISOPartDataBase
    {
        public bool Cutter { get; set; }
        public bool NameGiving { get; set; }
        public short WearPart { get; set; }
        public float DMC { get; set; }
        public float CLength { get; set; }
        public float Length { get; set; }
        public float ZInfluence { get; set; }
        public float CWidth { get; set; }
        public string KeyWord { get; set; }
        public short Teeth { get; set; }
        public float DMNose { get; set; }
        public float ZNose { get; set; }
        public float? CFreeArc { get; set; }
        public float? CMainArc { get; set; }
        public float? ZMin { get; set; }
        public float? ZMax { get; set; }
        public float? DMMin { get; set; }
        public float? CArc { get; set; }
        public float? UseLength { get; set; }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 7;
            Cutter = true;
            NameGiving = true;
            WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("TD");
            CLength = item.GetPropertyAsFloat("THL");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            CWidth = item.GetPropertyAsFloat("TP");
            UseLength = item.GetPropertyAsFloat("LCF") > 0 ? item.GetPropertyAsFloat("LCF") : item.GetPropertyAsFloat("LU");
            KeyWord = item.GetProperty("TD");
            Teeth = item.GetPropertyAsShort("NOF");
            CFreeArc = item.GetPropertyAsShort("PNA");
            ZMin = item.GetPropertyAsFloat("TPI");
            ZMax = item.GetPropertyAsFloat("DRVS");
            // Half the difference of TD and TCPD, divided by TCL, gives the tangent of a half
            // angle. Multiplying the radians by 360/π doubles this into full degrees, which are
            // then rounded to 3 places. For example, TD 10, TCPD 8 and TCL 1 give atan(1) × 114.59
            // = 90.000. A TCL of 0 gives ±180, or NaN when TD equals TCPD.
            DMMin = (float)Math.Round(((float)Math.Atan((item.GetPropertyAsFloat("TD") - item.GetPropertyAsFloat("TCPD")) / 2 / item.GetPropertyAsFloat("TCL")) * (float)(360 / Math.PI)), 3);
            CArc = item.GetPropertyAsShort("SIG");
            CMainArc = item.GetPropertyAsShort("TA");
            ZNose = item.GetPropertyAsFloat("TCL");
            // A missing grade or coating leaves that side of the " / " separator blank.
            Sort = item.GetProperty("GRADE") + " / " + item.GetProperty("COATN");
        }
    }
}
