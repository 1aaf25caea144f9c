/*
 * Declares the item kinds, each tagged with the one-letter symbol the generator appends to codes,
 * and the input fields a caller fills before a code is generated.
 */
namespace Welteren.Sku
{
    public enum ItemTypes
    {
        /// <summary>
        /// Invalid has no symbol, so generating a code for it throws InvalidEnumType.
        /// </summary>
        Invalid,

        [ItemTypeSymbol("N")]
        New,

        [ItemTypeSymbol("U")]
        Used,

        [ItemTypeSymbol("T")]
        Trade,

        [ItemTypeSymbol("D")]
        Digital,

        [ItemTypeSymbol("C")]
        Complimentary,

        [ItemTypeSymbol("G")]
        GeneralMerchandise
    }

    public interface IWelterenSkuData
    {
        ItemTypes ItemType { get; set; }
        string Isbn { get; set; }
        uint Sku { get; set; }
        ushort Division { get; set; }
        bool IsSupplemental { get; set; }
        bool IsMagicNonStyle { get; set; }
    }
}
