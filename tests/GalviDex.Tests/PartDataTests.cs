/*
 * Checks how ISOPartDataProxy.GetPartData turns an ISOToolItem into a part-data object: which
 * class it picks for an ISO type and property set, the mask and sub-mask numbers it sets, and the
 * values it derives. Item builds the input from "SYMBOL=value" strings, and Value reads a public
 * property by reflection, so tests need no cast to the concrete class. One proxy instance is
 * shared by every test.
 */
using System.Linq;
using GalviDex.ISODataInterface;
using GalviDex.ISOPartDataProxy;
using Xunit;

namespace GalviDex.Tests
{
    public class PartDataTests
    {
        private static readonly ISOPartDataProxy.ISOPartDataProxy Proxy = new ISOPartDataProxy.ISOPartDataProxy();

        /// <summary>An item of the ISO type with "SYMBOL=value" properties.</summary>
        private static ISOToolItem Item(string isoType, params string[] properties)
        {
            var item = new ISOToolItem { MID = "T1" };
            item.ClassInfo.ISOType = isoType;
            foreach (string property in properties)
            {
                // Each string is split on '=': the first piece becomes the symbol and the second
                // the value. A string without '=' throws IndexOutOfRangeException.
                item.Properties[property.Split('=')[0]] = property.Split('=')[1];
            }

            return item;
        }

        private static object Value(ISOPartDataBase partData, string property)
        {
            // Value returns a boxed value, and Assert.Equal compares boxed values with Equals. The
            // expected literal must therefore have the property's type: 10f for float, (short)4
            // for short, true for bool. An unknown property name gives null from GetProperty and
            // then a NullReferenceException.
            return partData.GetType().GetProperty(property).GetValue(partData);
        }

        [Fact]
        public void EndMillSubMaskFollowsNeckToCuttingDiameter()
        {
            ISOPartDataBase slim = Proxy.GetPartData(Item("303_10", "DC=10", "DN=8", "LU=30", "APMX=20", "NOF=4"));
            Assert.Equal("pt303_10", slim.GetType().Name);
            Assert.Equal(new short[] { 2, 17 }, new[] { slim.MaskNr, slim.MasksSubNr });
            Assert.Equal(10f, Value(slim, "UseLength"));
            Assert.Equal(20f, Value(slim, "CLength"));
            Assert.Equal((short)4, Value(slim, "Teeth"));
            Assert.Equal("10", Value(slim, "KeyWord"));

            // Only DN changes from the item above, from 8 to 9, and the expected sub-mask moves
            // from 17 to 13.
            Assert.Equal(13, Proxy.GetPartData(Item("303_10", "DC=10", "DN=9", "LU=30")).MasksSubNr);

            // With no DN the item gets a third sub-mask, 263, and DMConflict stays 0 even though
            // DCON is given.
            ISOPartDataBase noNeck = Proxy.GetPartData(Item("303_10", "DC=10", "LU=30", "DCON=12"));
            Assert.Equal(263, noNeck.MasksSubNr);
            Assert.Equal(0f, Value(noNeck, "DMConflict"));
        }

        [Fact]
        public void CountersinkWithChamferWidthIsChamferArcToolElseFaceMill()
        {
            // Here CHW is present and the class is ChamferArcTool. The second item has no CHW and
            // gets the face-mill class pt303_4_FC instead.
            ISOPartDataBase chamfer = Proxy.GetPartData(Item("303_5", "DC=10", "CHW=1", "KCH=45"));
            Assert.Equal("ChamferArcTool", chamfer.GetType().Name);
            Assert.Equal(new short[] { 2, 256 }, new[] { chamfer.MaskNr, chamfer.MasksSubNr });
            // The cast unboxes, so DMC must be a float; it is compared to 8.0 to three decimal
            // places.
            Assert.Equal(8.0, (float)Value(chamfer, "DMC"), 3);
            Assert.Equal(10f, Value(chamfer, "DMNose"));

            ISOPartDataBase face = Proxy.GetPartData(Item("303_5", "DC=10", "RE=2", "OAL=60"));
            Assert.Equal("pt303_4_FC", face.GetType().Name);
            Assert.Equal(12, face.MasksSubNr);
            // KeyWord is expected to combine DC 10 and RE 2 as "10-R 2".
            Assert.Equal("10-R 2", Value(face, "KeyWord"));
        }

        [Fact]
        public void DrillTipTakesCornerDiameterFirstAndTwoFlutesWhenNoneGiven()
        {
            // Both CDI 12 and DC 10 are given, and DMC is expected to take CDI. With no NOF, Teeth
            // is expected to be 2. The item on the last line lacks CDI, so DMC falls back to DC
            // 10.
            ISOPartDataBase tip = Proxy.GetPartData(Item("203_5", "CDI=12", "DC=10"));
            Assert.Equal("ptInsert_KIP", tip.GetType().Name);
            Assert.Equal(new short[] { 6, 223 }, new[] { tip.MaskNr, tip.MasksSubNr });
            Assert.Equal(12f, Value(tip, "DMC"));
            Assert.Equal((short)2, Value(tip, "Teeth"));

            Assert.Equal(10f, Value(Proxy.GetPartData(Item("203_5", "DC=10", "NOF=3")), "DMC"));
        }

        [Fact]
        public void TwistBladeDrillTakesLbxElseAverageOfNonZeroLengths()
        {
            // Worked cases for ZConflict: with LBX 70 the result is 70. Without LBX, LCF 50 and LU
            // 60 average to 55. LCF 50 alone gives 50, because the absent LU is left out of the
            // average.
            ISOToolItem withLbx = Item("306_15", "dataSource=Tooltracer", "DC=20", "LBX=70", "LCF=50", "LU=60");
            ISOPartDataBase drill = Proxy.GetPartData(withLbx);
            Assert.Equal("TwistBladeDrillTool", drill.GetType().Name);
            Assert.Equal(new short[] { 5, 50 }, new[] { drill.MaskNr, drill.MasksSubNr });
            Assert.Equal(70f, Value(drill, "ZConflict"));

            Assert.Equal(55f, Value(Proxy.GetPartData(Item("306_15", "dataSource=Tooltracer", "LCF=50", "LU=60")), "ZConflict"));
            Assert.Equal(50f, Value(Proxy.GetPartData(Item("306_15", "dataSource=Tooltracer", "LCF=50")), "ZConflict"));
        }

        [Fact]
        public void DrillMasksUseComputedDiameterStandardFlagAndRangeMinimum()
        {
            // From DCX 20, DCN 10, SIG 90 and CHW 0.5, CLength is expected to be 5.5 within three
            // decimals.
            ISOPartDataBase cone = Proxy.GetPartData(Item("306_14", "DCX=20", "CHW=0.5", "DCN=10", "SIG=90", "OAL=100", "LPR=100"));
            Assert.Equal("pt306_14", cone.GetType().Name);
            Assert.Equal(246, cone.MasksSubNr);
            Assert.Equal(5.5, (float)Value(cone, "CLength"), 3);

            // STANDARD=1 makes Standard true; the same item without that property gives false.
            ISOPartDataBase chamfer = Proxy.GetPartData(Item("306_4_CH", "DC=10", "SIG=140", "STA_2=90", "STANDARD=1"));
            Assert.Equal("pt306_4_CHm47", chamfer.GetType().Name);
            Assert.Equal(true, Value(chamfer, "Standard"));
            Assert.Equal(false, Value(Proxy.GetPartData(Item("306_4_CH", "DC=10", "SIG=140", "STA_2=90")), "Standard"));

            // DMMin is expected to take DCN 30, not DC 32 or DCX 40.
            ISOPartDataBase adjustable = Proxy.GetPartData(Item("306_5", "DC=32", "DCN=30", "DCX=40"));
            Assert.Equal("pt306_5m46", adjustable.GetType().Name);
            Assert.Equal(222, adjustable.MasksSubNr);
            Assert.Equal(30f, Value(adjustable, "DMMin"));
        }

        [Fact]
        public void ReducerAdapterIsNoAdapterAndUnknownItemsGiveNull()
        {
            // The reducer class is expected to report Adapter as false and to take DMC from BD_1
            // (32), not BD_2 (20).
            ISOPartDataBase reducer = Proxy.GetPartData(Item("401_8", "BD_1=32", "BD_2=20", "LB_1=80"));
            Assert.Equal("ptAdapter_Reducer_Primary_401_8", reducer.GetType().Name);
            Assert.Equal(new short[] { 8, 71 }, new[] { reducer.MaskNr, reducer.MasksSubNr });
            Assert.Equal(false, Value(reducer, "Adapter"));
            Assert.Equal(32f, Value(reducer, "DMC"));

            // An ISO type with no mapping yields null rather than throwing.
            Assert.Null(Proxy.GetPartData(Item("999_1", "DC=10")));
        }
    }
}
