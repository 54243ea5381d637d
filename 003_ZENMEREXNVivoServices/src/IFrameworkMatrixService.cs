using System;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMEREX.NVivo.Services
{
    #region Interface

    /// <summary>
    /// Defines methods to perform CRUD operations in the NVivo repository on Framework Matrix and Framework Matrix Layout
    /// </summary>
    public interface IFrameworkMatrixService
    {
        /// <summary>
        /// Creates a framework matrix using the supplied settings.
        /// </summary>
        /// <param name="generalProperties">The general properties of the framework matrix to create.</param>
        /// <param name="layout">The layout of the framework matrix to create.</param>
        /// <param name="absoluteName">
        /// A boolean indicating whether the name specified in generalProperties is relative or absolute.
        /// If this value is false, added framework matrix named "example matrix" would be named "example matrix"; if true, "$FactorySet$\example matrix".
        /// </param>
        Task<CreateFrameworkMatrixResult> CreateFrameworkMatrixAsync(ItemGeneralPropertiesDto generalProperties, FrameworkMatrixLayoutDto layout, Boolean absoluteName);

        /// <summary>
        /// Creates a framework matrix using the supplied settings.
        /// </summary>
        /// <param name="generalProperties">The general properties of the framework matrix to create.</param>
        /// <param name="layout">The layout of the framework matrix to create.</param>
        /// <param name="absoluteName">
        /// A boolean indicating whether the name specified in generalProperties is relative or absolute.
        /// If this value is false, added framework matrix named "example matrix" would be named "example matrix"; if true, "$FactorySet$\example matrix".
        /// </param>
        Task<CreateFrameworkMatrixResult> CreateFrameworkMatrixAsync(ItemGeneralPropertiesDto generalProperties, FrameworkMatrixLayoutDto layout, Boolean absoluteName, CancellationToken cancellationToken, IProgress<System.Int32> progress);

        /// <summary>
        /// Retrieves information regarding the settings of the supplied framework matrix.
        /// </summary>
        /// <param name="frameworkMatrixId">id of the frameworkMatrix for which to get layout </param>
        Task<GetFrameworkMatrixLayoutResult> GetFrameworkMatrixLayoutAsync(String frameworkMatrixId);

        /// <summary>
        /// Retrieves information regarding the settings of the supplied framework matrix.
        /// </summary>
        /// <param name="frameworkMatrixId">id of the frameworkMatrix for which to get layout </param>
        Task<GetFrameworkMatrixLayoutResult> GetFrameworkMatrixLayoutAsync(String frameworkMatrixId, CancellationToken cancellationToken, IProgress<System.Int32> progress);

        /// <summary>
        /// Update an existing framework matrix layout.
        /// </summary>
        /// <param name="frameworkMatrixId">id of the frameworkMatrix for which to update layout</param>
        /// <param name="frameworkMatrixLayout">New Framework Matrix properties</param>
        Task<UpdateFrameworkMatrixLayoutResult> UpdateFrameworkMatrixLayoutAsync(String frameworkMatrixId, FrameworkMatrixLayoutDto frameworkMatrixLayout);

        /// <summary>
        /// Update an existing framework matrix layout.
        /// </summary>
        /// <param name="frameworkMatrixId">id of the frameworkMatrix for which to update layout</param>
        /// <param name="frameworkMatrixLayout">New Framework Matrix properties</param>
        Task<UpdateFrameworkMatrixLayoutResult> UpdateFrameworkMatrixLayoutAsync(String frameworkMatrixId, FrameworkMatrixLayoutDto frameworkMatrixLayout, CancellationToken cancellationToken, IProgress<System.Int32> progress);
        
    }
    #endregion
}
