/*
 * Fills drill part data. GetDefaults sets mask 5 and flags the part as cutting and name-giving.
 * GetData then reads the geometry from ISO symbols, and any missing or empty symbol leaves its
 * number at 0.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Base for drills: drawing mask 5 as a cutting, name-giving part.
    /// </summary>
    public class ptGenericDrill : ISOPartDataBase
    {
        public bool Cutter { get; set; }
        public bool NameGiving { get; set; }
        public bool CenterCut { get; set; }
        public short WearPart { get; set; }
        public float DMC { get; set; }
        public float NeckDia { get; set; }
        public float CLength { get; set; }
        public float Length { get; set; }
        public float UseLength { get; set; }
        public float DMConflict { get; set; }
        public float ZConflict { get; set; }
        public float ZInfluence { get; set; }
        public float CArc { get; set; }
        public string KeyWord { get; set; }
        public short Teeth { get; set; }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 5;
            Cutter = true;
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            NeckDia = item.GetPropertyAsFloat("DN");
            // LCF feeds both CLength and ZConflict, so a drill with LCF 40 gets 40 for each.
            CLength = item.GetPropertyAsFloat("LCF");
            Length = item.GetPropertyAsFloat("OAL");
            UseLength = item.GetPropertyAsFloat("LU");
            DMConflict = item.GetPropertyAsFloat("DCONMS");
            ZConflict = item.GetPropertyAsFloat("LCF");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            // The point angle SIG is stored in CArc.
            CArc = item.GetPropertyAsFloat("SIG");
            // Raw DC text, so a missing DC gives KeyWord null while DMC becomes 0.
            KeyWord = item.GetProperty("DC");
            Teeth = item.GetPropertyAsShort("NOF");
        }
    }
}
