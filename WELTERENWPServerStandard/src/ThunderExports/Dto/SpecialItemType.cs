/*
 * Lists six special item kinds; implicit values 0–5 follow declaration order, so reordering
 * renumbers them.
 */
using WELTEREN.WPServer.Standard.DataAccess;
using System.Data.Linq;
using System.Xml.XPath;
using WELTEREN.WPServer.Standard.web.nbcservices.DIService;
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
	public enum SpecialItemType
	{
		Dcc,
		PayIn,
		PayOut,
		GiftCard,
		NonMerchandise,
		Sku
	}
}
