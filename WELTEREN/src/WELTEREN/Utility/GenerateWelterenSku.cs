/*
 * Builds a SkuData record from the caller's values and passes it to
 * Welteren.Sku.WelterenSkuGenerator, returning the generator's string. GetItemType sets the
 * record's item type from the flags and the subsystem code. Any exception from the generator
 * becomes an empty string, so callers must read "" as no SKU.
 */
using System;

namespace WELTEREN.Utility
{
    class GenerateWelterenSku
    {
        public static string Generate(
            int subsystem, 
            string isbn, 
            UInt32 sku, 
            UInt16 division,
            bool isSupplemental, 
            bool isMagicNonStyle, 
            bool isNew, 
            bool isDigital,
            bool isComplimentary)
        {
            // The generator sees the values only through the IWelterenSkuData members of this
            // private record.
            SkuData skuData = new SkuData
                                  {
                                      ItemType = GetItemType(subsystem, isNew, isDigital, isComplimentary),
                                      Isbn = isbn,
                                      Sku = sku,
                                      Division = division,
                                      IsSupplemental = isSupplemental,
                                      IsMagicNonStyle       = isMagicNonStyle
                                  };

            try
            {
                Welteren.Sku.WelterenSkuGenerator generator = new Welteren.Sku.WelterenSkuGenerator();
                return generator.Generate(skuData);
            }
            catch
            {
                // Every failure in the generator, whatever its cause, ends up as this empty
                // string, and the exception is dropped.
                return "";
            }


        }

        private static Welteren.Sku.ItemTypes GetItemType(int subsystem, bool isNew, bool isDigital, bool isComplimentary)
        {
            // Digital is checked first, so a digital item that is also complimentary comes out as
            // Digital.
            if (isDigital)
                return Welteren.Sku.ItemTypes.Digital;

            if (isComplimentary)
                return Welteren.Sku.ItemTypes.Complimentary;

            // The subsystem decides only when neither flag is set. For example, subsystem 2 with
            // isNew false gives Used, and subsystem 0 or 4 gives Invalid, which still goes to the
            // generator.
            switch (subsystem)
            {
                case 1:
                    return Welteren.Sku.ItemTypes.GeneralMerchandise;
                case 3:
                    return Welteren.Sku.ItemTypes.Trade;
                case 2:
                    return isNew ? Welteren.Sku.ItemTypes.New : Welteren.Sku.ItemTypes.Used;
                default:
                    return Welteren.Sku.ItemTypes.Invalid;
            };
        }

        /// <summary>
        /// A plain holder for the values that Generate passes to the generator.
        /// </summary>
        private class SkuData : Welteren.Sku.IWelterenSkuData
        {
            public Welteren.Sku.ItemTypes ItemType { get; set; }
            public string Isbn { get; set; }
            public UInt32 Sku { get; set; }
            public UInt16 Division { get; set; }
            public bool IsSupplemental { get; set; }
            public bool IsMagicNonStyle { get; set; }
        }
    }
}
