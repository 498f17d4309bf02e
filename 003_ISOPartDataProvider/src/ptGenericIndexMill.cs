/*
 * Fills part data for indexable milling cutters with mask 3. The class derives from
 * ISOPartDataBase, not from ptGenericMill, so it reads DC for DMC and KeyWord itself.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Base for indexable milling cutters: drawing mask 3; NOF gives both Teeth and Following.
    /// </summary>
    public class ptGenericIndexMill : ISOPartDataBase
    {
        public float DMC { get; set; }
        public float NeckDia { get; set; }
        public float CLength { get; set; }
        public float Length { get; set; }
        public float UseLength { get; set; }
        public float DMConflict { get; set; }
        public float ZInfluence { get; set; }
        public string KeyWord { get; set; }
        public short Teeth { get; set; }
        public short Following { get; set; }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 3;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            NeckDia = item.GetPropertyAsFloat("DN");
            CLength = item.GetPropertyAsFloat("APMX");
            Length = item.GetPropertyAsFloat("OAL");
            UseLength = item.GetPropertyAsFloat("LU");
            DMConflict = item.GetPropertyAsFloat("DCON");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            // Raw DC text, so a DC of "10" gives KeyWord "10" and DMC 10.
            KeyWord = item.GetProperty("DC");
            Teeth = item.GetPropertyAsShort("NOF");
            // Following and Teeth both take NOF, so a cutter with NOF 4 gets 4 for each.
            Following = item.GetPropertyAsShort("NOF");
        }
    }
}
