using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMEREX.NVivo.Services
{
    public partial class Slayer : ISlayerProject, IClassificationService, IContainerService, IFolderService, IFrameworkMatrixService, ILoggingService, INodeService, IPermissionsService, IPretzelService, IProjectService, IQueryService, IShortcutService, ISourceService, ISubscriptionService, ITestService, ITransactionService, IUndoService, IServiceEvents, IDisposable
    {

		/// <summary>
		/// Gets the contents of a folder (top-level folders and feedback folders only).
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// </summary>
		/// <param name="folderId"> Pass the ID of the folder to get the content of. </param>
		/// <param name="folderContentsType"> Pass the bit mask for the contents to find.</param>
		
		/// <seealso cref="GetFolderContentsResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetFolderContentsResult> GetFolderContentsAsync(string folderId, int folderContentsType)
        {
            // This overload passes CancellationToken.None and a null progress, so the request
            // cannot be cancelled and reports no progress. It carries an Obsolete attribute
            // without the error flag, so callers get a compiler warning, not an error.
            return GetFolderContentsAsync(folderId, folderContentsType, CancellationToken.None, null);
        }

		/// <summary>
		/// Gets the contents of a folder (top-level folders, feedback folders, and framework matrix folders only).
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// </summary>
		/// <param name="folderId"> Pass the ID of the folder to get the content of. </param>
		/// <param name="folderContentsType"> Pass the bit mask for the contents to find.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		
		/// <seealso cref="GetFolderContentsResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetFolderContentsResult> GetFolderContentsAsync(string folderId, int folderContentsType, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // This check runs before any callback or request is built, so a disposed instance
            // fails here and schedules no native work.
            ThrowIfDisposed();
			// The arguments are copied into locals that the request lambda captures. The lambda,
			// not this method, hands them to the native call, and it may run after this method has
			// returned.
			var tempfolderId = folderId;
			// folderContentsType is a bit mask. It is forwarded as given with no check here, so
			// zero or unknown bits are left to the native side to interpret.
			var tempfolderContentsType = folderContentsType;
			// The same three delegate instances go both to ScheduleRequest and to the native call.
			// This keeps the handlers the request was set up with and the ones the native side
			// invokes identical. Building fresh delegates inside the lambda would break that
			// pairing.
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			// The generic argument ties the completion handler to GetFolderContentsResult. It must
			// match the type argument of ScheduleRequest below, or the completed task would be
			// built for a different result class.
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<GetFolderContentsResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetFolderContentsResult>);
            // ScheduleRequest supplies userData when it invokes the lambda. The lambda passes it
            // through unchanged as the last native argument, after the three callbacks.
            var task = ScheduleRequest<GetFolderContentsResult>(userData => 
            {
				nvGetFolderContents_Async(_projectId,
			tempfolderId,
			tempfolderContentsType,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			// Only the request's Task is returned. The cancellation token and progress object are
			// honoured through ScheduleRequest, not by this method.
			return task;
        }

		/// <summary>
		/// Gets the contents of a node folder (Top level node folders only.)
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// </summary>
		/// <param name="folderId"> Pass the ID of the node folder to get the content of. </param>
		/// <param name="folderContentsType"> Pass the bit mask for the contents to find.</param>
		
		/// <seealso cref="GetNodeFolderContentsResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetNodeFolderContentsResult> GetNodeFolderContentsAsync(string folderId, int folderContentsType)
        {
            // This overload has no cancellation and no progress reporting. It forwards to the full
            // overload with CancellationToken.None and null.
            return GetNodeFolderContentsAsync(folderId, folderContentsType, CancellationToken.None, null);
        }

		/// <summary>
		/// Gets the contents of a node folder (Top level node folders only.)
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// </summary>
		/// <param name="folderId"> Pass the ID of the node folder to get the content of. </param>
		/// <param name="folderContentsType"> Pass the bit mask for the contents to find.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		
		/// <seealso cref="GetNodeFolderContentsResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetNodeFolderContentsResult> GetNodeFolderContentsAsync(string folderId, int folderContentsType, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // This check comes first so that a disposed instance creates no callbacks and
            // schedules nothing.
            ThrowIfDisposed();
			// The lambda captures these copies, and the native call may run later than this
			// method.
			var tempfolderId = folderId;
			var tempfolderContentsType = folderContentsType;
			// The delegate instances are shared between ScheduleRequest and the native call. Their
			// generic arguments must stay in step with GetNodeFolderContentsResult.
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<GetNodeFolderContentsResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetNodeFolderContentsResult>);
            var task = ScheduleRequest<GetNodeFolderContentsResult>(userData => 
            {
				// The arguments go in a fixed order: project id, the request arguments, then the
				// start, update and completion callbacks, then userData. The native signature
				// depends on this order.
				nvGetNodeFolderContents_Async(_projectId,
			tempfolderId,
			tempfolderContentsType,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Gets the Memo Link folder contents. This is always the top-level memo folder.
		/// </summary>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetMemoLinkFolderContentsResult> GetMemoLinkFolderContentsAsync()
        {
            // The memo link folder has no id parameter. Only the project identifies the request,
            // and the call never cancels or reports progress.
            return GetMemoLinkFolderContentsAsync(CancellationToken.None, null);
        }

		/// <summary>
		/// Gets the Memo Link folder contents. This is always the top-level memo folder.
		/// </summary>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetMemoLinkFolderContentsResult> GetMemoLinkFolderContentsAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Fail fast on a disposed instance before scheduling.
            ThrowIfDisposed();
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<GetMemoLinkFolderContentsResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetMemoLinkFolderContentsResult>);
            var task = ScheduleRequest<GetMemoLinkFolderContentsResult>(userData => 
            {
				// Only the project id and the callbacks are sent. No folder selector exists for
				// this request.
				nvGetMemoLinkFolderContents_Async(_projectId,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Gets the contents of a shortcut folder (Top level shortcut folders only.)
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// </summary>
		/// <param name="folderId"> Pass the ID of the node folder to get the content of. </param>
		/// <param name="folderContentsType"> Pass the bit mask for the contents to find.</param>
		
		/// <seealso cref="GetShortcutFolderContentsResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetShortcutFolderContentsResult> GetShortcutFolderContentsAsync(string folderId, int folderContentsType)
        {
            // This is a no-cancellation, no-progress convenience form of the shortcut folder
            // request.
            return GetShortcutFolderContentsAsync(folderId, folderContentsType, CancellationToken.None, null);
        }

		/// <summary>
		/// Gets the contents of a shortcut folder (Top level shortcut folders only.)
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// </summary>
		/// <param name="folderId"> Pass the ID of the node folder to get the content of. </param>
		/// <param name="folderContentsType"> Pass the bit mask for the contents to find.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		
		/// <seealso cref="GetShortcutFolderContentsResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetShortcutFolderContentsResult> GetShortcutFolderContentsAsync(string folderId, int folderContentsType, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // A disposed instance throws here, before any request is built.
            ThrowIfDisposed();
			var tempfolderId = folderId;
			// The bit mask is forwarded unchanged, and no range or bit check is made on this side.
			var tempfolderContentsType = folderContentsType;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<GetShortcutFolderContentsResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetShortcutFolderContentsResult>);
            var task = ScheduleRequest<GetShortcutFolderContentsResult>(userData => 
            {
				// The argument layout is the same as in the other folder content requests:
				// project, folder id, mask, callbacks, then userData.
				nvGetShortcutFolderContents_Async(_projectId,
			tempfolderId,
			tempfolderContentsType,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Gets the contents of a classification folder (Child folders only and not the items.)
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// </summary>
		/// <param name="folderId"> Pass the ID of the classification folder to get the content of. </param>
		/// <param name="folderContentsType"> Pass the bit mask for the contents to find.</param>
		
		/// <seealso cref="GetClassificationFolderContentsResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetClassificationFolderContentsResult> GetClassificationFolderContentsAsync(string folderId, int folderContentsType)
        {
            // This forwards with CancellationToken.None and no progress object.
            return GetClassificationFolderContentsAsync(folderId, folderContentsType, CancellationToken.None, null);
        }

		/// <summary>
		/// Gets the contents of a classification folder (Child folders only and not the items.)
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// </summary>
		/// <param name="folderId"> Pass the ID of the classification folder to get the content of. </param>
		/// <param name="folderContentsType"> Pass the bit mask for the contents to find.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		
		/// <seealso cref="GetClassificationFolderContentsResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetClassificationFolderContentsResult> GetClassificationFolderContentsAsync(string folderId, int folderContentsType, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Disposal is checked before anything is scheduled.
            ThrowIfDisposed();
			var tempfolderId = folderId;
			// Per the summary, only child folders are returned, not the items. The mask is passed
			// through as given.
			var tempfolderContentsType = folderContentsType;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<GetClassificationFolderContentsResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetClassificationFolderContentsResult>);
            var task = ScheduleRequest<GetClassificationFolderContentsResult>(userData => 
            {
				// The lambda body is the only place the native request is issued. ScheduleRequest
				// decides when that happens.
				nvGetClassificationFolderContents_Async(_projectId,
			tempfolderId,
			tempfolderContentsType,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Checks if the specified folder name is valid.
		/// </summary>
		/// <param name="parentFolderId">Specifies the ID of the folder to create the folder in. See remarks.</param>
		/// <param name="folderName">Specifies the name of the folder to create.</param>
		/// <returns>
		/// <para>Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.</para>
		/// </returns>
		/// <seealso cref="IsFolderNameValidResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<IsFolderNameValidResult> IsFolderNameValidAsync(string parentFolderId, string folderName)
        {
            // This is a validation-only request with no cancellation and no progress. It returns a
            // result instead of creating a folder.
            return IsFolderNameValidAsync(parentFolderId, folderName, CancellationToken.None, null);
        }

		/// <summary>
		/// Checks if the specified folder name is valid.
		/// </summary>
		/// <param name="parentFolderId">Specifies the ID of the folder to create the folder in. See remarks.</param>
		/// <param name="folderName">Specifies the name of the folder to create.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <returns>
		/// <para>Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.</para>
		/// </returns>
		/// <seealso cref="IsFolderNameValidResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<IsFolderNameValidResult> IsFolderNameValidAsync(string parentFolderId, string folderName, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // A disposed instance throws before any validation request is scheduled.
            ThrowIfDisposed();
			// The parent folder id is forwarded along with the name, so validity is judged against
			// that parent's contents.
			var tempparentFolderId = parentFolderId;
			var tempfolderName = folderName;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<IsFolderNameValidResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<IsFolderNameValidResult>);
            var task = ScheduleRequest<IsFolderNameValidResult>(userData => 
            {
				// Nothing is created by this call. Both strings are passed unchanged to the native
				// check, and no trimming or null handling happens here.
				nvIsFolderNameValid_Async(_projectId,
			tempparentFolderId,
			tempfolderName,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Creates a new folder with the specified name.
		/// </summary>
		/// <param name="generalProperties">Specifies the general properties of the object</param>
		/// <param name="absoluteName">Specifies whether gpIn.Name contains an absulute name (when true) or a separate name (when false). See remarks.</param>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <seealso cref="CreateFolderResult"/>
		public Task<CreateFolderResult> CreateFolderAsync(GeneralPropertiesDto generalProperties, bool absoluteName, Dictionary<string, object> optionalArguments)
        {
            // This overload has no cancellation and no progress. optionalArguments is passed on as
            // received.
            return CreateFolderAsync(generalProperties, absoluteName, optionalArguments, CancellationToken.None, null);
        }

		/// <summary>
		/// Creates a new folder with the specified name.
		/// </summary>
		/// <param name="generalProperties">Specifies the general properties of the object</param>
		/// <param name="absoluteName">Specifies whether gpIn.Name contains an absulute name (when true) or a separate name (when false). See remarks.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <seealso cref="CreateFolderResult"/>
		public Task<CreateFolderResult> CreateFolderAsync(GeneralPropertiesDto generalProperties, bool absoluteName, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // The disposal check comes before AsStruct, so a disposed instance allocates no native
            // struct that would then need releasing.
            ThrowIfDisposed();
			// This converts the DTO to its struct form. It must stay paired with
			// GeneralPropertiesDto.ReleaseStruct below, since each conversion has exactly one
			// release on the normal path.
			var tempgeneralProperties = generalProperties.AsStruct();
			// absoluteName chooses how the Name field in generalProperties is read: as an absolute
			// name when true, or as a separate name when false.
			var tempabsoluteName = absoluteName;
			// The optional arguments dictionary is converted into the C struct form the native
			// call takes. The conversion is done before scheduling, on the caller's thread.
			var temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateFolderResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateFolderResult>);
            var task = ScheduleRequest<CreateFolderResult>(userData => 
            {
				// The converted struct, not the DTO, reaches the native side. Changes made to
				// generalProperties after this method returns are not read through this path.
				nvCreateFolder_Async(_projectId,
			tempgeneralProperties,
			tempabsoluteName,
			temp_optionalArguments,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
            // The release runs after ScheduleRequest has returned and before the task is handed
            // back. Moving it above ScheduleRequest would free the struct before the lambda could
            // pass it on.
            GeneralPropertiesDto.ReleaseStruct(tempgeneralProperties);
			return task;
        }

		/// <summary>
		/// Gets the properties for a specified folder.
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// </summary>
		/// <param name="folderId"> Pass the ID of the folder to get the properties of. </param>
		/// <seealso cref="GetFolderPropertiesResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetFolderPropertiesResult> GetFolderPropertiesAsync(string folderId)
        {
            // This forwards with no cancellation and no progress.
            return GetFolderPropertiesAsync(folderId, CancellationToken.None, null);
        }

		/// <summary>
		/// Gets the properties for a specified folder.
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// </summary>
		/// <param name="folderId"> Pass the ID of the folder to get the properties of. </param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="GetFolderPropertiesResult"/>
		[Obsolete("Please use a Pretzel query instead of this call.")]
        public Task<GetFolderPropertiesResult> GetFolderPropertiesAsync(string folderId, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Disposal is checked first so that no request is scheduled on a disposed instance.
            ThrowIfDisposed();
			var tempfolderId = folderId;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<GetFolderPropertiesResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetFolderPropertiesResult>);
            var task = ScheduleRequest<GetFolderPropertiesResult>(userData => 
            {
				// Only the project id and folder id select the folder. The properties arrive in
				// GetFolderPropertiesResult through the completion callback.
				nvGetFolderProperties_Async(_projectId,
			tempfolderId,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Updates a specified folders's name and description.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="folderId">Specifies the ID of the folder to update.</param>
		/// <param name="name">The folder'name for the folder to rename.</param>
		/// <param name="description">The folder'description for the folder to rename.</param>
		/// <seealso cref="UpdateFolderNameAndDescriptionResult"/>
		[Obsolete("Please use nvUpdateGeneralProperties instead of this call.")]
        public Task<UpdateFolderNameAndDescriptionResult> UpdateFolderNameAndDescriptionAsync(string folderId, string name, string description)
        {
            // This overload is obsolete in favour of nvUpdateGeneralProperties. It sends both name
            // and description in one request with no cancellation.
            return UpdateFolderNameAndDescriptionAsync(folderId, name, description, CancellationToken.None, null);
        }

		/// <summary>
		/// Updates a specified folders's name and description.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="folderId">Specifies the ID of the folder to update.</param>
		/// <param name="name">The folder'name for the folder to rename.</param>
		/// <param name="description">The folder'description for the folder to rename.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="UpdateFolderNameAndDescriptionResult"/>
		[Obsolete("Please use nvUpdateGeneralProperties instead of this call.")]
        public Task<UpdateFolderNameAndDescriptionResult> UpdateFolderNameAndDescriptionAsync(string folderId, string name, string description, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // A disposed instance throws before the update is scheduled.
            ThrowIfDisposed();
			var tempfolderId = folderId;
			// Name and description are both forwarded as given. Nothing on this side checks for an
			// empty or null value.
			var tempname = name;
			var tempdescription = description;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<UpdateFolderNameAndDescriptionResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UpdateFolderNameAndDescriptionResult>);
            var task = ScheduleRequest<UpdateFolderNameAndDescriptionResult>(userData => 
            {
				// Name and description travel in a single native request, so they are applied
				// together by one call rather than by two separate updates.
				nvUpdateFolderNameAndDescription_Async(_projectId,
			tempfolderId,
			tempname,
			tempdescription,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Updates a specified folders's name.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="folderId">Specifies the ID of the folder to rename.</param>
		/// <param name="name">The new name for the folder to rename.</param>
		/// <seealso cref="RenameFolderResult"/>
		[Obsolete("Please use nvUpdateGeneralProperties instead of this call.")]
        public Task<RenameFolderResult> RenameFolderAsync(string folderId, string name)
        {
            // This is a rename-only convenience form with no cancellation and no progress.
            return RenameFolderAsync(folderId, name, CancellationToken.None, null);
        }

		/// <summary>
		/// Updates a specified folders's name.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="folderId">Specifies the ID of the folder to rename.</param>
		/// <param name="name">The new name for the folder to rename.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="RenameFolderResult"/>
		[Obsolete("Please use nvUpdateGeneralProperties instead of this call.")]
        public Task<RenameFolderResult> RenameFolderAsync(string folderId, string name, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Fail on a disposed instance before anything is scheduled.
            ThrowIfDisposed();
			var tempfolderId = folderId;
			var tempname = name;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<RenameFolderResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<RenameFolderResult>);
            var task = ScheduleRequest<RenameFolderResult>(userData => 
            {
				// Only the name is changed by this request. Use
				// UpdateFolderNameAndDescriptionAsync to set the description as well.
				nvRenameFolder_Async(_projectId,
			tempfolderId,
			tempname,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// <para>Deletes the specified folders.</para>
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="folderIds">The list of folder IDs to be deleted.</param>
		/// <seealso cref="DeleteFoldersResult"/>
		[Obsolete("Please use the generic nvDelete interface instead of this call.")]
        public Task<DeleteFoldersResult> DeleteFoldersAsync(List<string> folderIds)
        {
            // This forwards the list unchanged, with no cancellation and no progress.
            return DeleteFoldersAsync(folderIds, CancellationToken.None, null);
        }

		/// <summary>
		/// <para>Deletes the specified folders.</para>
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="folderIds">The list of folder IDs to be deleted.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="DeleteFoldersResult"/>
		[Obsolete("Please use the generic nvDelete interface instead of this call.")]
        public Task<DeleteFoldersResult> DeleteFoldersAsync(List<string> folderIds, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // This check runs before the list is converted, so a disposed instance allocates no
            // native string array.
            ThrowIfDisposed();
			// The list is converted into the native string array form. It must stay paired with
			// Conversions.ReleaseStringArray below. An empty list is passed on as is, and no
			// de-duplication of ids happens here.
			var tempfolderIds = Conversions.StringArrayFromStringList(folderIds);
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<DeleteFoldersResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<DeleteFoldersResult>);
            var task = ScheduleRequest<DeleteFoldersResult>(userData => 
            {
				// All ids go in one native request, so the deletions are issued together rather
				// than one call per folder.
				nvDeleteFolders_Async(_projectId,
			tempfolderIds,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
            // The array is released once ScheduleRequest has returned, not when the task
            // completes. Keep this after the scheduling call.
            Conversions.ReleaseStringArray(tempfolderIds);
			return task;
        }

		/// <summary>
		/// Creates a new frameworkMatrix.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="generalProperties">Specifies the general properties of the object</param>
		/// <param name="layout">describe the layout of the framework matrix</param>
		/// <param name="absoluteName">Specifies whether gpIn.Name contains an absulute name (when true) or a separate name (when false). If true, and layout.HorizontalAxis is blank then the name will be used
		/// when resolving the horizontal axis</param>
		/// <seealso cref="CreateFrameworkMatrixResult"/>
		public Task<CreateFrameworkMatrixResult> CreateFrameworkMatrixAsync(ItemGeneralPropertiesDto generalProperties, FrameworkMatrixLayoutDto layout, bool absoluteName)
        {
            // This forwards with CancellationToken.None and no progress object.
            return CreateFrameworkMatrixAsync(generalProperties, layout, absoluteName, CancellationToken.None, null);
        }

		/// <summary>
		/// Creates a new frameworkMatrix.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="generalProperties">Specifies the general properties of the object</param>
		/// <param name="layout">describe the layout of the framework matrix</param>
		/// <param name="absoluteName">Specifies whether gpIn.Name contains an absulute name (when true) or a separate name (when false). If true, and layout.HorizontalAxis is blank then the name will be used
		/// when resolving the horizontal axis</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="CreateFrameworkMatrixResult"/>
		public Task<CreateFrameworkMatrixResult> CreateFrameworkMatrixAsync(ItemGeneralPropertiesDto generalProperties, FrameworkMatrixLayoutDto layout, bool absoluteName, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Disposal is checked before either struct is built, so nothing needs releasing on
            // that path.
            ThrowIfDisposed();
			// Two separate struct conversions happen here. Each has its own ReleaseStruct call
			// below on its own DTO type, and the two must not be swapped.
			var tempgeneralProperties = generalProperties.AsStruct();
			var templayout = layout.AsStruct();
			// When absoluteName is true and layout.HorizontalAxis is blank, the summary says the
			// name is used when resolving the horizontal axis.
			var tempabsoluteName = absoluteName;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateFrameworkMatrixResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateFrameworkMatrixResult>);
            var task = ScheduleRequest<CreateFrameworkMatrixResult>(userData => 
            {
				// The general properties struct comes before the layout struct, matching the
				// native argument order.
				nvCreateFrameworkMatrix_Async(_projectId,
			tempgeneralProperties,
			templayout,
			tempabsoluteName,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
            // The general properties struct is released with the ItemGeneralPropertiesDto helper,
            // which matches the type it was converted from.
            ItemGeneralPropertiesDto.ReleaseStruct(tempgeneralProperties);
            // The layout struct is released after ScheduleRequest, as with the general properties
            // struct above.
            FrameworkMatrixLayoutDto.ReleaseStruct(templayout);
			return task;
        }

		/// <summary>
		/// Gets the layout of the specified framework matrix.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="frameworkMatrixId">Specify the id of the affected frameworkMatrix.</param>
		/// <seealso cref="GetFrameworkMatrixLayoutResult"/>
		public Task<GetFrameworkMatrixLayoutResult> GetFrameworkMatrixLayoutAsync(string frameworkMatrixId)
        {
            // This is a read-only layout request with no cancellation and no progress.
            return GetFrameworkMatrixLayoutAsync(frameworkMatrixId, CancellationToken.None, null);
        }

		/// <summary>
		/// Gets the layout of the specified framework matrix.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="frameworkMatrixId">Specify the id of the affected frameworkMatrix.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="GetFrameworkMatrixLayoutResult"/>
		public Task<GetFrameworkMatrixLayoutResult> GetFrameworkMatrixLayoutAsync(string frameworkMatrixId, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // A disposed instance throws before the request is scheduled.
            ThrowIfDisposed();
			var tempframeworkMatrixId = frameworkMatrixId;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<GetFrameworkMatrixLayoutResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetFrameworkMatrixLayoutResult>);
            var task = ScheduleRequest<GetFrameworkMatrixLayoutResult>(userData => 
            {
				// The layout is returned in GetFrameworkMatrixLayoutResult through the completion
				// callback. Nothing is converted or released on the way in.
				nvGetFrameworkMatrixLayout_Async(_projectId,
			tempframeworkMatrixId,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Updates the layout of a framework matrix.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="frameworkMatrixId">Specifies which framework matrix.</param>
		/// <param name="frameworkMatrixLayout">A description of the framework matrix layout.</param>
		/// <seealso cref="UpdateFrameworkMatrixLayoutResult"/>
		public Task<UpdateFrameworkMatrixLayoutResult> UpdateFrameworkMatrixLayoutAsync(string frameworkMatrixId, FrameworkMatrixLayoutDto frameworkMatrixLayout)
        {
            // This forwards the layout DTO unchanged, with no cancellation and no progress.
            return UpdateFrameworkMatrixLayoutAsync(frameworkMatrixId, frameworkMatrixLayout, CancellationToken.None, null);
        }

		/// <summary>
		/// Updates the layout of a framework matrix.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="frameworkMatrixId">Specifies which framework matrix.</param>
		/// <param name="frameworkMatrixLayout">A description of the framework matrix layout.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="UpdateFrameworkMatrixLayoutResult"/>
		public Task<UpdateFrameworkMatrixLayoutResult> UpdateFrameworkMatrixLayoutAsync(string frameworkMatrixId, FrameworkMatrixLayoutDto frameworkMatrixLayout, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Disposal is checked before the layout is converted, so no struct is allocated for a
            // disposed instance.
            ThrowIfDisposed();
			var tempframeworkMatrixId = frameworkMatrixId;
			// This is paired with FrameworkMatrixLayoutDto.ReleaseStruct below. The struct, not
			// the DTO, reaches the native call.
			var tempframeworkMatrixLayout = frameworkMatrixLayout.AsStruct();
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<UpdateFrameworkMatrixLayoutResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UpdateFrameworkMatrixLayoutResult>);
            var task = ScheduleRequest<UpdateFrameworkMatrixLayoutResult>(userData => 
            {
				// The matrix id selects the target matrix, and the layout struct replaces its
				// layout.
				nvUpdateFrameworkMatrixLayout_Async(_projectId,
			tempframeworkMatrixId,
			tempframeworkMatrixLayout,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
            // The layout struct is freed after scheduling. This line must stay after the
            // ScheduleRequest call.
            FrameworkMatrixLayoutDto.ReleaseStruct(tempframeworkMatrixLayout);
			return task;
        }

		/// <summary>
		/// Enables the logging of messages to the console.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <seealso cref="EnableConsoleLoggingResult"/>
		public Task<EnableConsoleLoggingResult> EnableConsoleLoggingAsync()
        {
            // This turns console logging on with no cancellation and no progress.
            return EnableConsoleLoggingAsync(CancellationToken.None, null);
        }

		/// <summary>
		/// Enables the logging of messages to the console.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="EnableConsoleLoggingResult"/>
		public Task<EnableConsoleLoggingResult> EnableConsoleLoggingAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            // A disposed instance throws before the request is scheduled.
            ThrowIfDisposed();
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<EnableConsoleLoggingResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<EnableConsoleLoggingResult>);
            var task = ScheduleRequest<EnableConsoleLoggingResult>(userData => 
            {
				// The request carries only the project id and callbacks. Console logging takes no
				// other setting here.
				nvEnableConsoleLogging_Async(_projectId,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Disables the logging of messages to the console.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <seealso cref="DisableConsoleLoggingResult"/>
		public Task<DisableConsoleLoggingResult> DisableConsoleLoggingAsync()
        {
            // This is the counterpart of EnableConsoleLoggingAsync, with no cancellation and no
            // progress.
            return DisableConsoleLoggingAsync(CancellationToken.None, null);
        }

		/// <summary>
		/// Disables the logging of messages to the console.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="DisableConsoleLoggingResult"/>
		public Task<DisableConsoleLoggingResult> DisableConsoleLoggingAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Fail on a disposed instance before scheduling.
            ThrowIfDisposed();
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<DisableConsoleLoggingResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<DisableConsoleLoggingResult>);
            var task = ScheduleRequest<DisableConsoleLoggingResult>(userData => 
            {
				// The argument layout is the same as the enable call. Only the native entry point
				// differs.
				nvDisableConsoleLogging_Async(_projectId,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Sets the logging level of messages for the log.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="logLevel">The level to log to.</param>
		/// <seealso cref="SetLogLevelResult"/>
		public Task<SetLogLevelResult> SetLogLevelAsync(int logLevel)
        {
            // This forwards the level unchanged, with no cancellation and no progress.
            return SetLogLevelAsync(logLevel, CancellationToken.None, null);
        }

		/// <summary>
		/// Sets the logging level of messages for the log.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="logLevel">The level to log to.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="SetLogLevelResult"/>
		public Task<SetLogLevelResult> SetLogLevelAsync(int logLevel, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Disposal is checked before the request is built.
            ThrowIfDisposed();
			// No range check is made on this side. Any int, including zero or a negative value, is
			// sent as given.
			var templogLevel = logLevel;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<SetLogLevelResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SetLogLevelResult>);
            var task = ScheduleRequest<SetLogLevelResult>(userData => 
            {
				// The level is applied by the native side through this single request.
				nvSetLogLevel_Async(_projectId,
			templogLevel,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Sets the file to which to write the log output.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="logFile">The path and filename of the log.</param>
		/// <seealso cref="SetLogFileResult"/>
		public Task<SetLogFileResult> SetLogFileAsync(string logFile)
        {
            // This forwards the path unchanged, with no cancellation and no progress.
            return SetLogFileAsync(logFile, CancellationToken.None, null);
        }

		/// <summary>
		/// Sets the file to which to write the log output.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="logFile">The path and filename of the log.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="SetLogFileResult"/>
		public Task<SetLogFileResult> SetLogFileAsync(string logFile, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // A disposed instance throws before the request is scheduled.
            ThrowIfDisposed();
			// The path is not checked, normalised or created here. Whether it can be written is
			// decided by the native side.
			var templogFile = logFile;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<SetLogFileResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SetLogFileResult>);
            var task = ScheduleRequest<SetLogFileResult>(userData => 
            {
				// Only the path string is sent. Level and console output are set by their own
				// calls.
				nvSetLogFile_Async(_projectId,
			templogFile,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
			return task;
        }

		/// <summary>
		/// Creates a new node given node information and the location to place the node in.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="nodeInfo">The DTO containing relevant data but not the node itself. This data is used in node creation.</param>
		/// <param name="absoluteName">Specifies whether nodeInfo->SimpleInfo.Name contains an absulute name (when true) or a separate name (when false). See remarks.</param>
		/// <param name="nodeClassification">The classification attribute values to apply to the node.</param>
		/// <param name="fromItemIds">The list of items from which we wish to create a node.</param>
		/// <seealso cref="CreateNodeResult"/>
		public Task<CreateNodeResult> CreateNodeAsync(NodeDto nodeInfo, bool absoluteName, ClassificationAttributeValuesDto nodeClassification, List<BusinessObjectIdDto> fromItemIds, Dictionary<string, object> optionalArguments)
        {
            // This forwards every argument unchanged with CancellationToken.None and a null
            // progress.
            return CreateNodeAsync(nodeInfo, absoluteName, nodeClassification, fromItemIds, optionalArguments, CancellationToken.None, null);
        }

		/// <summary>
		/// Creates a new node given node information and the location to place the node in.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="nodeInfo">The DTO containing relevant data but not the node itself. This data is used in node creation.</param>
		/// <param name="absoluteName">Specifies whether nodeInfo->SimpleInfo.Name contains an absulute name (when true) or a separate name (when false). See remarks.</param>
		/// <param name="nodeClassification">The classification attribute values to apply to the node.</param>
		/// <param name="fromItemIds">The list of items from which we wish to create a node.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		/// <seealso cref="CreateNodeResult"/>
		public Task<CreateNodeResult> CreateNodeAsync(NodeDto nodeInfo, bool absoluteName, ClassificationAttributeValuesDto nodeClassification, List<BusinessObjectIdDto> fromItemIds, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // The disposal check comes before the four conversions below, so a disposed instance
            // allocates none of them.
            ThrowIfDisposed();
			// The node DTO is converted to struct form. It must stay paired with
			// NodeDto.ReleaseStruct below.
			var tempnodeInfo = nodeInfo.AsStruct();
			// absoluteName decides whether the name inside nodeInfo is read as an absolute name or
			// a separate one.
			var tempabsoluteName = absoluteName;
			// The classification values are converted with their own type's AsStruct and released
			// with the matching ReleaseStruct.
			var tempnodeClassification = nodeClassification.AsStruct();
			// The id list becomes a native BusinessObjectId array, paired with
			// Conversions.ReleaseBusinessObjectIdArray below.
			var tempfromItemIds = Conversions.BusinessObjectIdArrayFromBusinessObjectIdList(fromItemIds);
			// The optional arguments are converted into the C struct form taken by the native
			// call.
			var temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateNodeResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateNodeResult>);
            var task = ScheduleRequest<CreateNodeResult>(userData => 
            {
				// The argument order follows the native signature: node info, absoluteName,
				// classification, item ids, optional arguments, then the callbacks and userData.
				nvCreateNode_Async(_projectId,
			tempnodeInfo,
			tempabsoluteName,
			tempnodeClassification,
			tempfromItemIds,
			temp_optionalArguments,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
            // The three releases run after ScheduleRequest has returned. Each matches the
            // conversion that produced its value above.
            NodeDto.ReleaseStruct(tempnodeInfo);
            ClassificationAttributeValuesDto.ReleaseStruct(tempnodeClassification);
            Conversions.ReleaseBusinessObjectIdArray(tempfromItemIds);
			return task;
        }

		/// <summary>
		/// Create nodes from sources.
		/// Nodes can only be created inside of a node folder of the folder selected or inside of a Node Folder that has a folder selected
		/// The nodes are either in the folder selected (all at one level) OR in the folder hierachy that is built when a Node Folder 
		/// with one or more folders is selected.  For the first portion toploop over all selected integer and create the nodes in a node
		/// folder that has all of the source selections.  Next loop over all folder selections and create a node folder inside of a 
		/// potential toplevel node folder if the first loop created one and add the nodes inside of that folder.  Also for each of the nodes
		/// created inside of a folder we will set the tag for each node to include the Node Folder path. create a hierachically renderable path.
		/// Thus call has the following steps:
		/// a.Depending on how it is invoked, it either executes GetNodeFolderContents with 
		/// KEY_TYPE_FOLDER_CONTENTS_FOLDERS option or calls IdentifyFolderSet on all folder ids to identify the 
		/// top level folders in those requests. 
		/// b. then depending on the what is selected these steps are executed.
		///     1.)   Create all of the sources selected nodes into nodes in the current location before any node extension processing. 
		///     2.)   then execute steps a. to GetNodeFolderContents 
		///     3.) create a node folder in current node location 
		///     4.)   for each node do a new import from and process with node extensions.
		///     5.)   for the top level folders recursively run through steps 1 through 5
		/// Currently as this processing does not have the reporting ability, we do not return back import reports that can be associated with each
		/// created nodes
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="sourceIds">Source ids to create nodes from.</param>
		/// <param name="classificationId">Classification id to use for the new nodes (or List of node ids).</param>
		/// <param name="locationId">Location folder to create nodes from.</param>
		public Task<CreateNodesFromSourcesResult> CreateNodesFromSourcesAsync(List<string> sourceIds, string classificationId, string locationId)
        {
            // This forwards with no cancellation and no progress. The whole multi-step node
            // creation described above runs as one request.
            return CreateNodesFromSourcesAsync(sourceIds, classificationId, locationId, CancellationToken.None, null);
        }

		/// <summary>
		/// Create nodes from sources.
		/// Nodes can only be created inside of a node folder of the folder selected or inside of a Node Folder that has a folder selected
		/// The nodes are either in the folder selected (all at one level) OR in the folder hierachy that is built when a Node Folder 
		/// with one or more folders is selected.  For the first portion toploop over all selected integer and create the nodes in a node
		/// folder that has all of the source selections.  Next loop over all folder selections and create a node folder inside of a 
		/// potential toplevel node folder if the first loop created one and add the nodes inside of that folder.  Also for each of the nodes
		/// created inside of a folder we will set the tag for each node to include the Node Folder path. create a hierachically renderable path.
		/// Thus call has the following steps:
		/// a.Depending on how it is invoked, it either executes GetNodeFolderContents with 
		/// KEY_TYPE_FOLDER_CONTENTS_FOLDERS option or calls IdentifyFolderSet on all folder ids to identify the 
		/// top level folders in those requests. 
		/// b. then depending on the what is selected these steps are executed.
		///     1.)   Create all of the sources selected nodes into nodes in the current location before any node extension processing. 
		///     2.)   then execute steps a. to GetNodeFolderContents 
		///     3.) create a node folder in current node location 
		///     4.)   for each node do a new import from and process with node extensions.
		///     5.)   for the top level folders recursively run through steps 1 through 5
		/// Currently as this processing does not have the reporting ability, we do not return back import reports that can be associated with each
		/// created nodes
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="sourceIds">Source ids to create nodes from.</param>
		/// <param name="classificationId">Classification id to use for the new nodes (or List of node ids).</param>
		/// <param name="locationId">Location folder to create nodes from.</param>
		/// <param name="cancellationToken">A cancellation token for the request.</param>
		/// <param name="progress">An IProgress object allowing receipt of progress updates.</param>
		public Task<CreateNodesFromSourcesResult> CreateNodesFromSourcesAsync(List<string> sourceIds, string classificationId, string locationId, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // A disposed instance throws before the source id list is converted.
            ThrowIfDisposed();
			// The source ids are converted into a native string array, paired with
			// Conversions.ReleaseStringArray below. An empty list is forwarded as is.
			var tempsourceIds = Conversions.StringArrayFromStringList(sourceIds);
			// Per its parameter description, classificationId may carry a classification id or a
			// list of node ids. It is passed as a plain string either way.
			var tempclassificationId = classificationId;
			var templocationId = locationId;
			var inStartCallback = new InternalStartCallback(ExecuteStartCallback);
			var inCompletionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateNodesFromSourcesResult>);
			var inUpdateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateNodesFromSourcesResult>);
            var task = ScheduleRequest<CreateNodesFromSourcesResult>(userData => 
            {
				// The folder walking and node folder creation described in the summary all happen
				// inside this one native request. This method only issues it.
				nvCreateNodesFromSources_Async(_projectId,
			tempsourceIds,
			tempclassificationId,
			templocationId,
			inStartCallback,
			inUpdateCallback,
			inCompletionCallback,
			userData
            );
            }, inCompletionCallback, inUpdateCallback, cancellationToken, progress).Task;
            // The string array is released after scheduling, not when node creation finishes.
            Conversions.ReleaseStringArray(tempsourceIds);
			return task;
        }

		/// <summary>
		/// Gets the properties of the specified node and returns its information.
		/// </summary>
		/// <returns>
		/// Returns a task allowing the caller to wait for the result. Upon resumption, the Task contains a class containing the information returned from the API.
		/// </returns>
		/// <param name="nodeId">The id of the node to access.</param>
		/// <seealso cref="GetNodePropertiesResult"/>
		public Task<GetNodePropertiesResult> GetNodePropertiesAsync(string nodeId)
        {
            // This forwards the node id with CancellationToken.None and a null progress, so the
            // request cannot be cancelled.
            return GetNodePropertiesAsync(nodeId, CancellationToken.None, null);
        }
    }

}
