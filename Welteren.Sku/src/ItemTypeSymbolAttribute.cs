/*
 * Attaches a symbol string to an enum field, which the generator reads by reflection to suffix
 * codes.
 */
namespace Welteren.Sku
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class ItemTypeSymbolAttribute : System.Attribute
    {
        public string Symbol { get; set; }

        public ItemTypeSymbolAttribute(string val)
        {
            Symbol = val;
        }
    }
}
