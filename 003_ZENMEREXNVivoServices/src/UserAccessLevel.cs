/*
 * User access levels numbered 0 to 3 in declaration order, and any numeric comparison depends on
 * these values.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UserAccessLevel
    /// </summary>
    public enum UserAccessLevel
    {
        Admin = 0,
        Contrib = 1,
        Reader = 2,
        Public = 3,
    }
}
