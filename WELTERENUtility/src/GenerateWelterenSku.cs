/*
 * Turns item attributes into a SKU string. Generate copies its arguments into a private SkuData,
 * with the item type chosen by GetItemType, and passes that to a new WelterenSkuGenerator. Any
 * exception from building or running the generator is caught, so a failure reaches the caller as
 * an empty result and never as an exception.
 */
using Welteren.Sku;

namespace WELTEREN.Utility
{
    internal class GenerateWelterenSku
    {
        public static string Generate(int subsystem, string isbn, uint sku, ushort division, bool isSupplemental, bool isMagicNonStyle, bool isNew, bool isDigital, bool isComplimentary)
        {
            // Only ItemType is derived here; every other argument is copied unchanged.
            var skuData = new SkuData
            {
                ItemType = GetItemType(subsystem, isNew, isDigital, isComplimentary),
                Isbn = isbn,
                Sku = sku,
                Division = division,
                IsSupplemental = isSupplemental,
                IsMagicNonStyle = isMagicNonStyle
            };


            WelterenSkuGenerator welterenSkuGenerator;
            try
            {
                welterenSkuGenerator = new WelterenSkuGenerator();

                return welterenSkuGenerator.Generate(skuData);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the item type for the SKU based on the sub system.
        /// </summary>
        /// <param name="subsystem"></param>
        /// <param name="isNew"></param>
        /// <param name="isDigital"></param>
        /// <param name="isComplimentary"></param>
        /// <returns></returns>
        private static ItemTypes GetItemType(int subsystem, bool isNew, bool isDigital, bool isComplimentary)
        {
            // The checks run in order, so the flags take precedence over the subsystem. For
            // example, isDigital true with subsystem 3 gives Digital, not Trade, and
            // isComplimentary counts only when isDigital is false.
            if (isDigital) return ItemTypes.Digital;
            if (isComplimentary) return ItemTypes.Complimentary;
            // Escola = MMKT
            if (subsystem == 1) return ItemTypes.GeneralMerchandise;
            // HE = BTMD
            if (subsystem == 3) return ItemTypes.Trade;
            // K12 = Media
            if (subsystem == 2) 
                return isNew ? ItemTypes.New : ItemTypes.Used;
            
            // Any other subsystem, such as 0 or 4, gives Invalid, and Generate still hands that to
            // the generator.
            return ItemTypes.Invalid; // should not happend!
        }


        private class SkuData : IWelterenSkuData
        {
            public ItemTypes ItemType { get; set; }

            public string Isbn { get; set; }

            public uint Sku { get; set; }

            public ushort Division { get; set; }

            public bool IsSupplemental { get; set; }
            public bool IsMagicNonStyle { get; set; }
        }
    }
}
