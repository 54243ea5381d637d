using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMEREX.NVivo.Services
{
    #region Interface

    /// <summary>
    /// Defines methods to perform CRUD operations in the NVivo repository on Folders, both Native and Class, and on Folder Metadata. 
    /// </summary>
    public interface IFolderService
    {
        /// <summary>
        /// Gets the hierarchy of the project tree. The payload will include only minimal properties that are needed to
        /// display the project tree such as Document, Nodes, Cases, Sets and Reports
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetAllFoldersResult> GetAllFoldersAsync();

        /// <summary>
        /// Gets the hierarchy of the project tree. The payload will include only minimal properties that are needed to
        /// display the project tree such as Document, Nodes, Cases, Sets and Reports
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetAllFoldersResult> GetAllFoldersAsync(CancellationToken cancellationToken, IProgress<Int32> progress);

        
        /// <summary>
        /// Gets the contents of a folder.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetFolderContentsResult> GetFolderContentsAsync(String folderId, Int32 folderContentsType);

        /// <summary>
        /// Gets the contents of a folder.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetFolderContentsResult> GetFolderContentsAsync(String folderId, Int32 folderContentsType, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Gets the contents of a node folder.
        /// </summary>        
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetNodeFolderContentsResult> GetNodeFolderContentsAsync(String folderId, Int32 folderContentsType);

        /// <summary>
        /// Gets the contents of a node folder.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetNodeFolderContentsResult> GetNodeFolderContentsAsync(String folderId, Int32 folderContentsType, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Gets the contents of the memo link folders.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetMemoLinkFolderContentsResult> GetMemoLinkFolderContentsAsync();

        /// <summary>
        /// Gets the contents of the memo link folders.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetMemoLinkFolderContentsResult> GetMemoLinkFolderContentsAsync(CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Gets the contents of a shortcut folder.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetShortcutFolderContentsResult> GetShortcutFolderContentsAsync(String folderId, Int32 folderContentsType);

        /// <summary>
        /// Gets the contents of a shortcut folder.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetShortcutFolderContentsResult> GetShortcutFolderContentsAsync(String folderId, Int32 folderContentsType, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Gets the contents of a classification folder.
        /// </summary>        
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetClassificationFolderContentsResult> GetClassificationFolderContentsAsync(String folderId, Int32 folderContentsType);

        /// <summary>
        /// Gets the contents of a classification folder.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetClassificationFolderContentsResult> GetClassificationFolderContentsAsync(String folderId, Int32 folderContentsType, CancellationToken cancellationToken, IProgress<Int32> progress);

       
        /// <summary>
        /// Determines whether a folder name is valid.
        /// </summary>        
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<IsFolderNameValidResult> IsFolderNameValidAsync(String parentFolderId, String folderName);

        /// <summary>
        /// Determines whether a folder name is valid.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<IsFolderNameValidResult> IsFolderNameValidAsync(String parentFolderId, String folderName, CancellationToken cancellationToken, IProgress<Int32> progress);
      

        /// <summary>
        /// Creates a folder.
        /// </summary>
        Task<CreateFolderResult> CreateFolderAsync(GeneralPropertiesDto generalProperties, Boolean absoluteName, Dictionary<String, Object> optionalArguments);

        /// <summary>
        /// Creates a folder.
        /// </summary>
        Task<CreateFolderResult> CreateFolderAsync(GeneralPropertiesDto generalProperties, Boolean absoluteName, Dictionary<String, Object> optionalArguments, CancellationToken cancellationToken, IProgress<Int32> progress);

        
        /// <summary>
        /// Gets a folder's properties.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetFolderPropertiesResult> GetFolderPropertiesAsync(String folderId);

        /// <summary>
        /// Gets a folder's properties.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<GetFolderPropertiesResult> GetFolderPropertiesAsync(String folderId, CancellationToken cancellationToken, IProgress<Int32> progress);


        /// <summary>
        /// Updates a folder's name and Description.
        /// </summary>
        [Obsolete("Please use nvUpdateGeneralProperties instead of this call.")]
        Task<UpdateFolderNameAndDescriptionResult> UpdateFolderNameAndDescriptionAsync(String folderId, String name, String description);

        /// <summary>
        /// Updates a folder's name and Description.
        /// </summary>
        [Obsolete("Please use nvUpdateGeneralProperties instead of this call.")]
        Task<UpdateFolderNameAndDescriptionResult> UpdateFolderNameAndDescriptionAsync(String folderId, String name, String description, CancellationToken cancellationToken, IProgress<Int32> progress);

        
        /// <summary>
        /// Renames a folder.
        /// </summary>
        [Obsolete("Please use nvUpdateGeneralProperties instead of this call.")]
        Task<RenameFolderResult> RenameFolderAsync(String folderId, String name);

        /// <summary>
        /// Renames a folder.
        /// </summary>
        [Obsolete("Please use nvUpdateGeneralProperties instead of this call.")]
        Task<RenameFolderResult> RenameFolderAsync(String folderId, String name, CancellationToken cancellationToken, IProgress<Int32> progress);

        
        /// <summary>
        /// Deletes folders and their contents.
        /// </summary>
        [Obsolete("Please use the generic nvDelete interface instead of this call.")]
        Task<DeleteFoldersResult> DeleteFoldersAsync(List<String> folderIds);

        /// <summary>
        /// Deletes folders and their contents.
        /// </summary>
        [Obsolete("Please use the generic nvDelete interface instead of this call.")]
        Task<DeleteFoldersResult> DeleteFoldersAsync(List<String> folderIds, CancellationToken cancellationToken, IProgress<Int32> progress);
       
    }
    #endregion
}
