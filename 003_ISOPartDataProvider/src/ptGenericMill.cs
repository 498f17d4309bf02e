using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Base for milling cutters: drawing mask 2, diameter and key word from DC.
    /// </summary>
    public class ptGenericMill : ISOPartDataBase
    {
        public bool Cutter { get; set; }
        public float DMC { get; set; }
        public string KeyWord { get; set; }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            // KeyWord takes the raw DC text, not the parsed float held in DMC.
            KeyWord = item.GetProperty("DC");
        }
    }
}
