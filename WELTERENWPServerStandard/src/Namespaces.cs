// Namespaces that files here import and that hold nothing this project uses.
namespace WELTEREN.IO
{
}

namespace WELTEREN.IntegrationService.Contract
{
}

namespace WELTEREN.WPServer.Standard.DataAccess
{
}

namespace WELTEREN.WPServer.Common.Dto
{
}

namespace WELTEREN.WPServer.Standard.Services
{
}

namespace WELTEREN.Utility.BusinessObject
{
}
