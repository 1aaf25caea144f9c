/*
 * Validates the caller's item data, then builds a text code from it. General merchandise gets
 * division-sku, or the sku alone when magic non-style, followed by the type symbol. Other items
 * get the ISBN, or division-sku when there is none, then the symbol and an optional S. A failed
 * check throws WelterenSkuException with a matching ErrorTypes value.
 */
using System;
using System.Text;
using System.Reflection;

namespace Welteren.Sku
{
    public class WelterenSkuGenerator
    {
        /// <summary>
        /// Trims data.Isbn in place. Example: a Used item with Division 12, Sku 12345678 and no
        /// ISBN gives 12-12345678U.
        /// </summary>
        public string Generate(IWelterenSkuData data)
        {
            // Validate Data
            if (!IsTextbook(data) && data.IsSupplemental)
                throw new WelterenSkuException(ErrorTypes.InvalidSupplemental);

            if (!IsGeneralMerchandise(data) && data.IsMagicNonStyle)
                throw new WelterenSkuException(ErrorTypes.InvalidGmMagicNonStyle);

            if(!string.IsNullOrEmpty(data.Isbn))
            {
                // An ISBN that is only whitespace trims to empty and is then treated as absent.
                data.Isbn = data.Isbn.Trim();
                if (data.Isbn.Length > 0)
                {
                    // Guards Substring against ISBNs shorter than three characters, which fail the
                    // length check anyway.
                    var prefix = data.Isbn.Length >= 3 ? data.Isbn.Substring(0, 3) : data.Isbn;
                    if (data.Isbn.Length != 13 ||
                        (prefix != "978" && prefix != "979"))
                        throw new WelterenSkuException(ErrorTypes.InvalidIsbn);
                }
            }

            // Accepted divisions are 1 through 8998.
            if (data.Division == 0 || data.Division >= 8999)
                throw new WelterenSkuException(ErrorTypes.InvalidDivision);

            // The sku must have eight or nine digits.
            if (data.Sku < 10000000 || data.Sku > 999999999)
                throw new WelterenSkuException(ErrorTypes.InvalidSku);

            // The ISBN is ignored here, and no S is added because supplemental general merchandise
            // was rejected above.
            if (IsGeneralMerchandise(data))
                return data.IsMagicNonStyle ? 
                    string.Format("{0}{1}", data.Sku, GetItemSymbol(data.ItemType)) :
                    string.Format("{0}-{1}{2}", data.Division, data.Sku, GetItemSymbol(data.ItemType));

            var barCode = new StringBuilder();

            if (!string.IsNullOrEmpty(data.Isbn))
                barCode.Append(data.Isbn);
            else
                barCode.AppendFormat("{0}-{1}", data.Division, data.Sku);

            barCode.Append(GetItemSymbol(data.ItemType));
            // Only New, Used or Complimentary items can reach this point with IsSupplemental set.
            if (data.IsSupplemental)
                barCode.Append("S");

            return barCode.ToString();
        }

        private static bool IsTextbook(IWelterenSkuData data)
        {
            return data.ItemType == ItemTypes.New || data.ItemType == ItemTypes.Used || data.ItemType == ItemTypes.Complimentary;
        }

        private static bool IsGeneralMerchandise(IWelterenSkuData data)
        {
            return data.ItemType == ItemTypes.GeneralMerchandise;
        }

        private static string GetItemSymbol(ItemTypes itemType)
        {
            // Returns null for a value with no named member, such as a cast integer, because
            // ToString then gives digits.
            var fieldInfo = typeof(ItemTypes).GetField(itemType.ToString());
            if (fieldInfo == null)
                throw new WelterenSkuException(ErrorTypes.InvalidEnumType);

            var values = fieldInfo.GetCustomAttributes(typeof (ItemTypeSymbolAttribute), false) as ItemTypeSymbolAttribute[];
            if (values != null && values.Length > 0)
                return values[0].Symbol;

            throw new WelterenSkuException(ErrorTypes.InvalidEnumType);
        }
    }
}
