// Stand-in for the maker's library (Jaltelio.Common): the meter sizes of a production order and the
// conversion between an order's meter-size code and MeterSize, both ways.
using System.Collections.Generic;
using System.Linq;

namespace Jaltelio.Common.Logic.ProductionOrderCore.OrderData
{
    public enum MeterSize
    {
        Unknown = 0,
        LND_1_6 = 1,
        LND_2_5 = 2,
        LND_4 = 3,
        LND_6_3 = 4,
        LND_10 = 5,
        LND_16 = 6,
        Meter250 = 19
    }

    public static class MeterSizeConverter
    {
        // order code (nominal flow in 1/10 m³/h) <-> meter size
        static readonly Dictionary<int, MeterSize> codes = new Dictionary<int, MeterSize>
        {
            { 16, MeterSize.LND_1_6 },
            { 25, MeterSize.LND_2_5 },
            { 40, MeterSize.LND_4 },
            { 63, MeterSize.LND_6_3 },
            { 100, MeterSize.LND_10 },
            { 160, MeterSize.LND_16 },
            { 250, MeterSize.Meter250 }
        };

        public static MeterSize ConvertToMeter(int orderCode)
        {
            return codes.TryGetValue(orderCode, out var size) ? size : MeterSize.Unknown;
        }

        public static int ConvertToOrder(MeterSize size, bool throwIfUnknown)
        {
            foreach (var code in codes.Where(c => c.Value == size))
            {
                return code.Key;
            }
            if (throwIfUnknown)
            {
                throw new KeyNotFoundException($"No order code for meter size {size}");
            }
            return 0;
        }
    }
}
