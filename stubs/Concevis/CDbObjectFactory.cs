// Stand-in for the database object factory of the outside library Concevis.Data.Common, which
// cannot be had here. The project only names the type; nothing calls a member of it.
namespace Concevis.Data.Common
{
    public class CDbObjectFactory
    {
    }
}
