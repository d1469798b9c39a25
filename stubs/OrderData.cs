// Stand-in for the maker's library (Jaltelio.Common): the meter sizes of a production order and the
// conversion between an order's meter-size code and MeterSize, both ways.
using System.Collections.Generic;

namespace Jaltelio.Common.Logic.ProductionOrderCore.OrderData
{
    public enum MeterSize
    {
        Unknown = 0,
        LND_2_5 = 2,
        LND_4 = 3,
        Meter250 = 19
    }

    public static class MeterSizeConverter
    {
        // order code (nominal flow in 1/10 m³/h) <-> meter size
        static readonly Dictionary<int, MeterSize> codes = new Dictionary<int, MeterSize>
        {
            { 25, MeterSize.LND_2_5 },
            { 40, MeterSize.LND_4 },
            { 250, MeterSize.Meter250 }
        };

        public static MeterSize ConvertToMeter(int orderCode)
        {
            return codes.TryGetValue(orderCode, out var size) ? size : MeterSize.Unknown;
        }

        public static int ConvertToOrder(MeterSize size, bool throwIfUnknown)
        {
            foreach (var code in codes)
            {
                if (code.Value == size)
                {
                    return code.Key;
                }
            }
            if (throwIfUnknown)
            {
                throw new KeyNotFoundException($"No order code for meter size {size}");
            }
            return 0;
        }
    }
}
