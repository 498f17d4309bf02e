/*
 * Fills irregular milling insert data on top of the rhomb insert defaults and data. A positive
 * MasksSubNr attribute replaces the default of 180. For Tooltracer items, that resulting number
 * then decides which nose fields are reset or read again, and at most one branch can apply.
 */
using System;
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    internal class pt202_5 : ptGenericRhombInsert
    {
        public float DMNose { get; set; }
        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return (item.ClassInfo.ISOType == "202_5" ||
                    item.ClassInfo.MCType == "INSERT_IRREGULAR_MILLING");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 180;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // A missing attribute converts to 0 and keeps the current MasksSubNr, while a
            // non-numeric one makes Convert.ToInt16 throw.
            short masksSubNr = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));
            if (masksSubNr > 0)
            {
                MasksSubNr = masksSubNr;
            }

            if (item.GetProperty("dataSource") == "Tooltracer" && MasksSubNr == 118)
            {
                CArc = 0;
            }
            if (item.GetProperty("dataSource") == "Tooltracer" && MasksSubNr == 218)
            {
                CArc = 0;
                CLength = item.GetPropertyAsFloat("RE");

            }
            if (item.GetProperty("dataSource") == "Tooltracer" && MasksSubNr == 117)
            {
                CArc = 0;
                DMNose = item.GetPropertyAsFloat("BS");
                // W1 is used when it is positive, otherwise IC. For example, W1 of 0 and IC of
                // 12.7 gives a CWidth of 12.7.
                CWidth = item.GetPropertyAsFloat("W1") > 0 ? item.GetPropertyAsFloat("W1") : item.GetPropertyAsFloat("IC");

            }

        }
    }
}
