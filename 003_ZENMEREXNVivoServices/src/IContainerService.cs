using System;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// This service allows management of container business objects.
    /// </summary>
    public interface IContainerService
    {
        /// <summary>
        /// Moves project business objects into a container (project or classification).
        /// Project business objects is moved into the container (a project or classification) as per the containerId given. If classification, all items from the business object list is classified as appropriate.
        /// </summary>
        /// <param name="containerId">container ID</param>
        /// <param name="businessObjectIds">list of business object IDs</param>
        /// <returns><see cref="MoveIntoContainerResult"/></returns>
        System.Threading.Tasks.Task<MoveIntoContainerResult> MoveIntoContainerAsync(string containerId, System.Collections.Generic.List<string> businessObjectIds);

        /// <summary>
        /// Moves project business objects into a container (project or classification).
        /// Project business objects is moved into the container (a project or classification) as per the containerId given. If classification, all items from the business object list is classified as appropriate.
        /// </summary>
        /// <param name="containerId">container ID</param>
        /// <param name="businessObjectIds">list of business object IDs</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="MoveIntoContainerResult"/></returns>
        System.Threading.Tasks.Task<MoveIntoContainerResult> MoveIntoContainerAsync(string containerId, System.Collections.Generic.List<string> businessObjectIds, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Copies project business objects into a container (project or classification).
        /// Project business objects is copied from another container to the container (a project or classification) as per the containerId given.
        /// If classification, all items from the business object list are classified as appropriate, and if the item is also a classification, then any classifications that it itself contains are assigned also to those target classifications of matching attribute names and value hierarchy paths. The target classifications if an identical case node will also receive the attributes and attribute values of the original.
        /// </summary>
        /// <param name="containerId">container ID</param>
        /// <param name="businessObjectIds">list of business object IDs</param>
        /// <returns><see cref="CopyIntoContainerResult"/></returns>
        System.Threading.Tasks.Task<CopyIntoContainerResult> CopyIntoContainerAsync(string containerId, System.Collections.Generic.List<string> businessObjectIds);

        /// <summary>
        /// Copies project business objects into a container (project or classification).
        /// Project business objects is copied from another container to the container (a project or classification) as per the containerId given.
        /// If classification, all items from the business object list are classified as appropriate, and if the item is also a classification, then any classifications that it itself contains are assigned also to those target classifications of matching attribute names and value hierarchy paths. The target classifications if an identical case node will also receive the attributes and attribute values of the original.
        /// </summary>
        /// <param name="containerId">container ID</param>
        /// <param name="businessObjectIds">list of business object IDs</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="CopyIntoContainerResult"/></returns>
        System.Threading.Tasks.Task<CopyIntoContainerResult> CopyIntoContainerAsync(string containerId, System.Collections.Generic.List<string> businessObjectIds, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);
    }
}
