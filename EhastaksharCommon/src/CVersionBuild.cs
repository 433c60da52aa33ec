/*
 * Declares an internal class holding only an empty parameterless constructor.
 */
namespace EhastaksharCommon
{
    class CVersionBuild
    {
        public CVersionBuild()
        {
        }
    }
}
