/*
 * Maps tool items of ISO type "304_12" onto mask 4 with sub number 41. It reads geometry from the
 * item without any sub-number switching and builds KeyWord from the "DC" and "PRFRAD" texts.
 */
using GalviDex.ISOPartDataProxy;
using System.Windows.Forms;

namespace ISOPartDataProvider
{
    //Fräser zylindrisch, 3 Schneiden eingängig, SENKRECHT, B, MSR, ISO304.12
    internal class pt304_12 : MCMillingBaseExt
    {
        public float CRadius { get; set; }
       

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_12"; // matches the ISO Code
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 4;
            MasksSubNr = 41;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            // "CWN" is used when "CW" is not positive.
            CLength = (item.GetPropertyAsFloat("CW") > 0) ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN");
            CRadius = item.GetPropertyAsFloat("PRFRAD");

            NeckDia = item.GetPropertyAsFloat("DHUB");
            Length = item.GetPropertyAsFloat("OAL");
            // "OAL" stands in when "LPR" is not positive.
            ZInfluence = (item.GetPropertyAsFloat("LPR")>0)? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
      
            // A "DC" of "20" and a "PRFRAD" of "3" give "20 / R3".
            this.KeyWord = item.GetProperty("DC")  + " / R" + item.GetProperty("PRFRAD");

        }

    }

}
