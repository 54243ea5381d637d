/*
 * Progress callback type; inside this namespace it takes precedence over System.IProgress.
 */
namespace ZENMEREX.NVivo.Services
{
    public interface IProgress<in T>
    {
        /// <summary>
        /// Receives one progress value, an Int32 in these service methods.
        /// </summary>
        void Report(T type);
    }

}
